/*
 * Gift pack popup selling item_tiyan_xionger, built like the role 1 panel. OpenPanel looks the
 * panel up through UiMgr.self.GetPanel and opens it, pausing time when successpop is true. On
 * enable it pushes a back action and a depth entry, and scales the show root to 1 over 0.4 s
 * before revealing the controls. Closing deactivates, which pops those entries and destroys the
 * object, then unpauses and opens PanelGameSuccess for a success popup. All three buy buttons
 * start the same purchase; on success it sets Data.self.beChangeRole2 and runs the stored
 * callback.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class PanelGiftRole2WD_new : MonoBehaviour
{
    public const string panelName = "PanelGiftRole2WD_new";
    public static PanelGiftRole2WD_new self;

    public GameObject btnBack;
    public GameObject btnBuy_YG;
    public GameObject btnBuy_KS;
    public GameObject btnBuy_Month;

    public Text price;
    public Text uiPriceTX_YG;
    public Text uiPriceTX_KS;
    private bool beSuccessPop;
    private LPayItem payItem;
    private System.Action successAction;
    public GameObject effect;
    public GameObject btnObj;

    public GameObject nameObj;
    public Transform show;
    public GameObject textObj;

    public GameObject btnDscObj;

    public static void OpenPanel(bool successpop, System.Action successAction = null)
    {
        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            if (tf)
            {
                self = tf.GetComponent<PanelGiftRole2WD_new>();
            }
        }
        // self is looked up only when null. OnDisable clears it, so each opening after a close
        // looks the panel up again.
        self.openPanel(successpop, successAction);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_YG).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_KS).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy_Month).onClick = OnButtonClick;
        // payItem is fetched in Awake so that Start can fill the three price texts, shown with the
        // 元 suffix.
        payItem = PaymentConfig.GetPayConfigItem((int)LItemType.item_tiyan_xionger, 1, DealPayReason.Pay_buyItem, true);
    }

    void Start()
    {
        price.text = payItem.priceInRMB.ToString() + "元";
        uiPriceTX_YG.text = "无敌熊二变身,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
        uiPriceTX_KS.text = "无敌熊二变身,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
    }

    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate ()
        {
            BtnBack();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // The controls are switched on only when the 0.4 s scale tween completes, so they appear
        // after the pop-in.
        show.DOScale(1, 0.4f).OnComplete(() =>
        {
            effect.SetActive(true);
            btnBack.SetActive(true);
            btnObj.SetActive(true);
            nameObj.SetActive(true);
            textObj.SetActive(true);
            btnDscObj.SetActive(true);
        });
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        // Deactivating destroys this instance and clears self, so each close ends the panel.
        DestroyObject(gameObject);
        self = null;
    }

    public void openPanel(bool successpop, System.Action successAction = null)
    {
        if (successpop)
        {
            TimeScale.SetPause(true);
        }
        gameObject.SetActive(true);
        this.beSuccessPop = successpop;
        this.successAction = successAction;
    }

    public void exitPanel()
    {
        // Deactivation runs first, so OnDisable's cleanup is done before the game unpauses and the
        // success panel opens.
        gameObject.SetActive(false);
        if (beSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject || go == btnBuy_Month.gameObject)
        {
            BtnBuy();
        }
    }

    public void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        // The callback acts only on PayResultCode.Success. Any other result leaves the panel open
        // and nothing changes.
        Payment.GetInstance.CallBuyItemCharge((int)LItemType.item_tiyan_xionger, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.Success)
            {
                PanelGiftRole2WD.BuyBack(true);
                Data.self.beChangeRole2 = true;
                // exitPanel runs before successAction, so the callback sees the panel closed and,
                // for a success popup, PanelGameSuccess already opened.
                exitPanel();
                if (successAction != null)
                    successAction();
            }
        }, (int)LItemType.item_tiyan_xionger, 1, LPayReason.Pay_buyItem, true, true);
    }

}
