/*
 * Chooses which configured story dialog to show for a chapter and dialog path, and keeps a saved
 * record of dialogs that are done. beShowDialog returns the first entry that matches the chapter
 * and path and is not blocked. An entry is blocked by a saved flag in beShowDialogFlag or by its
 * per-run beShow marker. SetShowDialogFlag turns shown, non-repeatable entries into saved flags
 * and writes them to PlayerPrefs, and GetDialogFlag reads them back. Awake must size the flag
 * array before either of these runs.
 */
using UnityEngine;
using System;

[Serializable]
public class DialogDetails
{
    public DialogRole roleType;
    public string dialogTx;
    public AudioClip dialogAudioClip;
    public float delaytime = 5;
}

[Serializable]
public class StroyDialog
{
    public int chapterI;
    public DialogPath dialogPath;
    public DialogDetails[] dialogList;
    public bool BeShowAgain;
    [NonSerialized]
    public bool beShow;
}

public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self;
    public StroyDialog[] storyDialog;
    public static int[] beShowDialogFlag;

    void Awake()
    {
        self = this;
        beShowDialogFlag = new int[storyDialog.Length];
    }

    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath)
    {
        if (InitSet.self.beCancleDialog)
            return null;
        // The caller's chapter index is shifted by one, so a passed 0 matches entries whose
        // chapterI is 1.
        chapterI += 1;
        for (int i = 0; i < storyDialog.Length; i += 1)
        {
            if (chapterI == storyDialog[i].chapterI &&
            dialogPath == storyDialog[i].dialogPath &&
            beShowDialogFlag[i] == 0 &&
            !storyDialog[i].beShow)
            {
                return storyDialog[i];
            }
        }
        return null;
    }

    public void SetInit()
    {
        for (int i = 0; i < storyDialog.Length; i += 1)
        {
            storyDialog[i].beShow = false;
        }
    }

    public void SetShowDialogFlag(int chapterI)
    {
        for (int i = 0; i < storyDialog.Length; i += 1)
        {
            if (chapterI + 1 == storyDialog[i].chapterI && storyDialog[i].beShow && !storyDialog[i].BeShowAgain)
            {
                beShowDialogFlag[i] = 1;
            }
        }
        SaveDialogFlag();
    }

    public static void SaveDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i += 1)
        {
            PlayerPrefs.SetInt("beShowDialogFlag" + i, beShowDialogFlag[i]);
        }
    }

    public static void GetDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i += 1)
        {
            beShowDialogFlag[i] = PlayerPrefs.GetInt("beShowDialogFlag" + i);
        }
    }
}
