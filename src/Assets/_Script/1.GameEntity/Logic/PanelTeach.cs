/*
 * Runs the tutorial overlay as a singleton panel. SetTeachEnum asks TeachMgr.CheckTeach for a
 * step's configuration, then dims the screen, shows one of four dialog styles, places a pointing
 * finger and can lift the target button into the panel. OpenPanel finds or creates the panel under
 * the UI canvas and then calls SetTeachEnum, which records the active step in teachEnum. A step
 * ends through SetEndTeach, called on a tap, a drag for the fly-move step, or a timer. Ending may
 * chain into a follow-up step or return control to gameplay. setHideTeach adds to the step's saved
 * count, puts the button back and unpauses time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
#region  PanelTeach
public class PanelTeach : MonoBehaviour {

    public static PanelTeach self;
    public Transform teachP;
    public Transform teachParent;
    public Image teachBG;
    public Transform teachRole1TX;
    public DoDialogAni teachDialog1;
    public Transform teachRole2TX;
    public DoDialogAni teachDialog2;
    public Transform teachDialogDaTF;
    public Text teachWordDaTX;
    public Transform teachDialogErTF;
    public Text teachWordErTX;
    public Transform teachFingerTX;
    public RectTransform teachFinger;
    public Transform teachLightTF;
    public Transform btnTeackTF;
    public Transform teachFingerFlyTF;

    [System.NonSerialized]
    public TeachEnum teachEnum = TeachEnum.Teach_Null;
    /// <summary>
    /// True while clickDelayTime runs; taps and drags cannot end the step during that time.
    /// </summary>
    bool beClickDelay;

    /// <summary>
    /// Checks activeSelf, so a panel whose parent is hidden still counts as active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Returns whether a step actually started. It returns false when Data.self.isDirectStart is
    /// set, when teaching is cancelled in InitSet, or when no configuration matches.
    /// </summary>
    public static bool OpenPanel(TeachEnum teachEnum, Transform teachBtn, int chapterI)
    {
        if (Data.self.isDirectStart)
        {
            return false;
        }

        // A panel already placed under the canvas is reused before a new copy is loaded from
        // Resources.
        if (self == null)
        {
            Transform panelTeachTF = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
            if (panelTeachTF)
            {
                self = panelTeachTF.GetComponent<PanelTeach>();
            }
        }

        if (self == null)
        {
            GameObject panelTeach = (GameObject)GameObject.Instantiate(Resources.Load("PanelTeach"));
            panelTeach.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            return panelTeach.transform.GetComponent<PanelTeach>().SetTeachEnum(teachEnum, chapterI, teachBtn);
        }
        else
        {
            return self.SetTeachEnum(teachEnum, chapterI, teachBtn);
        }
    }

    void Awake()
    {
        self = this;
        // The inspector value is replaced by teachP's Image, which SetTeachEnum then tints.
        teachBG = teachP.GetComponent<Image>();
    }

    void OnEnable()
    {
        // Paired with RemovePanelDepthOrder in OnDisable, so each show and hide of the panel adds
        // and removes one depth entry.
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }

    /// <summary>
    /// Hides all four dialog styles and, while the game panel is active, unlocks the controls the
    /// next step teaches. For example, Teach_Tank1_Skill clears the first skill's cooldown and
    /// shows the first two skill buttons.
    /// </summary>
    public void InitTeach(TeachEnum teachenum)
    {
        beClickDelay = false;
        teachRole1TX.gameObject.SetActive(false);
        teachRole2TX.gameObject.SetActive(false);
        teachDialogDaTF.gameObject.SetActive(false);
        teachDialogErTF.gameObject.SetActive(false);
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            if (teachenum == TeachEnum.Teach_Move)
            {
                GamePanel.self.beTeachMove = true;
            }
            else if (teachenum == TeachEnum.Teach_Tank1_Skill)
            {
                GamePanel.self.playerSkillIsInCD[0] = 0;
                GamePanel.self.playerSkillBtn[0].gameObject.SetActive(true);
                GamePanel.self.playerSkillBtn[1].gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.Teach_Attack)
            {
                GamePanel.self.beTeachMove = false;
                GamePanel.self.attackBtn.gameObject.SetActive(true);
            }
            else if (teachenum == TeachEnum.Teach_FlyModelSkill)
            {
                GamePanel.self.followCFlyShillIsInCD[0] = 0;
                GamePanel.self.playerSkillBtn[2].gameObject.SetActive(true);
            }
        }

        teachFingerFlyTF.gameObject.SetActive(false);
        // With show false, the finger only moves if another panel had borrowed it; it is brought
        // back here at local position zero.
        self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        if (GamePanel.bePanelActive())
            GamePanel.self.SetFreeTeachClose();
    }

    /// <summary>
    /// Sets up one step. It returns true only when TeachMgr finds a configuration whose play count
    /// is still under its limit.
    /// </summary>
    bool SetTeachEnum(TeachEnum teachEnum, int chapterI, Transform teachBtn)
    {
        // TeachMgr compares teachChaperI against this one-based chapter.
        chapterI += 1;
        if (InitSet.self.beCancleTeach)
        {
            // With teaching disabled, the move step still starts the task animation before
            // returning false.
            if (teachEnum == TeachEnum.Teach_Move)
            {
                GamePanel.self.setStartTaskAni();
            }
            return false;
        }
        // If a different step is active, it is closed first: it counts as played, and its pause
        // and button move are undone.
        if (this.teachEnum != TeachEnum.Teach_Null && this.teachEnum != teachEnum)
        {
            setHideTeach();
        }
        TeachControl teachdetails = TeachMgr.self.CheckTeach(teachEnum, chapterI);
        if (teachdetails != null)
        {
            InitTeach(teachEnum);
            this.teachEnum = teachEnum;
            this.gameObject.SetActive(true);
            teachP.gameObject.SetActive(true);
            // The fly-move step uses a fully transparent background; every other step dims the
            // screen to 80% black.
            if (teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                if (teachBG)
                    teachBG.color = new Color(0, 0, 0, 0);
            }
            else
            {
                if (teachBG)
                    teachBG.color = new Color(0, 0, 0, 0.8f);
            }
            // Paused here; setHideTeach unpauses only for configurations whose beStopTime is set.
            if (teachdetails.beStopTime)
            {
                TimeScale.SetPause(true);
            }
            // Two text boxes are placed at dialogPos, while the two role portraits animate their
            // text through DoDialogAni. Any other dialogEnum hides all four.
            if (teachdetails.teachWord != null)
            {
                if (teachdetails.dialogEnum == TeachDialogEnum.Dialog_Nomal_Er)
                {
                    teachDialogErTF.gameObject.SetActive(true);
                    teachWordErTX.text = teachdetails.teachWord;
                    RectTransform rectTeachDialogEr = teachDialogErTF.GetComponent<RectTransform>();
                    rectTeachDialogEr.localPosition = new Vector3(teachdetails.dialogPos.x, teachdetails.dialogPos.y, 0);
                }
                else if (teachdetails.dialogEnum == TeachDialogEnum.Dialog_Nomal_Da)
                {
                    teachDialogDaTF.gameObject.SetActive(true);
                    teachWordDaTX.text = teachdetails.teachWord;
                    RectTransform rectTeachDialogDa = teachDialogDaTF.GetComponent<RectTransform>();
                    rectTeachDialogDa.localPosition = new Vector3(teachdetails.dialogPos.x, teachdetails.dialogPos.y, 0);
                }
                else if (teachdetails.dialogEnum == TeachDialogEnum.Dialog_Role1)
                {
                    teachRole1TX.gameObject.SetActive(true);
                    teachDialog1.SetDialogStr(teachdetails.teachWord);
                }
                else if (teachdetails.dialogEnum == TeachDialogEnum.Dialog_Role2)
                {
                    teachRole2TX.gameObject.SetActive(true);
                    teachDialog2.SetDialogStr(teachdetails.teachWord);
                }
                else
                {
                    teachRole1TX.gameObject.SetActive(false);
                    teachRole2TX.gameObject.SetActive(false);
                    teachDialogDaTF.gameObject.SetActive(false);
                    teachDialogErTF.gameObject.SetActive(false);
                }
            }
            if (teachEnum == TeachEnum.Teach_FlyModelMove)
            {
                teachFingerFlyTF.gameObject.SetActive(true);
            }

            teachFingerTX.gameObject.SetActive(teachdetails.beTeachFinger);
            SetTeachFingerDic(teachdetails.fingerDic, teachdetails.beFingerLight);
            // The target button is moved under teachParent. Its old parent is stored on the shared
            // TeachControl so that setHideTeach can restore it. The finger is placed at fingerPos
            // only in this case.
            if (teachdetails.beTeachBtn && teachBtn)
            {
                teachdetails.teachBtn = teachBtn;
                teachdetails.teachBtnParent = teachBtn.parent;
                teachParent.gameObject.SetActive(true);
                teachdetails.teachBtn.SetParent(teachParent);

                teachdetails.teachBtn.gameObject.SetActive(true);
                teachFingerTX.GetComponent<RectTransform>().anchoredPosition = teachdetails.fingerPos;
            }

            // Only Limit_Time steps with a positive limitTime get the skip button and an
            // auto-close timer. clickDelayTime is applied only in that case too.
            if (teachdetails.limitTime > 0 && teachdetails.teachLimit == TeachLimit.Limit_Time)
            {
                btnTeackTF.gameObject.SetActive(true);
                StartCoroutine(teachShowTime(teachdetails.limitTime, teachEnum));
                if (teachdetails.clickDelayTime > 0)
                {
                    StartCoroutine(clickDelayTime(teachdetails.clickDelayTime));
                }
            }
            else
            {
                btnTeackTF.gameObject.SetActive(false);
            }
            if (teachdetails.bePlayAudio && teachdetails.audioClip_teach)
            {
                SoundEffectMgr.self.SetPlayEffectAC(teachdetails.audioClip_teach);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// After the delay, the step ends only if the active step is still the one this timer started
    /// for. This keeps an earlier step's timer from closing a later step.
    /// </summary>
    IEnumerator teachShowTime(float delay, TeachEnum teachenum)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        if (teachEnum == teachenum)
            SetEndTeach(teachEnum);
    }

    IEnumerator clickDelayTime(float delay)
    {
        beClickDelay = true;
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        beClickDelay = false;
    }

    /// <summary>
    /// The finger sprite is mirrored by turning it 180 degrees around Y for right and around X for
    /// up; F_LeftDown is the unrotated pose.
    /// </summary>
    void SetTeachFingerDic(TeachFingerDic fingerdic, bool fingerlight)
    {
        teachLightTF.gameObject.SetActive(fingerlight);
        if (fingerdic == TeachFingerDic.F_LeftDown)
        {
            teachFinger.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightDown)
        {
            teachFinger.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (fingerdic == TeachFingerDic.F_LeftUp)
        {
            teachFinger.eulerAngles = new Vector3(180, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightUp)
        {
            teachFinger.eulerAngles = new Vector3(180, 180, 0);
        }
    }

    /// <summary>
    /// During the move step, the dim layer and finger hide while bePoint is true and come back when
    /// it is false. Calls for other steps are ignored.
    /// </summary>
    public void SetPointTeachBtn(bool bePoint, TeachEnum teachenum)
    {
        if (teachenum == teachEnum)
        {
            if (teachEnum == TeachEnum.Teach_Move)
            {
                teachP.gameObject.SetActive(bePoint ? false : true);
                teachFingerTX.gameObject.SetActive(bePoint ? false : true);
            }
        }
    }

    /// <summary>
    /// Acts only when _teachenum matches the active step, then runs that step's follow-up. Paired
    /// steps chain to their second part, some steps hand control back to gameplay, and
    /// FlyModelSkill, SetLvKey and UpLV_Back leave the panel open.
    /// </summary>
    public void SetEndTeach(TeachEnum _teachenum)
    {
        if (teachEnum == TeachEnum.Teach_Null || teachEnum != _teachenum)
            return;
        switch (teachEnum)
        {
            case TeachEnum.Teach_Move:
                setHideTeach();
                break;
            case TeachEnum.Teach_Tank1_Skill:
                setHideTeach();
                break;
            case TeachEnum.Teach_Attack:
                setHideTeach();
                break;
            case TeachEnum.Teach_FlyModelSkill:
                break;
            case TeachEnum.Teach_SetLvKey:
                break;
            case TeachEnum.Teach_SaveAnimal1:
                // SetTeachEnum sees a different active step and hides the first part before
                // showing the second. If no configuration matches, the panel ends up hidden.
                SetTeachEnum(TeachEnum.Teach_SaveAnimal2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_SaveAnimal2:
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            case TeachEnum.Teach_TryRole1:
                SetTeachEnum(TeachEnum.Teach_TryRole2, Data.self.selectChapterI, null);
                break;
            case TeachEnum.Teach_TryRole2:
                setHideTeach();
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5, false, false, null);
                break;
            case TeachEnum.Teach_UpLV_Back:
                break;
            case TeachEnum.Teach_Relive_Free:
                setHideTeach();
                break;
            case TeachEnum.Teach_FlyModelMove:
                setHideTeach();

                if (FlyShootModel.self.TeachCamera)
                    FlyShootModel.self.TeachCamera.SetActive(false);
                // The fly phase starts here only when PanelStoryDialog.OpenPanel returns false;
                // otherwise this case does nothing further.
                if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlyMoveTeach))
                {
                    FollowC.self.ShowFlyComeInAni();
                    FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
                break;
            case TeachEnum.Teach_FlyMoveWord:
                setHideTeach();
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
            case TeachEnum.Teach_Word1:
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            default:
                setHideTeach();
                break;
        }
    }

    /// <summary>
    /// Goes through every configuration whose enum matches the active step. For each match it adds
    /// one to the saved count, restores a moved button and unpauses time if that entry paused it.
    /// </summary>
    void setHideTeach()
    {
        for (int i = 0; i < TeachMgr.self.teachControl.Length; i = i + 1)
        {
            if (teachEnum == TeachMgr.self.teachControl[i].teachEnum)
            {
                TeachMgr.self.setTeachTimes(teachEnum, 1);
                if (TeachMgr.self.teachControl[i].beTeachBtn && TeachMgr.self.teachControl[i].teachBtn && TeachMgr.self.teachControl[i].teachBtnParent)
                {
                    TeachMgr.self.teachControl[i].teachBtn.SetParent(TeachMgr.self.teachControl[i].teachBtnParent);
                }
                if (TeachMgr.self.teachControl[i].beStopTime)
                {
                    TimeScale.SetPause(false);
                }
            }
        }
        beClickDelay = false;
        teachEnum = TeachEnum.Teach_Null;
        // Deactivating triggers OnDisable, which removes the UiDepth entry.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lets other panels borrow the finger. With show true, it moves under _parent at pos with the
    /// light on; with show false, it returns here only if it had been moved.
    /// </summary>
    public void SetFreeTeach(Transform _parent, Vector3 pos, bool show, TeachFingerDic fingerdic)
    {
        if (!show)
        {
            if (teachFingerTX.parent != this.transform)
            {
                teachFingerTX.SetParent(this.transform);
                teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            }
        }
        else
        {
            teachFingerTX.SetParent(_parent);
            teachFingerTX.gameObject.SetActive(true);
            teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            SetTeachFingerDic(fingerdic, true);
        }
    }

    /// <summary>
    /// For these dialog steps, a first tap only finishes whichever role dialog is still typing. A
    /// later tap, once the click delay is over, ends the step.
    /// </summary>
    public void BtnTeach()
    {
        if (teachEnum == TeachEnum.Teach_SaveAnimal1 ||
            teachEnum == TeachEnum.Teach_SaveAnimal2 ||
            teachEnum == TeachEnum.Teach_TryRole1 ||
            teachEnum == TeachEnum.Teach_TryRole2 ||
            teachEnum == TeachEnum.Teach_FlyModelMove)
        {
            if (teachRole1TX.gameObject.activeSelf && teachDialog1.showDialogAni)
            {
                teachDialog1.SetDialogOver();
                return;
            }
            else if (teachRole2TX.gameObject.activeSelf && teachDialog2.showDialogAni)
            {
                teachDialog2.SetDialogOver();
                return;
            }
        }
        if (beClickDelay)
            return;
        SetEndTeach(teachEnum);
    }

    /// <summary>
    /// A drag ends only the fly-move step, and only after the click delay; SetEndDrag applies the
    /// same rule.
    /// </summary>
    public void SetDrag(BaseEventData baseEventData)
    {
        if (teachEnum != TeachEnum.Teach_FlyModelMove)
            return;
        if (beClickDelay)
            return;
        SetEndTeach(teachEnum);
    }

    public void SetEndDrag(BaseEventData baseEventData)
    {
        if (teachEnum != TeachEnum.Teach_FlyModelMove)
            return;
        if (beClickDelay)
            return;
        SetEndTeach(teachEnum);
    }
}
#endregion
