/*
 * Offers the gold VIP purchase in two modes. In one, an Action<bool> receiver only hears the
 * player's choice. In the other, the panel runs the charge itself and grants the VIP through
 * PanelVip.BuyVip(0, true) on success. The game-success variant pauses the game while open and
 * reopens PanelGameSuccess on exit. Every close destroys the panel, clears self and its callbacks,
 * and sets Data.self.isHideMonth to false.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// V黄金礼包
/// </summary>
public class PanelVip_Gold : MonoBehaviour
{
    public const string panelName = "PanelVip_Gold";
    public static PanelVip_Gold self;
    public Button btnBack;
    public Button btnVIP_YG;
    public Button btnVIP_KS;
    public Button btnMonth;
    bool beGameSuccessPop;
    System.Action successAction;
    private System.Action<bool> Callback;
    LPayItem payItem;
    public static void OpenPanel(bool gamesuccesspop, System.Action successAction = null)
    {
        if (self == null)
        {
            var panelTf = UiMgr.self.GetPanel(panelName);
            if (panelTf)
                self = panelTf.GetComponent<PanelVip_Gold>();
        }

        self.openPanel(gamesuccesspop, successAction);
    }

    public static void OpenPanel(System.Action<bool> callback)
    {
        if (self == null)
        {
            var panelTf = UiMgr.self.GetPanel(panelName);
            if (panelTf)
                self = panelTf.GetComponent<PanelVip_Gold>();
        }

        self.openPanel(callback);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVIP_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVIP_KS.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnMonth.gameObject).onClick = OnButtonClick;
        // The gold item's price is used only by BtnBack's month-gift check.
        payItem = PaymentConfig.GetPayConfigItem((int)DealIAP_ID.Gold, 1, DealPayReason.GoldVip, true);
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        // The close handler is added here, and the last PanelAction entry is removed in OnDisable.
        UiMgr.self.PanelAction.Add(() => BtnBack());
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        Destroy(gameObject);
        self = null;

        Data.self.isHideMonth = false;
        successAction = null;
        Callback = null;
    }

    public void openPanel(bool gamesuccesspop, System.Action successAction = null)
    {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        this.successAction = successAction;
        ShowDetials();
        // Only exitPanel undoes this pause.
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }
    }

    public void openPanel(System.Action<bool> callback)
    {
        gameObject.SetActive(true);
        Callback = callback;
        ShowDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }
    }

    void ShowDetials()
    {
        // beBuyVip1 hides all three buy buttons once gold VIP is owned; after a successful buy,
        // ShowDetials applies this again.
        btnVIP_YG.gameObject.SetActive(!PanelVip.beBuyVip1);
        btnVIP_KS.gameObject.SetActive(!PanelVip.beBuyVip1);
        btnMonth.gameObject.SetActive(!PanelVip.beBuyVip1);
    }

    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else
            if (go == btnVIP_YG.gameObject ||
                go == btnVIP_KS.gameObject ||
                go == btnMonth.gameObject)
        {
            BtnVIP();
        }
    }

    public void BtnBack()
    {
        // With a receiver set, back only reports false and then closes.
        if (Callback != null)
        {
            Callback(false);
        }
        else
        {
            // Otherwise, backing out can still start the gold charge, with a final false argument.
            // This happens when the month-gift UI applies to the item price, the user is not
            // special, MonthGiftPriceUse is 0 and gold VIP is not owned. The panel closes without
            // waiting for the payment result.
            if (LPayment.Instance.IsNeedShowMonthGiftUI(payItem.priceInRMB) &&
!Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0 &&
!PanelVip.beBuyVip1)
            {
                Payment.GetInstance.CallBuyItemCharge((int)DealIAP_ID.Gold, (payResult, num, payType) =>
                {
                    if (payResult.code == PayResultCode.Success)
                    {
                        PanelVip.BuyVip(0, true);
                    }
                }, (int)DealIAP_ID.Gold, 1, LPayReason.GoldVip, true, false);
            }
        }
        exitPanel();
    }

    public void BtnVIP()
    {
        if (Callback != null)
        {
            Callback(true);
        }
        else
        {
            // Returning here keeps the panel open and starts no second charge when gold VIP is
            // already owned.
            if (PanelVip.beBuyVip1)
                return;
            Payment.GetInstance.CallBuyItemCharge((int)DealIAP_ID.Gold, (payResult, num, payType) =>
            {
                // Only a Success code grants the VIP; other results leave the panel open.
                if (payResult.code == PayResultCode.Success)
                {
                    PanelVip.BuyVip(0, true);
                    ShowDetials();

                    if (successAction != null)
                        successAction();

                    exitPanel();
                }
            }, (int)DealIAP_ID.Gold, 1, LPayReason.GoldVip, true, true);
        }
    }
}
