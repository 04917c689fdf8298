/*
 * Runs the tank selection panel. The static OpenPanel looks the panel up through UiMgr the first
 * time and caches it in self. openPanel then picks the role index to show, makes sure the carport
 * scene and camera are ready, and fills the sort view, buttons and page dots for the shared
 * Data.self.curPlayerI. Left and right buttons and swipes step that index with wrap-around, save
 * it, and run a slide coroutine while canClick blocks input. Back and start close the panel and
 * open the chapter, main menu or plane panel depending on showSelectChapter. OnEnable and
 * OnDisable push and pop entries on UiMgr.PanelAction and UiDepth, so they must stay paired.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;


public class PanelSelectTank : MonoBehaviour
{

    public const string panelName = "PanelSelectTank";
    /// <summary>
    /// Set lazily by OpenPanel and stays null until the panel is first opened through it.
    /// </summary>
    public static PanelSelectTank self;

    public SpriteNumber powerNums;
    public SortCompent sortCompent;
    public TanksBtnCntrl tanksBtnContrl;
    public SelectPoint selectPoints;
    public SlideEventTrigger slideEventTrigger;
    public Transform btnStartTF;
    [System.NonSerialized]
    public bool showSelectChapter;						//是否显示选择关卡按钮
    [System.NonSerialized]
    public bool canClick;
    /// <summary>
    /// Holds the push-role lookup minus one; showDetials puts the tutorial finger on the unlock
    /// button while this index is shown.
    /// </summary>
    int pushRoleI;                                      //推恩购买角色
    /// <summary>
    /// Captured once so OnEnable always rescales from the original size instead of compounding the
    /// 0.8 factor on each enable.
    /// </summary>
    Vector3 initStartScale;

    public static bool bePanelActive()
    {
        // activeSelf ignores parent objects, so only this object's own active flag counts.
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool showSelectChapter,bool showproperty,bool bebackplane)
    {
        if (self == null)
        {
            // Resolved only on first use; later calls reuse the cached component.
            var obj = UiMgr.self.GetPanel(panelName);
            if (obj)
            {
                PanelSelectTank.self = obj.GetComponent<PanelSelectTank>();
            }
        }
        self.openPanel(showSelectChapter,showproperty,bebackplane);
    }

    void Awake()
    {
        // Swipes and taps on the slide area call the same handlers as the buttons, so both paths
        // obey canClick.
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        initStartScale = btnStartTF.localScale;
    }
    void OnEnable()
    {
        // Pushes a back handler onto UiMgr's shared list; OnDisable removes the last entry, which
        // assumes panels close in the reverse order they opened.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });

        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        // Stays locked until openPanel or its camera callback sets it back to true.
        canClick = false;

        var screen = Tool.GetScreen();
        // For example, a value of 1.5 gives 0.8 times the Awake scale, and 1.68 or more restores
        // the Awake scale.
        if (screen < 1.68)
        {
            btnStartTF.localScale = initStartScale * 0.8f;
        }
        else
        {
            btnStartTF.localScale = initStartScale;
        }
    }
    void OnDisable()
    {
        // Pops the entry pushed in OnEnable; the count check keeps RemoveAt from throwing on an
        // empty list.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();

        //关闭角色喊话音效
        SoundEffectMgr.self.SetStopSpeakAC();
	}

    public void openPanel(bool showSelectChapter,bool showproperty, bool bebackplane)
    {
        // Activation runs OnEnable, which clears canClick, before the steps below set it again.
        gameObject.SetActive(true);

        if (!showproperty)
        {
            // Only runs when not returning from the property view. For example, a lookup result of
            // 3 selects and saves index 2 if that tank is not owned; a result of -1 or an owned
            // tank falls back to GetBestRole, but only while the beChangeRole1 flag is set.
            var i = Constant.self.GetPushRole(RoleType.T_Tank, GameDataSave.GetPassChapterI() + 2);
            if (i != -1 && !GameDataSave.BeHas(RoleType.T_Tank, i - 1))
            {
                pushRoleI = i - 1;
                Data.self.curPlayerI = i - 1;
                Data.self.SetSaveData();
            }
            else
            {
                if (Data.self.beChangeRole1)
                {
                    var bestRole = Data.self.GetBestRole(RoleType.T_Tank);
                    Data.self.curPlayerI = bestRole;
                    Data.self.beChangeRole1 = false;
                    Data.self.SetSaveData();
                }
            }
        }



        this.showSelectChapter = showSelectChapter;

        // Opening the carport fresh snaps the camera to NOMAL with no callback.
        if (!PanelCarport.self.gameObject.activeSelf)
        {
            PanelCarport.self.gameObject.SetActive(true);
            PanelCarport.self.setCameraMoveChange(CameraMoveType.NOMAL, 0, null);
        }

        if (bebackplane)
        {
            // The model rebuild happens only after the QUICK camera move finishes, and input
            // unlocks 0.8 s after that; showDetials(false) below fills the UI right away without
            // touching the model.
            PanelCarport.self.setCameraMoveChange(CameraMoveType.QUICK, 1, () =>
            {
                PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
                // Index 5 also plays moveRightInRoles when it is displayed.
                if (Data.self.curPlayerI == 5)
                {
                    PanelCarport.self.tankCarport.moveRightInRoles();
                }
                Tool.SetCoroutine(this, () =>
                {
                    canClick = true;
                }, 0.8f, false);
            });
            showDetials(false);
        }
        else
        {
            // i is only a flag: showproperty true gives 0 and keeps the current carport model,
            // false gives 1 and rebuilds it for curPlayerI.
            int i;
            if (showproperty)
            {
                i = 0;
            }
            else
            {
                i = 1;
            }

            showDetials((i == 1 ? true : false));
            canClick = true;

            if (Data.self.curPlayerI == 5 && !showproperty)
            {
                PanelCarport.self.tankCarport.moveRightInRoles();
            }
        }

        // When GetPassChapterI returns -1 the finger points at the start button; showDetials
        // touches the finger only when that sum is above zero, so the two calls do not compete.
        if (GameDataSave.GetPassChapterI() + 1 == 0)
        {
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        // Shown only when a month gift exists and its price option casts to 0; the CU type picks
        // its texture from monthSpritesForCU by that price option.
        monthBtn.gameObject.SetActive(LMonthGiftManager.GetHasMonthGift() && (int)LMonthGiftManager.MonthGiftPriceUse == 0);
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.MGTE_CU)
        {
            monthBtn.texture = monthSpritesForCU[(int)LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            monthBtn.texture = monthSpriteForCM;
        }

        ShowPushGift();
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// change=true also rebuilds the carport model. showBtn(false) keeps the upgrade button even at
    /// max level.
    /// </summary>
    public void showDetials(bool change)
    {
        sortCompent.showSort(RoleType.T_Tank, Data.self.curPlayerI);
        if (change)
        {
            PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
        }
        tanksBtnContrl.showBtn(false);
        selectPoints.setPointIndex(Data.self.curPlayerI);
        // After the first chapter pass, the finger either marks the unlock button for pushRoleI or
        // is cleared.
        if (GameDataSave.GetPassChapterI() + 1 > 0)
        {
            if (pushRoleI == Data.self.curPlayerI)
            {
                PanelTeach.self.SetFreeTeach(tanksBtnContrl.btnUnLock.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
            }
            else
            {
                PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
            }
        }
    }

    public void BtnBack()
    {
        if (showSelectChapter)
        {
            JoymengManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        else
        {
            JoymengManager.GetInstance.SendPageLog(false, "返回按钮", "开始界面");
        }

        exitPanel();
        // Before returning to chapters, an unowned selection is replaced by GetRoleILock's result,
        // so the chapter panel never starts with a locked tank; the carport is hidden on both
        // paths.
        if (showSelectChapter)
        {
            if (!GameDataSave.BeHas(RoleType.T_Tank, Data.self.curPlayerI))
            {
                Data.self.curPlayerI = Data.self.GetRoleILock(RoleType.T_Tank);
            }
            PanelSelectChapter.OpenPanel();
        }
        else
        {
            PanelMainMenu.OpenPanel();
        }
        PanelCarport.self.gameObject.SetActive(false);
    }
    public void BtnStart(bool showTip)
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        // With showTip set and an unowned tank, the selection switches to GetBestRole's result,
        // the view rebuilds, a tip shows and the panel stays open.
        if (showTip)
        {
            if (!GameDataSave.BeHas(RoleType.T_Tank, Data.self.curPlayerI))
            {
                var bestRole = Data.self.GetBestRole(RoleType.T_Tank);
                Data.self.curPlayerI = bestRole;
                showDetials(true);
                UiMgr.self.panelShowTips.ShowWordTips("当前人物尚未购买！");

                return;
            }
        }

        if (showSelectChapter)
        {
            JoymengManager.GetInstance.SendPageLog(false, "开始", "关卡界面");
        }
        else
        {
            JoymengManager.GetInstance.SendPageLog(false, "开始", "熊二飞机选择界面");
        }

        // The chapter path hides the carport; the plane path leaves it active for the next panel.
        exitPanel();
        if (showSelectChapter)
        {
            PanelSelectChapter.OpenPanel();
            PanelCarport.self.gameObject.SetActive(false);
        }
        else
        {
            PanelSelectPlane.OpenPanel(false, false, true);
        }
    }
    public void BtnLeft()
    {
        if (!canClick)
            return;
        Data.self.curPlayerI--;
        // Wraps around: with MaxPlayer 6, index 0 goes to 5.
        if (Data.self.curPlayerI < 0)
        {
            Data.self.curPlayerI = Data.MaxPlayer - 1;
        }
        changeRoleShow(false);
    }
    public void BtnRight()
    {
        if (!canClick)
            return;
        Data.self.curPlayerI++;
        // Wraps around: index MaxPlayer - 1 goes to 0.
        if (Data.self.curPlayerI >= Data.MaxPlayer)
        {
            Data.self.curPlayerI = 0;
        }
        changeRoleShow(true);
    }
    public void BtnFindTreasure()
    {
        JoymengManager.GetInstance.SendPageLog(false, "寻宝", "寻宝界面");
        PanelLucky.OpenPanel();
    }
    public void BtnVip()
    {
        JoymengManager.GetInstance.SendPageLog(false, "VIP", "双vip界面");
        PanelVip.OpenPanel(false);
    }
    public void BtnClickRole()
    {
        if (!canClick)
            return;
        PanelCarport.self.tankCarport.ShowSpecialAni();
    }

    void changeRoleShow(bool right)
    {
        // Locks input and saves before the coroutine starts, so a fast second tap cannot start an
        // overlapping slide.
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// Spotlight off, the old role slides out on the side opposite the move, then after 0.3 s the
    /// UI and model switch and the new role slides in, and after 0.8 s the spotlight and input come
    /// back, about 1.1 s locked in all.
    /// </summary>
    IEnumerator roleShowMoveAni(bool right)
    {
        PanelCarport.self.spotLightObj.gameObject.SetActive(false);
        if (right)
        {
            PanelCarport.self.tankCarport.moveLeftOutRoles();
        }
        else
        {
            PanelCarport.self.tankCarport.moveRightOutRoles();
        }
        yield return new WaitForSeconds(0.3f);
        showDetials(true);
        if (right)
        {
            PanelCarport.self.tankCarport.moveRightInRoles();
        }
        else
        {
            PanelCarport.self.tankCarport.moveLeftInRoles();
        }
        yield return new WaitForSeconds(0.8f);
        PanelCarport.self.spotLightObj.gameObject.SetActive(true);
        canClick = true;
    }

    /// <summary>
    /// Month-gift button and its textures, set near the end of openPanel.
    /// </summary>
    public RawImage monthBtn;
    public Texture monthSpriteForCM;
    public Texture[] monthSpritesForCU;
    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectTank);
    }
}
