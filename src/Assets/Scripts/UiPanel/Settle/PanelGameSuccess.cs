/*
 * Shows the chapter-clear screen. OpenPanel first lets an end-of-chapter story dialog take over.
 * Otherwise openPanel grants the rewards, records progress and stars, logs the win and hides every
 * section, setting a flag that Update turns into the timed reveal in showPanelAni. The reveal ends
 * by suggesting a role with cost buttons and enabling BtnNext, which is also the PanelAction
 * callback while the panel is enabled; BtnNext passes through the "Clear" scene and opens role
 * select.
 */
using System.Collections;

public class PanelGameSuccess : PanelBase
{
    public const string panelName = "PanelSuccess";

    public static PanelGameSuccess self;
    public UnityEngine.Transform titleTF;
    public SettleStars settleStars;
    public UnityEngine.Transform panel_bgTF;
    public SettleTarget settleTarget;
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public UnityEngine.Transform roleShowTF;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public UnityEngine.Transform btnNextTF;
    public UnityEngine.Transform partilceTF;
    public UnityEngine.Transform nextLevelTF;
    public UnityEngine.Transform passLevelTF;

    RoleType roleType;
    int roleI;
    int levelTargetStars;


    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        // When the story dialog opens, the result panel is skipped entirely and the dialog flag is
        // not set.
        if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
            return;
        if (self == null)
        {
            UnityEngine.Transform tmpTf = UiMgr.self.GetPanel(PanelGameSuccess.panelName);
            if (tmpTf)
            {
                self = tmpTf.GetComponent<PanelGameSuccess>();
            }
        }
        self.openPanel();
        StoryDialogMgr.self.SetShowDialogFlag(Data.self.selectChapterI);
    }


    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnNext();
        });
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    /// <summary>
    /// The reveal starts on the first frame after initPanelAni sets the flag; clearing the flag
    /// first makes it start only once.
    /// </summary>
    void Update()
    {
        if (bePanelAni)
        {
            bePanelAni = false;
            StartCoroutine(showPanelAni());
        }
    }

    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();
        this.gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();
        // Trial choices are put back as on the defeat screen: -1 means no trial, and an index
        // equal to the current one is left as it is.
        if (Data.self.tryLastPlayerI != -1 && Data.self.tryLastPlayerI != Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }
        if (Data.self.tryLastFollowCI != -1 && Data.self.tryLastFollowCI != Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }
        // updateGameData must come before the death log, because the log reads the coin total it
        // computes.
        updateGameData();
        initPanelAni();
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Word1, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_SaveAnimal1, -2);
        if (Data.self.selectChapterI == 4)
        {
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyModelMove, -2);
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyMoveWord, -2);
        }
    }

    void updateGameData()
    {
        // Grants the chapter rewards and writes their labels.
        settleReward.GetRewardData();
        //avoid get same chapter
        if (Data.self.selectChapterI == GameDataSave.GetPassChapterI() + 1)
        {
            // Progress advances only when the cleared chapter is the next unpassed one. With
            // passed index 3, clearing chapter 4 adds one, while replaying chapter 2 changes
            // nothing.
            GameDataSave.AddPassChapterI(1, false);
        }
        //stars
        levelTargetStars = settleTarget.getSettleTarget(true);
        // The best score is kept: earning 2 stars where 3 are stored leaves 3. The stars are saved
        // either way.
        if (levelTargetStars > Data.self.chapterStars[Data.self.selectChapterI])
        {
            Data.self.chapterStars[Data.self.selectChapterI] = levelTargetStars;
        }
        GameDataSave.SaveChapterStars();
    }

    void initPanelAni()
    {
        titleTF.gameObject.SetActive(false);
        settleStars.gameObject.SetActive(false);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);
        // bePanelAni tells Update to start the reveal, and bePanelAniOver stays false until
        // showPanelAni finishes.
        bePanelAni = true;
        bePanelAniOver = false;
        canClick = false;
        // Chapter index 24 shows the pass label instead of the next-level label.
        if ((Data.self.selectChapterI + 1) == 25)
        {
            passLevelTF.gameObject.SetActive(true);
            nextLevelTF.gameObject.SetActive(false);
        }
        else
        {
            passLevelTF.gameObject.SetActive(false);
            nextLevelTF.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The steps wait 0.4, 1.5, 0.3, 0.8 and 0.3 seconds through GameDelayTime; the star count
    /// shown was computed in updateGameData.
    /// </summary>
    IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));
        titleTF.gameObject.SetActive(true);
        settleStars.gameObject.SetActive(true);
        settleStars.showStars(levelTargetStars);
        yield return StartCoroutine(Data.self.GameDelayTime(1.5f));
        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, false);
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        settleReward.gameObject.SetActive(true);
        settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(.8f));
        btnNextTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        // The suggestion uses the next chapter number.
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI + 1);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();
        partilceTF.gameObject.SetActive(true);
        bePanelAniOver = true;
        canClick = true;
        //教学
        if (((GameDataSave.GetPassChapterI() + 1) == 1) && (Data.self.selectChapterI == 0))
        {
            // The finger on the next button appears only when the pass index reads 0 after
            // updateGameData and chapter 0 was just cleared.
            PanelTeach.self.SetFreeTeach(btnNextTF, UnityEngine.Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }
        ShowPushGift();
    }

    /// <summary>
    /// Ignored until the reveal ends; then it clears the tutorial finger, hides the HUD and returns
    /// through the loading scene.
    /// </summary>
    public void BtnNext()
    {
        if (!canClick)
            return;
        AldeniaManager.GetInstance.SendPageLog(false, "下一关按钮", "下一关");
        PanelTeach.self.SetFreeTeach(null, UnityEngine.Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    public void BtnVip()
    {
        PanelVip.OpenPanel(false);
    }

    /// <summary>
    /// After the "Clear" load completes, hiding this panel triggers OnDisable, which unpauses and
    /// pops the callback; then role select opens.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        UnityEngine.Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        this.gameObject.SetActive(false);
        PanelSelectTank.self.openPanel(false, false, false);
    }

    /// <summary>
    /// Swaps a max-level suggestion for the current tank or follower, then shows the matching model
    /// view, sort list and cost buttons with success true.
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
