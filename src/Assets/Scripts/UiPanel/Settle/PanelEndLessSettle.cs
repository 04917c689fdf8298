/*
 * Runs the result screen for the end of an endless-mode run. openPanel hides every section and
 * loads the endless rewards for display only, then logs the run. showPanelAni reveals the
 * background, targets, a counting distance, the rewards, the next button and a suggested role with
 * its cost buttons, in timed steps. Update copies the animated distance into the number display
 * each frame. While enabled, the panel pauses the game and pushes BtnNext onto UiMgr's PanelAction
 * list; canClick stays false until the reveal ends, and BtnNext and BtnBack both pass through the
 * "Clear" scene before opening a menu.
 */
using System.Collections;

public class PanelEndLessSettle : UnityEngine.MonoBehaviour
{
    public const string panelName = "PanelEndLessSettle";

    public static PanelEndLessSettle self;
    [CNName("距离米")]
    public UnityEngine.Transform LabelDistanceTF;
    [CNName("距离")]
    public SpriteNumber endLessDistance;
    [CNName("距离数跳动次数")]
    public float distanceAniTM;
    [CNName("距离数跳动间隔")]
    public float distanceAniDelay;


    public UnityEngine.Transform panel_bgTF;
    [CNName("目标")]
    public SettleTarget settleTarget;
    [CNName("奖励")]
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public UnityEngine.Transform roleShowTF;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public UnityEngine.Transform btnNextTF;
    public UnityEngine.Transform nextLevelTF;
    public UnityEngine.Transform partilceTF;

    /// <summary>
    /// Role suggested on the result screen, filled at the end of showPanelAni; showSettlePushPay
    /// may swap roleI for the player's current index.
    /// </summary>
    RoleType roleType;
    int roleI;
    int levelTargetStars;

    [System.NonSerialized]
    public bool canClick;

    /// <summary>
    /// Distance shown so far; DistanceAni raises it step by step and Update writes it to
    /// endLessDistance.
    /// </summary>
    float distance;

    /// <summary>
    /// True only when the singleton is set and its GameObject is itself active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The first call finds the panel through UiMgr and caches its component in self; later calls
    /// reuse it.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            UnityEngine.Transform tmpTf = UiMgr.self.GetPanel(PanelEndLessSettle.panelName);
            if (tmpTf)
            {
                self = tmpTf.GetComponent<PanelEndLessSettle>();
            }
        }
        self.openPanel();
    }

    /// <summary>
    /// Registers the depth order, pauses, and pushes BtnNext as the newest PanelAction entry;
    /// OnDisable pops the last entry, so the two must stay paired.
    /// </summary>
    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnNext();
        });
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Success);
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    void Update()
    {
        endLessDistance.setNumber(distance);
    }

    /// <summary>
    /// initPanelAni has to run before the death log, because it fills settleReward.gameItems, whose
    /// coin count the log reads.
    /// </summary>
    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();
        this.gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();

        initPanelAni();
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum, 0);
        StartCoroutine(showPanelAni());
    }

    void initPanelAni()
    {
        LabelDistanceTF.gameObject.SetActive(false);
        endLessDistance.setNumber(0);

        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        // Fills gameItems from the endless totals now, so they exist before openPanel logs them
        // and before showDetials picks which slots to show.
        settleReward.GetRewardDataOnEndLess();
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);
        canClick = false;
    }

    /// <summary>
    /// Each wait runs GameDelayTime as a nested coroutine. The reward wait uses the stagger total
    /// returned by showDetials, so two rewarded slots give 0.3 seconds.
    /// </summary>
    IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));
        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, true);
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        LabelDistanceTF.gameObject.SetActive(true);
        ShowMoveDistance();
        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        settleReward.gameObject.SetActive(true);
        float showTM = settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(showTM));
        btnNextTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        // The suggested role is keyed by the endless entry count rather than by a chapter index.
        Role role = Data.self.getSettlePushRole(Data.self.EnterEndLessModelNum);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();
        partilceTF.gameObject.SetActive(true);
        // Buttons respond only from this point on.
        canClick = true;
        ShowPushGift();
    }

    /// <summary>
    /// 显示移动距离
    /// </summary>
    void ShowMoveDistance()
    {
        // The step splits the final distance over distanceAniTM ticks, with a floor of 1. A
        // moveDistance of 500 over 20 ticks gives 25 per tick, while 10 gives 0.5, which is raised
        // to 1, so it takes ten ticks.
        distance = 0;
        float addDis =EndLessModeMgr.Instance.moveDistance / distanceAniTM;
        if (addDis<1)
        {
            addDis = 1f;
        }
        StartCoroutine(DistanceAni(addDis));
    }
    /// <summary>
    /// Each tick waits distanceAniDelay, adds one step, plays the score sound and starts a new
    /// coroutine for the next tick. Once the value reaches or passes the target it snaps to the
    /// exact distance, so 500 in steps of 30 ends at 500, not 510.
    /// </summary>
    IEnumerator DistanceAni(float addDis)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(distanceAniDelay));
        distance += addDis;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Score);
        if (distance< EndLessModeMgr.Instance.moveDistance)
        {
            StartCoroutine(DistanceAni(addDis));
        }
        else
        {
            distance = EndLessModeMgr.Instance.moveDistance;
        }
    }

    /// <summary>
    /// Clears the tutorial finger, hides the gameplay HUD and returns to chapter select; BtnBack
    /// does the same but returns to role select.
    /// </summary>
    public void BtnNext()
    {
        if (!canClick)
            return;
        PanelTeach.self.SetFreeTeach(null, UnityEngine.Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(true));
    }

    public void BtnBack()
    {
        if (!canClick)
            return;
        PanelTeach.self.SetFreeTeach(null, UnityEngine.Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(false));
    }

    public void BtnVip()
    {
        PanelVip.OpenPanel(false);
    }

    /// <summary>
    /// 退出结算，返回选关界面或选择角色界面
    /// </summary>
    /// <param name="next">true:返回选关界面  false：返回选择角色界面</param>
    /// <returns></returns>
    IEnumerator StartGoBackCapter(bool next)
    {
        // Marks the game over and hides pooled objects before the loading screen covers the scene
        // change.
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        // Waits for the "Clear" scene to load before hiding this panel; its OnDisable then
        // unpauses and pops its PanelAction entry.
        UnityEngine.Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        this.gameObject.SetActive(false);
        if (next)
        {
            PanelSelectChapter.OpenPanel();
            PanelLevelGoalEndLess.OpenPanel();
        }
        else
        {
            PanelSelectTank.self.openPanel(false, false, false);
        }
    }

    /// <summary>
    /// If the suggested role is already at max level, the current tank is shown instead, or the
    /// current follower for planes. The chosen index drives the model view, the sort list and the
    /// cost buttons, with success passed as true.
    /// </summary>
    public void showSettlePushPay()
    {
        if ((int)roleType == (int)RoleType.T_Tank)
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curPlayerI;
            }
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curFollowCI;
            }
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }
        sortCompent.showSort(roleType, roleI);
        settleBtnContrl.showSettleBtn(roleType, roleI, true);
    }

    private void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle);
    }
}
