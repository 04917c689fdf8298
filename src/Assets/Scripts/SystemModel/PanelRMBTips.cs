/*
 * Offers a real-money top-up when the player lacks gold or diamonds. Callers use OpenPanel, which
 * fetches the panel from UiMgr on first use and passes the item ids and result callback to
 * showBuyPromptRMB. That method either charges at once or shows this confirmation with the
 * configured price and amount. Buy either redirects to the in-game shop or starts the charge,
 * while Back and failed charges report a cancel to the callback. OnEnable and OnDisable push and
 * pop a back action on UiMgr.PanelAction along with the depth order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using static LPayment;
using ASL;

public class PanelRMBTips : MonoBehaviour {
    public const string panelName = "PanelRMBTips";
    public static PanelRMBTips self;

    public Text promptText;//提示文本

    private float costNums;//花费元数
    private int buyNums;//购买属性数量
    private int buyItemId;//与物理按键绑定物品Id
    private int forItemId;//购买理由Id
    private Action<PayResultCode> buyBackResult;//购买回调

    public Button btnBack;
    public Button btnBuy;

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel(int itemId, int forItemId, Action<PayResultCode> buyBackResult = null) {
        if (self == null) {
            Transform tran = UiMgr.self.GetPanel(panelName);
            self = tran.GetComponent<PanelRMBTips>();
        }
        self.showBuyPromptRMB(itemId, forItemId, buyBackResult);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
        self = this;
    }

    void OnEnable() {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // The pushed action lets a global back input close this panel. OnDisable removes the last
        // entry, so panels must close in the reverse of the order they opened.
        UiMgr.self.PanelAction.Add (() => {
            BtnBack ();
        });
    }

    void OnDisable() {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel() {
        UiMgr.self.panelShowTips.HideAll ();
        gameObject.SetActive(true);

        showWord();
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    private void showWord() {
        // Ids 2, 50 and 51 get the gold wording, and 1, 52 and 53 get the diamond wording. Any
        // other id leaves the previous text in place.
        switch (buyItemId) {
            case 2:
            case 50:
            case 51:
                promptText.text = "您的金币不足，\n是否花费<size=40>" + costNums + "</size>元购买<size=40>" +
                    buyNums + "</size>金币";
                break;
            case 1:
            case 52:
            case 53:
                promptText.text = "您的钻石不足，\n是否花费<size=40>" + costNums + "</size>元购买<size=40>" +
                    buyNums + "</size>钻石";
                break;
        }
    }

    private void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnBuy.gameObject) {
            BtnBuy();
        }
    }

    public void BtnBuy() {
        // When the shop redirect is on and no game is running, the panel closes and the shop opens
        // instead, and the callback is not invoked on this path. Only id 53 selects shop view 1;
        // every other id selects view 0.
        if (AldeniaManager.GetInstance.GetIsGoShop() && !Data.self.beGameRunning) {
            exitPanel ();

            if (buyItemId == 53) {
                AldeniaManager.GetInstance.SendPageLog (false, "钻石不足", "商店");
                PanelGameShop.OpenPanel ();
                PanelGameShop.self.ShowViewIndex (1);
            } else {
                AldeniaManager.GetInstance.SendPageLog (false, "金币不足", "商店");
                PanelGameShop.OpenPanel ();
                PanelGameShop.self.ShowViewIndex (0);
            }
            

        } else {
            // On success the callback receives the success code before the panel closes. Any other
            // result goes through BtnBack and is reported as OperCancel.
            Payment.GetInstance.CallBuyItemCharge (buyItemId, (result, num, buytype) => {
                if (result.code == PayResultCode.PayResult_Success) {
                    if (buyBackResult != null) {
                        buyBackResult (result.code);
                    }
                    exitPanel ();
                } else {
                    BtnBack ();
                }
            }, forItemId, 1, LPayReason.Reason_3, true, true);
        }
    }

    public void BtnBack() {
        exitPanel();
        if (buyBackResult != null) {
            buyBackResult (PayResultCode.PayResult_OperCancel);
        }
    }

    public void showBuyPromptRMB(int itemId, int forItemId, Action<PayResultCode> buyBack) {
        // With big gold enabled, id 50 is swapped for 51 first, so the price, the rewards and the
        // charge all use 51.
        if (AldeniaManager.GetInstance.ShowBigGold && itemId == 50) {
            itemId = 51;
        }

        buyItemId = itemId;
        this.forItemId = forItemId;
        buyBackResult = buyBack;

        LPayItem itemTem = PaymentConfig.GetPayConfigItem(itemId, 1, DealPayReason.Reason_3, true);
        costNums = itemTem.priceInRMB;
        // The amount shown is the first reward's count from the pay config.
        buyNums = itemTem.GetRewards()[0].count;

        // Without the confirmation step the charge starts at once and the panel never opens. Only
        // a successful charge reaches the callback.
        if (!AldeniaManager.GetInstance.isShowCostConfirm) {//如果没有二次确认
            Payment.GetInstance.CallBuyItemCharge (itemId, (result, num, buytype) => {
                if (result.code == PayResultCode.PayResult_Success) {
                    if (buyBackResult != null) {
                        buyBackResult (result.code);
                    }
                    exitPanel ();
                }
            }, forItemId, 1, LPayReason.Reason_3, true, true);
        } else {
            openPanel();
        }
    }


}
