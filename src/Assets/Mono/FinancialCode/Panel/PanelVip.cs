/*
 * A Unity panel that sells two VIP packs through the payment layer and records ownership in static
 * flags. OpenPanel fetches the panel from UiMgr when no instance is cached and then hands it one
 * of two things. One is a game-success flag, which pauses time and reopens the success panel on
 * exit. The other is a pair of callbacks, which take over the buy and back buttons. OnEnable
 * registers a back action and OnDisable removes one, destroys the object and clears the static
 * reference, so each opening uses a new instance. BuyVip grants each pack's rewards once and saves
 * the flag.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelVip : MonoBehaviour
{
    public const string panelName = "PanelVIP";
    /// <summary>
    /// Cached instance; set by OpenPanel and cleared in OnDisable when the panel is destroyed.
    /// </summary>
    public static PanelVip self;

    public SpriteNumber vip1AllCostNum, vip2AllCostNum;
    public Button btnBack;
    public Button btnHVip1;
    public Transform hVip1Already;
    public Button btnHVip2;
    public Transform hVip2Already;

    /// <summary>
    /// When true, time stays paused while the panel is open, and exitPanel opens PanelGameSuccess.
    /// </summary>
    bool beGameSuccessPop;
    LPayItem payItemVip1, payItemVip2;
    ShowBTUi[] showBTUis;
    MonthTextShow[] monthTextShows;
    BtnDsc[] btnDscs;
    /// <summary>
    /// When set, these replace the purchase flow: the VIP1 button calls CallbackGold(true), the
    /// VIP2 button calls CallbackDiamond(true), and back calls one of them with false.
    /// </summary>
    System.Action<bool> CallbackGold, CallbackDiamond;
    /// <summary>
    /// Static so they outlive the destroyed panel; BuyVip sets them and saves them under
    /// "beBuyVip1" and "beBuyVip2".
    /// </summary>
    public static bool beBuyVip1, beBuyVip2;

    public static bool bePanelActive()
    {
        // activeSelf checks only this object's own flag, not its parents'.
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }

        return true;
    }

    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            // GetPanel must yield an object carrying PanelVip, because self is dereferenced below
            // without a null check.
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelVip>();
            }
        }
        self.openPanel(gamesuccesspop);
    }
    public static void OpenPanel(System.Action<bool> callbackGold, System.Action<bool> callbackDiamond)
    {
        if (self == null)
        {
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelVip>();
            }
        }
        self.openPanel(callbackGold, callbackDiamond);
    }




    public void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnHVip1.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnHVip2.gameObject).onClick = OnButtonClick;
        // Pay ids 6 and 7 belong to VIP1 and VIP2; the same ids reach CallBuyItemCharge and
        // GameDataSave.BuyItem.
        this.payItemVip1 = PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.shopBuy, true);
        this.payItemVip2 = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.shopBuy, true);
        // Passing true also collects components on inactive children, so ShowDetials refreshes
        // hidden widgets too.
        this.showBTUis = base.GetComponentsInChildren<ShowBTUi>(true);
        this.monthTextShows = base.GetComponentsInChildren<MonthTextShow>(true);
        this.btnDscs = base.GetComponentsInChildren<BtnDsc>(true);
    }
    private void Start()
    {
        // Runs after Awake, so both pay items are already loaded before their prices are drawn.
        this.vip1AllCostNum.setNumber(this.payItemVip1.priceInRMB);
        this.vip2AllCostNum.setNumber(this.payItemVip2.priceInRMB);
    }

    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        // OnDisable pops the last entry of this list, which removes this action only if nothing
        // was pushed after it.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        // The panel is single use; the next OpenPanel goes through GetPanel again because self is
        // cleared.
        DestroyObject(this.gameObject);
        self = null;
        Data.self.isHideMonth = false;

        CallbackGold = null;
        CallbackDiamond = null;
    }

    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);
        this.beGameSuccessPop = gamesuccesspop;
        this.ShowDetials();

        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }

    }

    /// <summary>
    /// This overload only stores the callbacks; it neither activates the object nor calls
    /// ShowDetials.
    /// </summary>
    public void openPanel(Action<bool> callbackGold, Action<bool> callbackDiamond)
    {
        this.CallbackGold = callbackGold;
        this.CallbackDiamond = callbackDiamond;
    }

    public void exitPanel()
    {
        // Deactivating fires OnDisable, which schedules destruction and clears the callbacks; the
        // rest of this method still runs because Unity destroys the object after the current
        // frame.
        gameObject.SetActive(false);

        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);

            PanelGameSuccess.OpenPanel();
        }
        if (PanelSevenLogin.bePanelActive())
        {
            PanelSevenLogin.self.SetBtnGet();
        }
    }

    void ShowDetials()
    {
        // Each owned pack shows its "already" marker in place of its buy button.
        btnHVip1.gameObject.SetActive(!beBuyVip1);
        btnHVip2.gameObject.SetActive(!beBuyVip2);
        hVip1Already.gameObject.SetActive(beBuyVip1);
        hVip2Already.gameObject.SetActive(beBuyVip2);

        for (int i = 0; i < showBTUis.Length; i++)
        {
            showBTUis[i].Refresh();
        }
        for (int i = 0; i < monthTextShows.Length; i++)
        {
            monthTextShows[i].Refresh();
        }
        for (int i = 0; i < btnDscs.Length; i++)
        {
            btnDscs[i].Refresh();
        }
    }

    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnHVip1.gameObject)
        {
            BtnVIP1();
        }
        else if (go == btnHVip2.gameObject)
        {
            BtnVIP2();
        }
    }

    public void BtnBack()
    {
        // CallbackGold is checked first, so with both callbacks set only it is told false, and the
        // offer below is skipped.
        if (this.CallbackGold != null)
        {
            CallbackGold.Invoke(false);
        }
        else if (this.CallbackDiamond != null)
        {
            CallbackDiamond.Invoke(false);
        }
        else
        {
            // Without callbacks, closing may start one charge: pack 7 if VIP2 is not owned,
            // otherwise pack 6 if VIP1 is not owned. For example, with beBuyVip2 true and
            // beBuyVip1 false, id 6 is charged and success calls BuyVip(0). exitPanel runs at
            // once, so the result arrives after the panel is gone; the callback only calls the
            // static BuyVip.
            LPayItem tempPayItem = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.shopBuy, true);
            if (LPayment.Instance.IsNeedShowMonthGiftUI(tempPayItem.priceInRMB) && !Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0) //APPStore审核特殊版本不走此流程
            {
                if (!beBuyVip2)
                {
                    Payment.GetInstance.CallBuyItemCharge(7, (PayResult payResult, int num, int payType) =>
                    {
                        if (payResult.code == PayResultCode.succ)
                        {
                            BuyVip(1, false);
                        }
                    }, 7, 1, LPayReason.shopBuy, true, false);
                }
                else if (!beBuyVip1)
                {
                    Payment.GetInstance.CallBuyItemCharge(6, (PayResult payResult, int num, int payType) =>
                    {
                        if (payResult.code == PayResultCode.succ)
                        {
                            BuyVip(0, false);
                        }
                    }, 6, 1, LPayReason.shopBuy, true, false);
                }
            }
        }
        exitPanel();
    }

    public void BtnVIP1()
    {
        if (this.CallbackGold != null)
        {
            // Returns before the ownership check, so the callback fires even if VIP1 is owned.
            CallbackGold.Invoke(true);
            return;
        }

        if (beBuyVip1)
        {
            return;
        }
        Payment.GetInstance.CallBuyItemCharge(6, (PayResult payResult, int num, int payType) =>
        {
            if (payResult.code == PayResultCode.succ)
            {
                BuyVip(0, false);
                // Redraws the panel so the bought pack shows its marker; in the game-success flow
                // the panel then closes.
                ShowDetials();

                if (beGameSuccessPop)
                {
                    exitPanel();
                }
            }
        }, 6, 1, LPayReason.shopBuy, true, true);
    }
    public void BtnVIP2()
    {
        if (this.CallbackDiamond != null)
        {
            CallbackDiamond.Invoke(true);
            return;
        }

        if (beBuyVip2)
        {
            return;
        }
        Payment.GetInstance.CallBuyItemCharge(7, (PayResult payResult, int num, int payType) =>
        {
            if (payResult.code == PayResultCode.succ)
            {
                BuyVip(1, false);
                ShowDetials();

                if (beGameSuccessPop)
                {
                    exitPanel();
                }
            }
        }, 7, 1, LPayReason.shopBuy, true, true);
    }

    /// <summary>
    /// index 0 grants VIP1 and 1 grants VIP2; any other value, or an already owned pack, does
    /// nothing, so rewards are given once. VIP1 gives plane role 2 if missing, 20 of item 1, and
    /// records item 6. VIP2 gives tank role 5 if missing, 100 of item 1, records item 7 and sets
    /// beChangeRole1.
    /// </summary>
    public static void BuyVip(int index, bool buy)
    {
        if (index == 0 && !beBuyVip1)
        {
            beBuyVip1 = true;
            // The flag was just set, so this always saves 1.
            LPlayerUtils.Save("beBuyVip1", beBuyVip1 ? 1 : 0);

            if (!GameDataSave.BeHas(RoleType.T_Plane, 2))
            {
                GameDataSave.BuyRole(RoleType.T_Plane, 2);
            }

            LItemManager.Instance.AddItem(1, 20);


            GameDataSave.BuyItem(6);
        }
        else if (index == 1 && !beBuyVip2)
        {
            beBuyVip2 = true;
            LPlayerUtils.Save("beBuyVip2", beBuyVip2 ? 1 : 0);

            if (!GameDataSave.BeHas(RoleType.T_Tank, 5))
            {
                GameDataSave.BuyRole(RoleType.T_Tank, 5);
            }

            LItemManager.Instance.AddItem(1, 100);


            GameDataSave.BuyItem(7);

            Data.self.beChangeRole1 = true;
        }

    }

}
