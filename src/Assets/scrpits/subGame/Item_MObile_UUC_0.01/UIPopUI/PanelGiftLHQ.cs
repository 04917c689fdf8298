/*
 * Popup offering a one-time pack for pay item 56 that grants 1000 of ItemType.T_CMM. Opened with
 * an Action, the buy buttons start a charge through Payment.GetInstance and apply the reward via
 * BuyBack on success. Opened with an Action<bool>, the buttons only report to that callback: true
 * for buy, false for back. The static flag beBuyGiftLHQ, saved through LPlayerUtils, stops BuyBack
 * from granting twice. Enabling and disabling push and pop a close action on
 * UiMgr.self.PanelAction and a depth entry in UiDepth, and disabling destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zaldara;

public class PanelGiftLHQ : MonoBehaviour {
    public const string panelName = "PanelGiftLHQ_0.01";
    public static PanelGiftLHQ self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public Button btnBuy_Month;

    public Transform img01_YG;

    System.Action successAction;
    System.Action<bool> Callback;

    LPayItem payItem;
    public static bool beBuyGiftLHQ;

    public static void OpenPanel(System.Action successAction = null) {
        if (self == null) {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp) {
                self = temp.GetComponent<PanelGiftLHQ>();
            }
        }
        self.openPanel(successAction);
    }

    public static void OpenPanel(System.Action<bool> callback)
    {
        if (self == null)
        {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp)
            {
                self = temp.GetComponent<PanelGiftLHQ>();
            }
        }
        self.openPanel(callback);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_Month.gameObject).onClick = OnButtonClick;

        // payItem is read once per instance; its priceInRMB is what BtnBack passes to
        // IsNeedShowMonthGiftUI.
        payItem = PaymentConfig.GetPayConfigItem(56, 1, DealPayReason.GameMall, true);
    }

    void OnEnable() {
        // The system close action runs BtnBack rather than exitPanel, so it goes through the same
        // callback or charge logic as the back button.
        UiMgr.self.PanelAction.Add(() => { 
            BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    void OnDisable() {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        DestroyObject(gameObject);
        self = null;

        // Data.self.isHideMonth is reset to false whenever the panel closes.
        Data.self.isHideMonth = false;

        successAction = null;
        Callback = null;
    }

    public void openPanel(System.Action successAction = null) {
        gameObject.SetActive(true);
        this.successAction = successAction;

        // UUC builds hide img01_YG; every other channel shows it.
        if (InitSet.self.buildChannel == BuildChannnel.UUC) {
            img01_YG.gameObject.SetActive(false);
        } else {
            img01_YG.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only stores the callback; unlike the other overload it does not activate the GameObject or
    /// set img01_YG.
    /// </summary>
    public void openPanel(System.Action<bool> callback)
    {
        Callback = callback;
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject || go == btnBuy_Month.gameObject) {
            BtnBuy();
        }
    }

    public void BtnBack()
    {
        // With a callback, back reports false and no charge is made. Without one, a charge for
        // item 56 starts only when three conditions hold: LPayment says the month-gift UI is
        // needed for this price, the user is not special, and MonthGiftPriceUse is 0. A successful
        // charge grants the reward via BuyBack. exitPanel runs once the call returns, whatever the
        // payment result.
        if (Callback != null)
        {
            Callback(false);
        }
        else
        {
            if (LPayment.Instance.IsNeedShowMonthGiftUI(payItem.priceInRMB))
            {
                if (!Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0)
                {
                    Payment.GetInstance.CallBuyItemCharge(56, (payResult, num, payType) => {
                        if (payResult.code == PayResultCode.Success)
                        {
                            PanelGiftLHQ.BuyBack(true);
                        }
                    }, 56, 1, LPayReason.GameMall, true, false);
                }
            }
        }
        exitPanel();
    }

    public void BtnBuy()
    {
        if (Callback != null)
        {
            Callback(true);
        }
        else
        {
            // On success the reward is granted, then successAction runs, then the panel closes;
            // any other result code leaves the panel open.
            Payment.GetInstance.CallBuyItemCharge(56, (payResult, num, payType) => {
                if (payResult.code == PayResultCode.Success) {
                    PanelGiftLHQ.BuyBack(true);
                    if (successAction != null) {
                        successAction();
                    }
                    exitPanel();
                }
            }, 56, 1, LPayReason.GameMall, true, true);
        }
    }

    public static void BuyBack(bool buy) {
        // The first call records purchase 56, adds 1000 T_CMM, refreshes the UI and saves the flag
        // as 1; later calls return here without granting again.
        if (beBuyGiftLHQ) {
            return;
        }
        GameDataSave.BuyItem(56);
        LItemManager.Instance.AddItem((int)ItemType.T_CMM, 1000);

        Data.self.ShowUpdateUI();
        beBuyGiftLHQ = true;
        LPlayerUtils.Save("beBuyGiftLHQ", beBuyGiftLHQ ? 1 : 0);
    }
}
