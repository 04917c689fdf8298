/*
 * Keeps the inspector list of tutorial step configurations and, for each step, a play counter
 * saved in PlayerPrefs. CheckTeach picks the configuration a step should use for a chapter.
 * CheckTeachOver tells whether a step is finished. setTeachTimes updates and saves the counter
 * that both of them read.
 */
using System;
using KV;
using UnityEngine;

[Serializable]
public class TeachControl
{
    public TeachEnum teachEnum;
    /// <summary>
    /// -1 matches any chapter.
    /// </summary>
    public int teachChaperI;
    /// <summary>
    /// -1 means the step may be shown any number of times.
    /// </summary>
    public int teachMaxTime;
    public TeachLimit teachLimit;

    public string teachWord;
    public bool beTeachBtn;
    [NonSerialized]
    public Transform teachBtn;
    [NonSerialized]
    public Transform teachBtnParent;
    [VisibilityWithEnum("teachLimit", true, (int)TeachLimit.Limit_Time)]
    public float limitTime;
    [VisibilityWithEnum("teachLimit", true, (int)TeachLimit.Limit_Time)]
    public float clickDelayTime;
    public bool beTeachFinger;
    public bool beStopTime;
    [VisibilityWithBool("beTeachFinger", true)]
    public TeachFingerDic fingerDic;
    [VisibilityWithBool("beTeachFinger", true)]
    public Vector3 fingerPos;
    [VisibilityWithBool("beTeachFinger", true)]
    public bool beFingerLight;
    public TeachDialogEnum dialogEnum;
    [VisibilityWithEnum("dialogEnum", true, (int)TeachDialogEnum.Dialog_Nomal_Er, (int)TeachDialogEnum.Dialog_Nomal_Da)]
    public Vector2 dialogPos;
    public bool bePlayAudio;
    [VisibilityWithBool("bePlayAudio", true)]
    public AudioClip audioClip_teach;
}

public class TeachMgr : MonoBehaviour
{
    public static TeachMgr self;
    public TeachControl[] teachControl;
    /// <summary>
    /// Static and indexed by the TeachEnum value cast to int; a value of -2 marks a step as
    /// permanently done.
    /// </summary>
    static int[] saveTeachItemTimes = new int[20];

    void Awake()
    {
        self = this;
    }

    public int getTeachTimes(TeachEnum teachEnum)
    {
        return saveTeachItemTimes[(int)teachEnum];
    }

    /// <summary>
    /// -2 is stored as given, while any other value is added to the count. All counters are saved
    /// afterwards.
    /// </summary>
    public void setTeachTimes(TeachEnum teachEnum, int timenum)
    {
        if (timenum == -2)
        {
            saveTeachItemTimes[(int)teachEnum] = -2;
        }
        else
        {
            saveTeachItemTimes[(int)teachEnum] += timenum;
        }
        SaveTeachItemTimes();
    }

    public TeachControl CheckTeach(TeachEnum teachenum, int chapterI)
    {
        for (int i = 0; i < self.teachControl.Length; i += 1)
        {
            if (teachenum == this.teachControl[i].teachEnum)
            {
                // Teach_YSQ also matches any later chapter, and the first match in array order
                // wins. Example: teachChaperI 3, teachMaxTime 2 and count 1 returns the entry for
                // chapter 3, while count 2 or -2 skips it.
                if (chapterI == this.teachControl[i].teachChaperI ||
                    this.teachControl[i].teachChaperI == -1 ||
                    (teachenum == TeachEnum.Teach_YSQ && chapterI >= this.teachControl[i].teachChaperI))
                {
                    if (this.teachControl[i].teachMaxTime == -1 || this.teachControl[i].teachMaxTime > self.getTeachTimes(teachenum))
                    {
                        if (self.getTeachTimes(teachenum) != -2)
                            return this.teachControl[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// An unlimited step is over only when marked -2; a limited one is over once its count reaches
    /// teachMaxTime. An enum with no entry returns false.
    /// </summary>
    public bool CheckTeachOver(TeachEnum teachenum)
    {
        for (int i = 0; i < self.teachControl.Length; i += 1)
        {
            if (teachenum == this.teachControl[i].teachEnum)
            {
                if (this.teachControl[i].teachMaxTime == -1 && self.getTeachTimes(teachenum) != -2)
                    return false;
                if (this.teachControl[i].teachMaxTime <= self.getTeachTimes(teachenum) || self.getTeachTimes(teachenum) == -2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static void GetTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i += 1)
        {
            // Keys count from 1, so counter i is read from "teachTimes" plus i+1, and a missing
            // key reads as 0.
            saveTeachItemTimes[i] = PlayerPrefs.GetInt("teachTimes" + (i + 1), 0);
        }
    }

    public static void SaveTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i += 1)
        {
            PlayerPrefs.SetInt("teachTimes" + (i + 1), saveTeachItemTimes[i]);
        }
    }
}
