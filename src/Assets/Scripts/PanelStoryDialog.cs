/*
 * Plays one story dialog line by line while the game is paused through TimeScale. openPanel asks
 * StoryDialogMgr for the dialog for a chapter and path, and shows nothing if it returns null. Each
 * line activates the role and text objects at its roleType index, plays its clip and schedules an
 * automatic advance after its delay. Taps either finish the current text animation or advance to
 * the next line. After the last line the panel closes, unpauses the game and runs the follow-up
 * for the dialog's path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelStoryDialog : MonoBehaviour {
    public const string panelName = "PanelStoryDialog";
    public static PanelStoryDialog self;
    [System.Serializable]
    public class DialogTF {
        public Transform dialogRole;
        public DoDialogAni dialogText;
    }
    public DialogTF[] dialogDetailsTF;
    StroyDialog stroyDialog;
    //一段对话框的集合
    int dialogListIndex;
    /// <summary>
    /// Set once a tap has finished the current line's text animation, so the next tap advances.
    /// </summary>
    bool beChangeNext;
    public static bool bePanelActive () {
        if (self == null || self.gameObject.activeSelf == false) { return false; }
        return true;
    }
    public static bool OpenPanel (int chapterI, DialogPath dialogPath) {
        // When isDirectStart is set, no dialog opens and false is returned.
        if (Data.self.isDirectStart) { return false; }
        if (self == null) {
            Transform trans = UiMgr.self.GetPanel(panelName);
            if (trans) { self = trans.GetComponent<PanelStoryDialog>(); }
        }
        return self.openPanel(chapterI, dialogPath);
    }

    void Awake () {
        self = this;
    }

    void OnEnable () {
        SetInit();
    }
    void SetInit () {
        dialogListIndex = -1;
        for (int i = 0; i < dialogDetailsTF.Length; i++) {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
            dialogDetailsTF[i].dialogText.gameObject.SetActive(false);
        }
    }
    bool openPanel (int chapterI, DialogPath dialogPath) {
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
        if (stroyDialog != null) {
            TimeScale.SetPause(true);
            gameObject.SetActive(true);
            SetInit();
            stroyDialog.beShow = true;
            ShowNextDialogIndex();
            return true;
        } else {
            gameObject.SetActive(false);
            return false;
        }
    }
    void ShowNextDialogIndex () {
        dialogListIndex++;
        // Past the last line: the index returns to -1 before the path's follow-up runs.
        if (dialogListIndex >= stroyDialog.dialogList.Length) {
            dialogListIndex = -1;
            gameObject.SetActive(false);
            TimeScale.SetPause(false);
            SetDialogEnd();
        } else {
            beChangeNext = false;
            HideTransform();
            DialogDetails dialogDetails = stroyDialog.dialogList[dialogListIndex];
            // roleType's numeric value selects the slot in dialogDetailsTF, so the enum order must
            // match the array.
            dialogDetailsTF[(int)dialogDetails.roleType].dialogRole.gameObject.SetActive(true);
            dialogDetailsTF[(int)dialogDetails.roleType].dialogText.gameObject.SetActive(true);
            dialogDetailsTF[(int)dialogDetails.roleType].dialogText.SetDialogStr(dialogDetails.dialogTx);
            if (dialogDetails.dialogAudioClip) {
                SoundEffectMgr.self.SetPlayEffectAC(dialogDetails.dialogAudioClip);
            }
            // The coroutine carries the index it was started for.
            StartCoroutine(showDialogDelay(dialogListIndex, dialogDetails.delaytime));
        }
    }
    IEnumerator showDialogDelay (int index, float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        if (dialogListIndex == index) {
            ShowNextDialogIndex();
        }
    }
    void HideTransform () {
        for (int i = 0; i < dialogDetailsTF.Length; i++) {
            dialogDetailsTF[i].dialogRole.gameObject.SetActive(false);
        }
    }
    void SetDialogEnd () {
        switch (stroyDialog.dialogPath) {
            case DialogPath.Path_Null:
                break;
            case DialogPath.Path_ChapterStart:
                break;
            case DialogPath.Path_ChapterEnd:
                PanelGameSuccess.OpenPanel();
                break;
            case DialogPath.Path_FlySky:
                ChapterMgr.self.ShowFlyShootModel();
                break;
            case DialogPath.Path_FlyMoveTeach:
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
            case DialogPath.Path_EndLessStart:
                StoryDialogMgr.self.SetShowDialogFlag(-1);
                break;
            default:
                break;
        }
    }
    public void BtnTouch () {
        if (!beChangeNext) {
            // A first tap while the text is still animating only completes it; any other tap
            // advances, even before the timer ends.
            if (dialogListIndex != -1 && dialogListIndex < stroyDialog.dialogList.Length) {
                DialogDetails dialogDetails = stroyDialog.dialogList[dialogListIndex];
                if (dialogDetailsTF[(int)dialogDetails.roleType].dialogText.showDialogAni) {
                    dialogDetailsTF[(int)dialogDetails.roleType].dialogText.SetDialogOver();
                    beChangeNext = true;
                    return;
                }
            }
        }
        ShowNextDialogIndex();
    }
}
