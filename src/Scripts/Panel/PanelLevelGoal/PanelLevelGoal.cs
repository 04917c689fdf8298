/*
 * Level-goal popup opened before starting a chapter. OpenPanel finds the panel once through UiMgr
 * and calls openPanel, which hides the role, buy and start/exit parts, clears isClick and restarts
 * the intro. Update then reveals those parts in order as initAni's normalizedTime passes each
 * appear time; isClick turns on only when the start button's grow tween completes. While enabled,
 * the panel adds a back action to UiMgr.PanelAction and a depth entry, and removes both when
 * disabled. BtnStart checks tank HP, plane HP and energy, in that order, before closing this panel
 * and the chapter-select panel and loading the level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLevelGoal : MonoBehaviour
{
    #region 成员
    /// <summary>
    /// Name passed to UiMgr.GetPanel to find this panel.
    /// </summary>
    public const string panelName = "Panellevelgoal";
    public static PanelLevelGoal self = null;

    public Text chanpterNumTX;

    public GoalPush goalPush;
    public LevelTarget levelTarget;

    public Animator     initAni;
    /// <summary>
    /// True while the intro runs; Update stops stepping once the clip reaches its end.
    /// </summary>
    bool                beInitAni;
    public Transform    selectRoleTF;
    public float        selectRoleAniAppearTM;
    public Transform    rolesTF;
    public Transform    roleShadowTF;
    /// <summary>
    /// These times are compared with initAni's normalizedTime, so 0.5 reveals a part halfway
    /// through the clip's first pass.
    /// </summary>
    public float        rolesAniAppearTM;
    public Transform    roleBuyBtnTF;
    public float        roleBuyBtnAniAppearTM;
    public Transform    btnStartTF;
    public Transform    btnExitTF;
    public float        btnStartAniAppearTM;

    int chapterId;
    /// <summary>
    /// Gates the back action and every button routed through BtnControlLevelGoal.
    /// </summary>
    [System.NonSerialized]
    public bool isClick;

    /// <summary>
    /// 0 waits one frame; 1 to 3 reveal the roles, the buy button and start/exit; 4 waits for the
    /// clip to end.
    /// </summary>
    int initAniIndex;   // 默认Ani播放动作索引
    #endregion

    #region 其他方法

    static public bool bePanelActive()
    {
        // Also returns false when the panel exists but is hidden.
        if (self == null || !self.gameObject.activeSelf)
            return false;

        return true;
    }

    static public void OpenPanel( int chapterI )
    {
        // The lookup runs only while self is null; later calls reuse the cached component.
        if( self == null )
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            if (tf)
            {
                self = tf.GetComponent<PanelLevelGoal>();
            }
        }

        self.openPanel(chapterI);
    }
    #endregion

    #region 初始化事件
    void OnEnable()
    {
        // Back presses routed through PanelAction close the panel only after the intro has enabled
        // clicks.
        UiMgr.self.PanelAction.Add(() =>
        {
            if (isClick)
                BtnBack();
        });

        UiDepth.self.SetPanelDepthOrder(gameObject);        // 层级添加
    }
    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();               // 层级关闭

        // Removes the last entry, which is this panel's as long as panels open and close in stack
        // order.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }
    #endregion

    #region 系统事件
    void Update()
    {
        if (beInitAni)
        {
            // At most one stage advances per frame, so thresholds that have already passed fire on
            // consecutive frames.
            AnimatorStateInfo stateInfo = initAni.GetCurrentAnimatorStateInfo(0);
            switch (initAniIndex)
            {
                case 0:
                    initAniIndex++;
                    break;
                case 1:     // 载入角色动画
                    if (stateInfo.normalizedTime >= rolesAniAppearTM)
                    {
                        goalPush.gameObject.SetActive(true);
                        rolesTF.gameObject.SetActive(true);
                        // The roles grow from 0.1 to full size in 0.2 s, and the shadow appears
                        // only after the tween ends.
                        rolesTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        rolesTF.DOScale(1, 0.2f).OnComplete(() =>
                        {
                            roleShadowTF.gameObject.SetActive(true);
                        });
                        initAniIndex++;
                        // Activating GoalPush runs its OnEnable, which resets the role type, so
                        // the details are refreshed after that.
                        goalPush.showPushDetails();
                    }
                    break;
                case 2:     // 角色购买按钮表现
                    if (stateInfo.normalizedTime >= roleBuyBtnAniAppearTM)
                    {
                        roleBuyBtnTF.gameObject.SetActive(true);
                        roleBuyBtnTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        roleBuyBtnTF.DOScale(1, 0.2f);
                        initAniIndex++;
                    }
                    break;
                case 3:     // 开始按钮可点击
                    if (stateInfo.normalizedTime >= btnStartAniAppearTM)
                    {
                        btnStartTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        btnStartTF.DOScale(1, 0.15f).OnComplete(() =>
                        {
                            // 第一关教学
                            if (GameDataSave.GetPassChapterI() + 1 == 0)
                                {
                                    // A GetPassChapterI value of -1 brings up the first-level
                                    // teaching finger on the start button.
                                    PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_RightDown);
                                }
                                // Clicks open only after the start button finishes growing, so a
                                // tap during the intro is ignored.
                                isClick = true;
                        });
                        btnStartTF.gameObject.SetActive(true);
                        btnExitTF.gameObject.SetActive(true);
                        initAniIndex++;
                    }
                    break;
            }

            // Once the clip ends, later stages stop being checked, so each appear time has to be
            // below 1 for its part to show.
            if (stateInfo.normalizedTime >= 1)
            {
                beInitAni = false;
            }
        }
    }
    #endregion

    #region 按钮事件
    public void openPanel(int id)
    {
        gameObject.SetActive(true);
        // chapterId only sets the panel title; the goal, the rewards and the level started all use
        // Data.self.selectChapterI.
        chapterId = id;
        showLevelGoal();
        isClick = false;
        // Together with initAniIndex reset below, this makes Update replay the reveal from the
        // start each time the panel opens.
        beInitAni = true;   // 默认动画播放
        goalPush.gameObject.SetActive(false);
        rolesTF.gameObject.SetActive(false);
        roleShadowTF.gameObject.SetActive(false);
        roleBuyBtnTF.gameObject.SetActive(false);
        btnStartTF.gameObject.SetActive(false);
        btnExitTF.gameObject.SetActive(false);
        initAniIndex = 0;
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    public void BtnBack()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
		exitPanel();
    }
    /// <summary>
    /// 按钮开始点击
    /// </summary>
    public void BtnStart(bool showRepairTank, bool showRepairPlane)
    {
        //判断战机或者主机是否为0，否则跳出被动修复界面
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);

        // Hp is truncated to int, so 0.5 counts as 0 and opens the repair panel. The tank is
        // checked first, then the plane, and then updateEnargy(1); the level starts only when that
        // returns true.
        if ((int)Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank == true)
        {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "角色被动修复界面");
            PanelGameRepair.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
        }
        else if ((int)Data.self._saveFollowC[Data.self.curFollowCI].Hp <= 0 && showRepairPlane == true)
        {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "角色被动修复界面");
            PanelGameRepair.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
        }
        else if (!EnargyMgr.self.updateEnargy(1))
        {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "体力不足提示页面");
            PanelHeartTips.OpenPanel();
        }
        else
        {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "游戏界面");

            exitPanel();      // 卸载
            // PanelSelectChapter.self is used without a check, and both panels close before the
            // level loads.
            PanelSelectChapter.self.exitPanel();

            // Clears endless mode so the level loads as a normal chapter.
            Data.self.endlessMode = false;
            ChapterMgr.self.loadGameLevel(Data.self.selectChapterI);
        }
    }
    #endregion

    #region 关卡目标
    public void showLevelGoal() {
        // chapterId 0 shows as level 1.
        chanpterNumTX.text = "第" + (chapterId + 1).ToString() + "关";
        levelTarget.showDetials();
        goalPush.showPushDetails();
    }
    #endregion
}
