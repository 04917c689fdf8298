/*
 * Shows the defeat screen. openPanel puts any trial tank or follower back to the saved choice,
 * pauses, stops the game and suggests a role for the next chapter with its cost buttons. It also
 * logs the loss and sets several tutorial counters. BtnBack overrides the FormBase handler: it
 * passes through the "Clear" scene and then opens role select, while exitPanel hides the panel,
 * unpauses and may drop the cached singleton.
 */
using System.Collections;

public class PanelGameFail : FormBase
{
    public const string panelName = "PanelFail";

    public static PanelGameFail self;

    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public SettleTarget settleTarget;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;

    RoleType roleType;
    int roleI;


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
        if (self == null)
        {
            UnityEngine.Transform tmpTf = UiMgr.self.GetPanel(PanelGameFail.panelName);
            if (tmpTf)
            {
                self = tmpTf.GetComponent<PanelGameFail>();
            }
        }
        self.openPanel();
    }

    public void openPanel()
    {
        // A trial index of -1 means none is set. A trial index that differs from the current one
        // replaces it and is cleared, while one equal to the current index is left as it is.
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

        TimeScale.SetPause(true);
        GamePanel.self.SetJoySticMove();
        this.gameObject.SetActive(true);
        ChapterMgr.self.GameStart = false;
        showDetials();
        Data.self.UpdateGamePlayRoleHp();
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Fail);
        Logment.GetInstance.SetDeathLog(false, 0);
        ShowPushGift();
        // Each listed tutorial counter is set to -2; chapter index 4 also sets the two flying
        // tutorials.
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

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        // When DestroyClose reports true, self is cleared, so the next OpenPanel looks the panel
        // up again through UiMgr.
        if (DestroyClose())
            self = null;
    }

    private void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle);
    }

    public void showDetials()
    {
        // The suggestion is looked up by the next chapter number, selectChapterI + 1; the target
        // list is shown with both flags false.
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI + 1);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();
        settleTarget.showSettleTarget(false, false);
    }

    public void BtnVip()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "VIP按钮", "VIP");
        PanelVip.OpenPanel(false);
    }

    public override void BtnBack()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "再来一次按钮", "再来一次");
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    /// <summary>
    /// Stops looping audio, marks the game over and hides both pools. Only after the "Clear" scene
    /// has loaded does it close this panel and open role select.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        UnityEngine.Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        exitPanel();
        PanelSelectTank.OpenPanel(false, false, false);
    }

    /// <summary>
    /// A max-level suggestion is replaced by the current tank or follower, as on the success
    /// screens, but the buttons are built with success false.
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
        settleBtnContrl.showSettleBtn(roleType, roleI, false);
    }
}
