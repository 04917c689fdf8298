/*
 * Popup offering a pack for pay item 45 that gives the player every T_Tank role slot. OpenPanel
 * with successpop pauses the game while the panel is up; closing it unpauses and opens
 * PanelGameSuccess. Opened with an Action<bool>, the buttons only report true for buy and false
 * for back to that callback. A successful charge runs BuyBack and sets Data.self.beChangeRole1.
 * The panel follows the same lifecycle as the other popups: it pushes and pops a close action on
 * UiMgr.self.PanelAction and a depth entry in UiDepth, and disabling destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zaldara;

public class PanelGiftRole1CJ : MonoBehaviour {
    public const string panelName = "PanelGiftRole1CJ_30";
    public static PanelGiftRole1CJ self;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public Button btnBuy_Month;

    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG;
    public Text uiPriceTX_KS;

    /// <summary>
    /// Remembers whether this opening paused the game, so exitPanel knows to unpause and show the
    /// success panel.
    /// </summary>
    bool beSuccessPop;
    System.Action successAction;
    LPayItem payItem;

    System.Action<bool> Callback;

    public static void OpenPanel(bool successpop, System.Action successAction = null) {
        if (self == null) {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp) {
                self = temp.GetComponent<PanelGiftRole1CJ>();
            }
        }
        self.openPanel(successpop, successAction);
    }

    public static void OpenPanel(System.Action<bool> callback)
    {
        if (self == null)
        {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp)
            {
                self = temp.GetComponent<PanelGiftRole1CJ>();
            }
        }
        self.openPanel(callback);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_Month.gameObject).onClick = OnButtonClick;

        payItem = PaymentConfig.GetPayConfigItem(45, 1, DealPayReason.GameMall, true);
    }

    /// <summary>
    /// Start runs after Awake has loaded payItem, so the price number and both price sentences use
    /// the configured priceInRMB; each new instance runs it again.
    /// </summary>
    void Start() {
        costNum_YG.setNumber(payItem.priceInRMB);
        uiPriceTX_YG.text = "超级熊大合体,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
        uiPriceTX_KS.text = "超级熊大合体,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
    }

    void OnEnable() {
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

        Callback = null;
        successAction = null;
    }

    public void openPanel(bool successpop, System.Action successAction = null) {
        // Pausing before activation means the game is already paused when the panel appears;
        // exitPanel undoes this.
        if (successpop) {
            TimeScale.SetPause(true);
        }
        gameObject.SetActive(true);
        beSuccessPop = successpop;
        this.successAction = successAction;
    }

    /// <summary>
    /// Only stores the callback; it neither activates the GameObject nor sets beSuccessPop, which
    /// keeps its default of false.
    /// </summary>
    public void openPanel(System.Action<bool> callback)
    {
        Callback = callback;
    }

    public void exitPanel() {
        gameObject.SetActive(false);
        // beSuccessPop is still readable after SetActive(false) because it is a field on this same
        // object.
        if (beSuccessPop) {
            TimeScale.SetPause(false);

            PanelGameSuccess.OpenPanel();
        }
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
        // With a callback, back reports false. Without one, item 45 is charged only when LPayment
        // wants the month-gift UI for this price, the user is not special and MonthGiftPriceUse is
        // 0. Success also sets beChangeRole1. The panel closes once the call returns, whatever the
        // result.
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
                    Payment.GetInstance.CallBuyItemCharge(45, (payResult, num, payType) => {
                        if (payResult.code == PayResultCode.Success)
                        {
                            PanelGiftRole1CJ.BuyBack(true);
                            Data.self.beChangeRole1 = true;
                        }
                    }, 45, 1, LPayReason.GameMall, true, false);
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
            // On PayResultCode.Success the roles are granted, beChangeRole1 is set, successAction
            // runs and the panel closes. Any other code leaves the panel open.
            Payment.GetInstance.CallBuyItemCharge(45, (payResult, num, payType) => {
                if (payResult.code == PayResultCode.Success) {
                    PanelGiftRole1CJ.BuyBack(true);
                    Data.self.beChangeRole1 = true;
                    if (successAction != null) {
                        successAction();
                    }
                    exitPanel();
                }
            }, 45, 1, LPayReason.GameMall, true, true);
        }
    }

    public static void BuyBack(bool buy) {
        // The once-only flag for this pack is Data.self.beBuyGiftCJ, saved through SetSaveData,
        // rather than a static field like the other packs.
        if (Data.self.beBuyGiftCJ) {
            return;
        }
        // Walks indices 0 to _savePlayers.Length - 1 and buys each T_Tank role not yet owned. For
        // example, with a length of 3 and index 1 already owned, only 0 and 2 are bought. The loop
        // then records purchase 45 and sets the flag before saving.
        for (int i = 0; i < Data.self._savePlayers.Length; i++) {
            if (!GameDataSave.BeHas(RoleType.T_Tank, i)) {
                GameDataSave.BuyRole(RoleType.T_Tank, i);
            }
        }
        GameDataSave.BuyItem(45);

        Data.self.beBuyGiftCJ = true;
        Data.self.SetSaveData();
    }
}
