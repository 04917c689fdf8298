/*
 * Role upgrade panel. showDetials fills the stat view and the one-level and max-level cost
 * buttons, and the buttons go through Data.self purchase calls whose success callbacks refresh
 * this panel and any open goal, success or fail panel. A free mode set on open marks the next
 * upgrade as free and, on closing, starts the free-relive tutorial step. The panel does not derive
 * from FormBase but repeats its PanelAction and depth bookkeeping.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUpdate : MonoBehaviour
{
    public const string panelName = "PanelUpdate";
    public static PanelUpdate self;

    public PropertyDetials propertyDetials;
    public SortCompent sortTF;

    public ShowCostBtn btnMaxLv;
    public ShowCostBtn btnUpLv;

    public Button btnBack;

    public Button btnMAXLV;
    public Button btnUPLV;

    public Transform uplvTF;
    public Transform freeuplvTF;

    bool beFreeUpLv = false;
    bool beFreeRelive = false;

    RoleType roleType;
    int roleI;

    int curRoleLv;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }

        return true;
    }

    public static void OpenPanel(RoleType index, int roleI, bool befree)
    {
        if (self == null)
        {
            Transform _pf = UiMgr.self.GetPanel(panelName);
            if (_pf)
            {
                self = _pf.GetComponent<PanelUpdate>();
            }
        }
        self.openPanel(index, roleI, befree);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnMAXLV.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnUPLV.gameObject).onClick = this.OnButtonClick;
    }

    void OnEnable()
    {
        // Pushes exitPanel as the back action; OnDisable pops the last entry, so the stack has to
        // stay in opening order.
        UiMgr.self.PanelAction.Add(()=>{
           exitPanel();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);

        
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiMgr.self.panelShowTips.HideAll();
        UiDepth.self.RemovePanelDepthOrder();
    }

    public void openPanel(RoleType index, int roleI, bool befree)
    {
        roleType = index;
        this.roleI = roleI;
        gameObject.SetActive(true);
        beFreeUpLv = befree;
        // Both flags start from befree, but only beFreeUpLv is cleared after an upgrade, so
        // closing still opens the relive tutorial.
        beFreeRelive = befree;
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnMAXLV.gameObject)
        {
            BtnMaxLv();
        }
        else if (go == btnUPLV.gameObject)
        {
            BtnUpLv();
        }
    }

    public void BtnBack()
    {
        if (PanelTeach.bePanelActive())
        {
            if (PanelTeach.self.teachEnum == TeachEnum.Teach_UpLV_Back)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_UpLV_Back);
            }
        }

        exitPanel();

        if (beFreeRelive)
        {
            // Points the relive tutorial at PanelGameRelive's repair button, so this path expects
            // that panel to exist.
            PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, PanelGameRelive.self.btnRepair.transform, Data.self.selectChapterI);
        }
    }

    public void BtnUpLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false,"升级按钮","升级");
        // During the Teach_FreeUp tutorial the upgrade is applied directly, with no purchase, and
        // the tutorial then moves on to the back button.
        if (PanelTeach.bePanelActive())
        {
            if (PanelTeach.self.teachEnum == TeachEnum.Teach_FreeUp)
            {
                Data.self.UPRoleLv(roleType, roleI, false);
                beFreeUpLv = false;
                showDetials();
                if (PanelGameRelive.bePanelActive())
                {
                    if (roleType == RoleType.PLAYER)
                    {
                        // While the relive panel is open, the upgraded role's saved Hp is set to 0
                        // and the change is saved.
                        Data.self._savePlayers[roleI].Hp = 0;
                    }
                    else
                    {
                        Data.self._saveFollowC[roleI].Hp = 0;
                    }

                    GameDataSave.SaveRoleProperty();
                }
                showPanel();

                PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btnBack.transform, Data.self.selectChapterI);
                return;
            }
        }

        Data.self.upLVGameRoleBuy(roleType, roleI, beFreeUpLv, () =>
        {
            if (PanelGameRelive.bePanelActive())
            {
                if (roleType == RoleType.PLAYER)
                {
                    Data.self._savePlayers[roleI].Hp = 0;
                }
                else
                {
                    Data.self._saveFollowC[roleI].Hp = 0;
                }

                GameDataSave.SaveRoleProperty();
            }
            showDetials();
            showPanel();
        }, () => { BtnBack(); });
    }

    public void BtnMaxLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false,"一键满级按钮", "一键满级");
        // A failed max-level purchase does nothing and leaves the panel open.
        Data.self.maxLVGameRoleBuy(roleType, roleI, () =>
        {
            showDetials();
            showPanel();
        }, () => { });
    }

    /// <summary>
    /// Refreshes the push or settlement views of other panels, each only when that panel is active.
    /// </summary>
    void showPanel()
    {
        if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.goalPush.showPushDetails();
        }
        if (PanelGameSuccess.bePanelActive())
        {
            PanelGameSuccess.self.showSettlePushPay();
        }
        if (PanelGameFail.bePanelActive())
        {
            PanelGameFail.self.showSettlePushPay();
        }
    }

    public void showDetials()
    {
        sortTF.showSort(roleType, roleI);

        // Read fresh on every refresh, so the buttons reflect an upgrade that just succeeded.
        curRoleLv = GameDataSave.GetLevel(roleType, roleI);

        // Cost buttons show only below MaxLevel.
        if (curRoleLv < RoleCostData.self.MaxLevel)
        {
            btnUpLv.gameObject.SetActive(true);
            btnMaxLv.gameObject.SetActive(true);
            int cost = RoleCostData.self.maxLevelCost.costNum;
            if (RoleCostData.self.maxLevelCost.costType == PayTypeEnum.RMB)
            {
                var payItemConfig = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.maxLevelCost.buyItemId, 1, DealPayReason.ROLE, true);
                // The RMB max-level price is read from the payment config instead of costNum.
                cost = (int)payItemConfig.priceInRMB;
            }

            btnMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, cost);
            // Indexed by current level: at level 3 the next upgrade costs upLVCost[3], so the
            // table needs MaxLevel entries.
            btnUpLv.setShowBtn(RoleCostData.self.upLVCost[curRoleLv].costType, RoleCostData.self.upLVCost[curRoleLv].costNum);
        }
        else
        {
            btnUpLv.gameObject.SetActive(false);
            btnMaxLv.gameObject.SetActive(false);
        }

        propertyDetials.showDetials(roleType, roleI);

        // Free mode swaps the normal upgrade visuals for the free ones.
        if (beFreeUpLv)
        {
            uplvTF.gameObject.SetActive(false);
            freeuplvTF.gameObject.SetActive(true);

        }
        else
        {
            uplvTF.gameObject.SetActive(true);
            freeuplvTF.gameObject.SetActive(false);
        }
    }
}
