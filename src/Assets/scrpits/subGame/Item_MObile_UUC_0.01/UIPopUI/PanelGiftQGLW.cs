/*
 * Popup offering a one-time pack for pay item 48 that grants 10 T_COIN, 5000 T_CMM and 10 T_TITLE.
 * Opened with an Action, the buy buttons start a charge through Payment.GetInstance and apply the
 * reward via BuyBack on success. Opened with an Action<bool>, the buttons only report to that
 * callback: true for buy, false for back. The static flag beBuyGiftQGLW, saved through
 * LPlayerUtils, stops the reward from being granted twice. Enabling and disabling push and pop a
 * close action on UiMgr.self.PanelAction and a depth entry in UiDepth, and disabling destroys the
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zaldara;

public class PanelGiftQGLW : MonoBehaviour {
    public const string panelName = "PanelGiftQGLW_0.1";
    public static PanelGiftQGLW self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public Button btnBuy_Month;

    public Transform img01_YG;
    public SpriteNumber costnum_YG;
    public Image costImg_YG;
    public Image costImg_KS;
    public Sprite[] costImgItems;

    LPayItem payItem;

    System.Action successAction;
    System.Action<bool> Callback;

    public static bool beBuyGiftQGLW;

    public static void OpenPanel(System.Action successAction = null) {
        if (self == null) {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp) {
                self = temp.GetComponent<PanelGiftQGLW>();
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
                self = temp.GetComponent<PanelGiftQGLW>();
            }
        }
        self.openPanel(callback);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_Month.gameObject).onClick = OnButtonClick;

        // payItem is loaded before openPanel runs; openPanel shows its price and BtnBack checks
        // it.
        payItem = PaymentConfig.GetPayConfigItem(48, 1, DealPayReason.GameMall, true);
    }

    void OnEnable() {
        UiMgr.self.PanelAction.Add(() => { 
            // The system close action goes through BtnBack, so it follows the same callback or
            // conditional-charge path as the back button.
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

        // UUC builds hide img01_YG, show costnum_YG set to priceInRMB cast to int, and put
        // costImgItems[1] on both cost images. Other channels show img01_YG, hide the number and
        // use costImgItems[0]. costImgItems therefore needs at least two entries.
        if (InitSet.self.buildChannel == BuildChannnel.UUC) {
            img01_YG.gameObject.SetActive(false);
            costnum_YG.gameObject.SetActive(true);
            costnum_YG.setNumber((int)payItem.priceInRMB);
            costImg_YG.sprite = costImgItems[1];
            costImg_KS.sprite = costImgItems[1];
        } else {
            img01_YG.gameObject.SetActive(true);
            costnum_YG.gameObject.SetActive(false);
            costImg_YG.sprite = costImgItems[0];
            costImg_KS.sprite = costImgItems[0];
        }
    }

    /// <summary>
    /// Only stores the callback; unlike the other overload it does not activate the GameObject or
    /// set the cost display.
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
        // With a callback, back reports false and charges nothing. Without one, item 48 is charged
        // only when LPayment wants the month-gift UI for this price, the user is not special and
        // MonthGiftPriceUse is 0. exitPanel runs once the call returns, whatever the payment
        // result.
        if (Callback != null) {
            Callback(false);
        } else {
            if (LPayment.Instance.IsNeedShowMonthGiftUI(payItem.priceInRMB)) {
                if (!Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0) {
                    Payment.GetInstance.CallBuyItemCharge(48, (payResult, num, payType) => {
                        if (payResult.code == PayResultCode.Success)
                        {
                            PanelGiftQGLW.BuyBack(true);
                        }
                    }, 48, 1, LPayReason.GameMall, true, false);
                }
            }
        }
        exitPanel();
    }

    public void BtnBuy()
    {
        if (Callback != null) {
            Callback(true);
        } else {
            // Only a PayResultCode.Success result grants the reward, runs successAction and closes
            // the panel, in that order; any other code leaves the panel open.
            Payment.GetInstance.CallBuyItemCharge(48, (payResult, num, payType) => {
                if (payResult.code == PayResultCode.Success) {
                    PanelGiftQGLW.BuyBack(true);
                    if (successAction != null) {
                        successAction();
                    }
                    exitPanel();
                }
            }, 48, 1, LPayReason.GameMall, true, true);
        }
    }

    public static void BuyBack(bool buy) {
        // The first call records purchase 48, adds all three rewards, refreshes the UI and saves
        // the flag as 1; later calls stop here.
        if (beBuyGiftQGLW) {
            return;
        }
        GameDataSave.BuyItem(48);
        LItemManager.Instance.AddItem((int)ItemType.T_COIN, 10);
        LItemManager.Instance.AddItem((int)ItemType.T_CMM, 5000);
        LItemManager.Instance.AddItem((int)ItemType.T_TITLE, 10);

        Data.self.ShowUpdateUI();
        beBuyGiftQGLW = true;
        LPlayerUtils.Save("beBuyGiftQGLW", beBuyGiftQGLW ? 1 : 0);
    }
}
