/*
 * Confirmation dialog for buying a tank or plane role. OpenPanel fetches and caches the panel, and
 * openPanel stores the role and calls showDetials, which picks the cost row and chooses between
 * paying with debris and paying in the row's currency. BtnBuy then either spends the debris
 * directly or goes through Data.self.unLockGameRoleBuy, closing the panel on success.
 */
using UnityEngine.UI;
using UnityEngine;

public class PanelBuyRoleTips : FormBase
{
    public const string panelName = "PanelBuyRoleTips";
    public static PanelBuyRoleTips self;

    public Sprite[] headimg;
    public Image roleHeadImg;
    public Text roleName;
    public Text buyWord;
    public ShowCostBtn btnBuy;
    public Button btnBack;
    public Button btnBuyTF;
    public Transform buyNum, buyTX;
    RoleCost roleCost;
    RoleType roleType;
    int roleI;
    bool beBuyUseDebris = false;

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            Transform _pf = UiMgr.self.GetPanel(panelName);
            if (_pf)
            {
                self = _pf.GetComponent<PanelBuyRoleTips>();
            }
        }
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuyTF.gameObject).onClick = OnButtonClick;
    }

    public void openPanel(RoleType type, int roleI)
    {
        // Reset on each open so a previous role's debris choice never carries over.
        beBuyUseDebris = false;
        roleType = type;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();
    }

    void exitPanel()
    {
        gameObject.SetActive(false);
        // Only panels flagged BeDestroyClose clear self, so the next OpenPanel fetches a fresh
        // instance.
        if (DestroyClose())
        {
            self = null;
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuyTF.gameObject)
        {
            BtnBuy();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        if (beBuyUseDebris)
        {
            // Debris path: consumes costDedirsNum of the debris item with a log entry, then
            // records the role as bought, with no payment call.
            LItemManager.Instance.UseItem((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get(LPayReason.DEBIRS, ItemID.GetRoleItemID(roleType, roleI), 1, -1));
            GameDataSave.BuyRole(roleType, roleI);
            consumeUnLockBack();
            return;
        }

        // The empty failure callback leaves the panel open.
        Data.self.unLockGameRoleBuy(roleType, roleI, () =>
        {
            consumeUnLockBack();
        }, () =>
        {

        });
    }

    public void consumeUnLockBack()
    {
        exitPanel();
    }

    void showDetials()
    {
        PayTypeEnum payType = PayTypeEnum.RMB;
        int buynum = 0;

        // PLAYER roles use headimg[1] and buyTankCost; other types use headimg[0] and
        // buyPlaneCost, both indexed by roleI.
        roleHeadImg.sprite = roleType == RoleType.PLAYER ? headimg[1] : headimg[0];
        string roleName = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;
        roleCost = roleType == RoleType.PLAYER ? RoleCostData.self.buyTankCost[roleI] : RoleCostData.self.buyPlaneCost[roleI];
        payType = roleCost.buyRoleCost.costType;
        buynum = roleCost.buyRoleCost.costNum;

        this.roleName.text = roleName;

        // Debris is chosen only when the cost row allows it and the held count reaches the cost;
        // for example, 30 needed and 30 held qualifies.
        if (roleCost.beUseDebris && LItemManager.Instance.GetItem((int)roleCost.debrisType).Count >= roleCost.costDedirsNum)
        {
            beBuyUseDebris = true;
        }

        if (beBuyUseDebris)
        {
            buyWord.text = "是否花费" + LItemManager.Instance.GetItem((int)roleCost.debrisType).name;
            buyNum.gameObject.SetActive(false);
            buyTX.gameObject.SetActive(true);
        }
        else
        {
            buyNum.gameObject.SetActive(true);
            buyTX.gameObject.SetActive(false);
            if (payType == PayTypeEnum.RMB)
            {
                // For RMB, the shown price comes from the payment config of buyItemId, not from
                // costNum.
                var payItemConfig = PaymentConfig.GetPayConfigItem((int)roleCost.buyRoleCost.buyItemId, 1, DealPayReason.ROLE, true);
                btnBuy.setShowBtn(payType, (int)payItemConfig.priceInRMB);
                buyWord.text = "是否花费" + (payItemConfig.priceInRMB).ToString() + Constant.self.getObjStr(payType);
            }
            else
            {
                btnBuy.setShowBtn(payType, buynum);
                buyWord.text = "是否花费" + (buynum).ToString() + Constant.self.getObjStr(payType);
            }
        }

        // The prompt reads: prefix, then the amount or debris name, then the unit label, then this
        // suffix.
        buyWord.text += "购买？";
    }
}
