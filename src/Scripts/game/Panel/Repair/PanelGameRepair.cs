/*
 * Offers a paid repair when a chosen tank or plane is fully broken at the point of starting a
 * level. openPanel stores the role, activates, and calls showDetials directly, so the text
 * refreshes even if the panel was already open. Both repairing and backing out end in
 * CheckRepairOther, which calls BtnStart again on whichever level-goal panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
using TankProperty;
using LSDK;

public class PanelGameRepair : MonoBehaviour {

	public const string panelName = "PanelGameRepair";

	public static PanelGameRepair self = null;

	public Text repairWord;

	public Button btnBack;

	public Button btnRepair;

	/// <summary>
	/// Filled by showDetials; BtnRepair uses its costNum as the diamond price.
	/// </summary>
	CostDatas repairdata;

    RoleType roleType;
    int roleI;

	public static void OpenPanel(RoleType roleType,int roleI) {
		if (self == null) {
			Transform tran = UiMgr.self.GetPanel(panelName);
			if (tran) {
				self = tran.GetComponent<PanelGameRepair>();
			}
		} 
		self.openPanel(roleType,roleI);
	}



	void Awake() {
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
	}

	void OnEnable() {
		UiMgr.self.PanelAction.Add(()=>{ BtnBack(); });
		UiDepth.self.SetPanelDepthOrder(this.gameObject);
	}

	void OnDisable() {
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
		UiDepth.self.RemovePanelDepthOrder();
	}

	public void openPanel(RoleType roleType,int roleI) {
        this.roleType = roleType;
        this.roleI = roleI;
        this.gameObject.SetActive(true);
		showDetials ();
	}

	public void exitPanel() {
        this.gameObject.SetActive(false);
	}

	void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			BtnBack();
		}else if (go == btnRepair.gameObject) {
			BtnRepair();
		}
	}

	public void BtnRepair() {
        AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
        // At full Hp nothing is charged, and the panel stays open without calling
        // CheckRepairOther.
        Data.SavePlayer s = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        if (s.Hp == s.MaxHp) {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }
		if (LItemManager.Instance.UseItem(LItemType.DIAMOND, repairdata.costNum ,LogData.Get(LPayReason.DEAD_REPAIR,41,BuyItemType.DIAMOND,-1))) {
            if (roleType == RoleType.T_Tank) {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            } else {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
			// The order is save, close, then resume the level start. On a failed charge,
			// PanelRMBTips opens and this panel stays.
			GameDataSave.SaveRoleProperty();
            exitPanel();
			CheckRepairOther();
		}else{
            PanelRMBTips.OpenPanel(51, 41, null);
        }
	}

	public void BtnBack() {
        exitPanel();
		// Backing out also retries the start, passing whether the role is a tank.
		CheckRepairOther();
	}

	void CheckRepairOther() {
		// The endless goal panel is checked first, so at most one BtnStart call is made.
		if (PanelLevelGoalEndLess.bePanelActive()) {
			PanelLevelGoalEndLess.self.BtnStart(false,roleType == RoleType.T_Tank ? true : false);
        }else if (PanelLevelGoal.bePanelActive()) {
			PanelLevelGoal.self.BtnStart(false,roleType == RoleType.T_Tank ? true : false);
		}
	} 

	void showDetials() {

        // Percent 0 matches a fully broken role, in the same units PanelRepairTips passes.
        repairdata = RoleCostData.self.getRepairCost(0);

        // The display name comes from the item record for this role's item id.
        string name = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;

        repairWord.text = name + "已经完全破损，" + "\n" +	"是否花费" + repairdata.costNum + Constant.self.getObjStr(repairdata.costType) + "修复至满耐久？";
	}
}
