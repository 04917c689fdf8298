/*
 * Confirms a paid repair of a damaged tank or plane outside a level. openPanel stores the role and
 * index before activating, because OnEnable calls showDetials, which reads them. Calling it while
 * the panel is already active fires no OnEnable, so the display is not refreshed. showDetials
 * draws the Hp bar and fetches a price keyed by the remaining Hp percentage. BtnRepair spends that
 * price and refreshes any open selection or upgrade panels.
 */
using UnityEngine;
using UnityEngine.UI;
using TankProperty;
using LSDK;

public class PanelRepairTips : MonoBehaviour {

	public const string panelName = "PanelrepairTips";

	public static PanelRepairTips self = null;

	public Image hpFillImg;

	public Text nowHpTX;

	public Text maxHpTX;

	public Text costword;

	public Button btnBack;

	public Button btnRepair;

    public Button bgBtn;

    RoleType roleType;

    int roleI;

    /// <summary>
    /// Set only by showDetials when Hp is below MaxHp; it keeps its previous value while the role
    /// is at full Hp.
    /// </summary>
    CostDatas costData;

	public static void OpenPanel(RoleType roleType,int roleI) {
		if (self == null) {
			Transform tran = UiMgr.self.GetPanel(panelName);
			if (tran) {
				self = tran.GetComponent<PanelRepairTips>();
			}
		} 
		self.openPanel(roleType,roleI);
	}

	void Awake() {
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(bgBtn.gameObject).onClick = OnButtonClick;
	}

	void OnEnable() {
		UiDepth.self.SetPanelDepthOrder(this.gameObject);
        UiMgr.self.PanelAction.Add(()=>{ BtnBack(); });
        showDetials();
	}

	void OnDisable() {
		UiDepth.self.RemovePanelDepthOrder();
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count-1);
		}
	}

	void showDetials() {
        // Tanks and planes share the Data.SavePlayer type, so one path serves both arrays.
        Data.SavePlayer save = (roleType == RoleType.T_Tank) ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];

        nowHpTX.text = save.Hp.ToString();
        maxHpTX.text = save.MaxHp.ToString();
        // 1f forces float division: Hp 30 and MaxHp 120 give 0.25, so the bar is a quarter full
        // and getRepairCost receives 25.
        float scale = 1f * save.Hp / save.MaxHp;
        hpFillImg.fillAmount = scale;

        if (save.Hp == save.MaxHp ) {
            costword.text = "当前耐久已满";
        } else {
            costData = RoleCostData.self.getRepairCost((int)(scale * 100));
            costword.text = "是否花费" + costData.costNum + Constant.self.getObjStr(costData.costType) + "修复？";
        }
	}

	public void openPanel(RoleType type,int roleI) {
        this.roleType = type;
        this.roleI = roleI;
        this.gameObject.SetActive(true);
	}

	public void exitPanel() {
        this.gameObject.SetActive(false);
	}

	void OnButtonClick(GameObject go) {
        // Tapping the background closes the panel only at full Hp; otherwise the tap is ignored,
        // and no sound plays.
        if (go == bgBtn.gameObject) {
            
            Data.SavePlayer s = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
            if (s.Hp == s.MaxHp) {
                BtnBack();
              
            }
            return;
        } else SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			BtnBack();
		}else if (go == btnRepair.gameObject) {
			BtnRepair();
		} 
	}

	public void BtnBack() {
        exitPanel();
	}

	public void BtnRepair() {
         AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
         Data.SavePlayer s = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
         // This check comes first, so costData is never read for an undamaged role.
         if (s.Hp == s.MaxHp) {
             UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
             return;
         }
         // The charge uses the price from the most recent showDetials.
         if (LItemManager.Instance.UseItem(LItemType.DIAMOND, costData.costNum, LogData.Get(LPayReason.DEAD_REPAIR, 41, BuyItemType.DIAMOND, -1))) {
            if (roleType == RoleType.T_Tank) {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            } else {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
			showDetials();
            // Each open tank or plane selection or upgrade panel is redrawn so it shows the
            // restored Hp.
            if (PanelSelectTank.bePanelActive()) {
                PanelSelectTank.self.showDetials(false);
            }if (PanelTankUpdate.bePanelActive()) {
                PanelTankUpdate.self.showDetials(false);
            }
            if (PanelSelectPlane.bePanelActive()) {
                PanelSelectPlane.self.showDetials(false);
            }
            if (PanelPlaneUpdate.bePanelActive()) {
                PanelPlaneUpdate.self.showDetials(false);
            }
			GameDataSave.SaveRoleProperty();
            exitPanel();
		}else{
            PanelRMBTips.OpenPanel(51, 41, null);
        }
	}

}
