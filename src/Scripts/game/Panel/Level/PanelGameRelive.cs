/*
 * Runs the revive panel that pauses play when the tank (Player.self) or the plane (FollowC.self)
 * dies. openPanel records which roles are dead and, only on the first opening, which role the
 * panel is about. showDetials then fills the preview and the price. BtnRelive charges diamonds,
 * unless a tutorial step made the repair free. RoleRelive restores that role, saves, and either
 * moves on to the other dead role or closes the panel. While enabled, time is paused and a back
 * action is pushed onto UiMgr.PanelAction; OnDisable removes the last entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TankProperty;
using LSDK;

public class PanelGameRelive : MonoBehaviour {

	public const string panelName = "PanelGameRelive";

	public static PanelGameRelive self = null;

	public Text reliveWordTX;

    public ShowTanks showTanks;
    public ShowPlanes showPlanes;

	public Button btnBack;

	public Button btnRepair;

	public Button btnUpLv;


    public Transform RepairTF;

    public Transform freeRepairTF;

    RoleType roleType;
    PayTypeEnum payType;
    int roleI;

    int costNum;
    /// <summary>
    /// Both flags can be true at once when tank and plane are both dead; they are cleared by
    /// RoleRelive per role and by exitPanel together.
    /// </summary>
    bool beTankDead = false;
    bool bePlaneDead = false;

    /// <summary>
    /// Set only by the tutorial branch of openPanel; when true, BtnRelive skips the diamond charge
    /// entirely.
    /// </summary>
    bool beFreeRepair = false;


    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }

    /// <summary>
    /// The first call looks the panel up by panelName and caches its component in self; later calls
    /// reuse it.
    /// </summary>
    public static void OpenPanel() {
        if (self == null) {
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran) {
                self = tran.GetComponent<PanelGameRelive>();
            }
        } 
        self.openPanel();
    }


	void Awake() {
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
	}

	void OnEnable() {
		UiDepth.self.SetPanelDepthOrder(this.gameObject);
        TimeScale.SetPause(true);
		// Lets the shared back handling close this panel through BtnBack, which also opens the
		// fail or endless settle panel.
		UiMgr.self.PanelAction.Add(()=>{ BtnBack(); });
	}

	void OnDisable() {
        TimeScale.SetPause(false);
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
		UiDepth.self.RemovePanelDepthOrder();
	}

	public void openPanel() {
		// The shown role is chosen only while the panel is hidden, so a death while it is open
		// only raises a flag. If both are dead at first opening, the plane check runs second and
		// wins: roleType T_Tank is overwritten by T_Plane.
		if (Player.self && Player.self.isDead) {
            beTankDead = true;
            if (!bePanelActive()) {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
            }
        }
        if (FollowC.self && FollowC.self.isDead) {
            bePlaneDead = true;
            if (!bePanelActive()) {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
        }
        // Activation fires OnEnable, which pauses time and sets depth; it is skipped when already
        // open so the back action is not pushed twice.
        if (!bePanelActive()) {
            this.gameObject.SetActive(true);
            GamePanel.self.SetJoySticMove();
        }


        beFreeRepair = false;
        //新手引导
        if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Dead_UP) == false) {
            if (PanelTeach.OpenPanel(TeachEnum.Teach_Dead_UP, btnUpLv.transform, Data.self.selectChapterI)) {
                beFreeRepair = true;
                // When the role's saved level is already at MaxLevel, a second tutorial step
                // pointing at the repair button is opened as well.
                if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel) {
                    PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, btnRepair.transform, Data.self.selectChapterI);
                }
            }
        }
        
        showDetials();
	}

	public void exitPanel() {
        this.gameObject.SetActive(false);
        beTankDead = false;
        bePlaneDead = false;
	}

	void showDetials() {
        

        showSettlePushPay();


        // The price always comes from the last repairCost entry, whatever the role or its damage;
        // repairCost must not be empty.
        payType = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costType;
        costNum = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costNum;
       
        // Shows the amount directly followed by the currency label, e.g. 40 plus the diamond
        // label.
        reliveWordTX.text = costNum + Constant.self.getObjStr(payType);

        // A free repair hides the priced button and cost text and shows the free variant instead.
        if (beFreeRepair) {
            freeRepairTF.gameObject.SetActive(true);
            RepairTF.gameObject.SetActive(false);
            reliveWordTX.gameObject.SetActive(false);
        } else {
            freeRepairTF.gameObject.SetActive(false);
            RepairTF.gameObject.SetActive(true);
            reliveWordTX.gameObject.SetActive(true);
        }
	}

    void OnButtonClick(GameObject go) {
		if (go == btnBack.gameObject) {
			BtnBack();
		} else if (go == btnRepair.gameObject) {
			BtnRelive();
		} else if (go == btnUpLv.gameObject) {
			BtnUpdate();
		}
	}

	public void BtnBack() {
        exitPanel();
		// Giving up ends the run: normal levels go to the fail panel, endless mode to the endless
		// settle panel.
		if (!Data.self.endlessMode) {
			PanelGameFail.OpenPanel();
        } else {
            PanelEndLessSettle.OpenPanel();
        }
	}

	public void BtnRelive() {
        AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
		// The || short-circuits, so nothing is charged when beFreeRepair is set. A failed charge
		// opens PanelRMBTips instead of reviving.
		if (beFreeRepair || LItemManager.Instance.UseItem(LItemType.DIAMOND, costNum, LogData.Get(LPayReason.DEAD_REPAIR, 40, BuyItemType.DIAMOND, -1))) {
            //新手引导
            if(PanelTeach.bePanelActive() || PanelTeach.self.teachEnum == TeachEnum.Teach_Relive_Free) {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_Relive_Free);
            }
            RoleRelive();
        }else{
            PanelRMBTips.OpenPanel(51, 40, null);
        }        


	}

    /// <summary>
    /// Restores the saved Hp to MaxHp and then revives the live object. It refreshes skill
    /// cooldowns and saves. Example: both dead, panel on the plane; after reviving, bePlaneDead is
    /// false and beTankDead true, so the panel switches to the tank and redraws while staying open
    /// and paused.
    /// </summary>
    void RoleRelive() {
        if (roleType == RoleType.T_Tank) {
            Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            Player.self.SetRevive();
            beTankDead = false;
            
        } else if (roleType == RoleType.T_Plane) {
            Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            FollowC.self.Relife();
            bePlaneDead = false;
        }
        //ui 
        GamePanel.self.GetSkillCD();
        //data sava
        GameDataSave.SaveRoleProperty();
        if (beTankDead || bePlaneDead) {
            if (beTankDead) {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
            } else if(bePlaneDead) {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
            showDetials();
        } else {
            exitPanel();
        }
    }

	/// <summary>
	/// During the Teach_Dead_UP step it ends that step, opens PanelUpdate with true, and chains the
	/// Teach_FreeUp step onto that panel's upgrade button. Otherwise it opens PanelUpdate with
	/// false.
	/// </summary>
	public void BtnUpdate() {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        //新手引导
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Dead_UP) {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Dead_UP);
            PanelUpdate.OpenPanel(roleType, roleI,true);
            PanelTeach.OpenPanel(TeachEnum.Teach_FreeUp, PanelUpdate.self.btnUpLv.transform, Data.self.selectChapterI);
        } else {
            PanelUpdate.OpenPanel(roleType, roleI,false);
        }
	}

    /// <summary>
    /// Any roleType other than T_Tank shows the plane preview.
    /// </summary>
    void showSettlePushPay() {
        if (roleType == RoleType.T_Tank) {
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        } else {
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }

    }
}
