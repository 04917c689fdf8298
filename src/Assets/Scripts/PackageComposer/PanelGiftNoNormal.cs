/*
 * Shows a purchase prompt in one of two modes and reports the player's choice back: a charge-id
 * mode fed with an Action<bool>, and a month-gift mode fed with a MonthGiftCallbackParam. The
 * static OpenPanel methods fetch the panel through UiMgr on first use and keep it in self. Opening
 * pushes Back onto UiMgr.PanelAction. Closing pops it, destroys the panel and clears self, so
 * every open after a close builds a new instance. Buy reports true and Back reports false to
 * whichever receiver the current mode set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特价礼包面板
/// </summary>
public class PanelGiftNoNormal : MonoBehaviour
{
    public const string panelName = "PanelGiftNoNormal";
    public static PanelGiftNoNormal self;

    public GameObject btnBuyObj;
    public GameObject btnBackObj;
    public GameObject btnDsc;
    public Text buyText;
    public Text monthText;
    public GameObject[] giftShows;

    MonthGiftCallbackParam giftParam;
    int itemId;
    int chargeId;

    RoleType roleType;
    int roleI;
    System.Action successAction;
    private System.Action<bool> Callback;

    /// <summary>
    /// 是否面板活跃状态 
    /// </summary>
    /// <returns></returns>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;

        return true;
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="ChargeId">计费点ID</param>
    /// <param name="callback">回调</param>
    public static void OpenPanel(int ChargeId, System.Action<bool> callback)
    {
        if (self == null)
        {
            Transform panelTf = UiMgr.self.GetPanel(panelName);

            if (panelTf)
                self = panelTf.GetComponent<PanelGiftNoNormal>();
        }
        self.openPanel(ChargeId, callback);
    }

    public static void OpenPanel(MonthGiftCallbackParam param)
    {
        // Page 4 is answered with false and an already charged gift with true, both without
        // showing the panel.
        if (param.pageId == 4)
        {
            param.OnPlayerCallback(false);
            return;
        }

        if (param.isGiftCharge)
        {
            param.OnPlayerCallback(true);
            return;
        }
        if (self == null)
        {
            Transform panelTf = UiMgr.self.GetPanel(panelName);

            if (panelTf)
                self = panelTf.GetComponent<PanelGiftNoNormal>();
        }
        self.openPanel(param);
    }

    private void openPanel(MonthGiftCallbackParam param)
    {
        // Each mode clears the other mode's receiver, so Back and BtnBuy report only to the caller
        // of the current mode.
        Callback = null;
        giftParam = param;
        for (int i = 0; i < giftShows.Length; i++)
        {
            giftShows[i].SetActive(false);
        }
        // Month mode needs at least six entries in giftShows; entry 5 is its picture.
        giftShows[5].SetActive(true);
        buyText.gameObject.SetActive(false);
        monthText.gameObject.SetActive(true);
        // The description button is shown only in this mode because its click reads
        // giftParam.title, and giftParam is null in charge-id mode.
        btnDsc.gameObject.SetActive(true);
        // Fills the three placeholders with InitSet's title, the gift's title and InitSet's money.
        monthText.text = string.Format("购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买",InitSet.self.title,param.title, InitSet.self.money);
        gameObject.SetActive(true);
    }

    void Awake()
    {
        if (btnBuyObj)
            EventTriggerListener.Get(btnBuyObj.gameObject).onClick = OnButtonClick;

        if (btnBackObj)
            EventTriggerListener.Get(btnBackObj.gameObject).onClick = OnButtonClick;

        if (btnDsc)
            EventTriggerListener.Get(btnDsc.gameObject).onClick = OnButtonClick;
    }
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // Back is pushed on open and the last entry is popped on close, so the list works as a
        // stack of close handlers.
        UiMgr.self.PanelAction.Add(()=>Back());
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        // Closing destroys the panel, so later opens start again from the prefab's state.
        Destroy(gameObject);
        self = null;
    }

    private void openPanel(int ChargeId, System.Action<bool> callback)
    {
        chargeId = ChargeId;
        Callback = callback;
        giftParam = null;
        gameObject.SetActive(true);
        ShowDetials();
    }

    void ShowDetials()
    {
        for (int i = 0; i < giftShows.Length; i++)
        {
            giftShows[i].SetActive(false);
        }
        buyText.gameObject.SetActive(true);
        monthText.gameObject.SetActive(false);
        btnDsc.gameObject.SetActive(false);
        // Ids 10 to 14 map to giftShows 0 to 4. Any other id leaves every entry hidden and buyText
        // as it was.
        switch (chargeId)
        {
            case 10:
                buyText.text = "花费十元购买当前角色一键满级";
                giftShows[0].SetActive(true);
                break;
            case 11:
                buyText.text = "花费六元购买金币30000";
                giftShows[1].SetActive(true);
                break;
            case 12:
                buyText.text = "花费十八元购买金币150000";
                giftShows[2].SetActive(true);
                break;
            case 13:
                buyText.text = "花费二元购买钻石20";
                giftShows[3].SetActive(true);
                break;
            case 14:
                buyText.text = "花费十二元购买钻石180";
                giftShows[4].SetActive(true);
                break;

        }
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void Back()
    {
        exitPanel();
        // Destroy is deferred to the end of the frame, so giftParam and Callback are still
        // readable after exitPanel.
        if (giftParam != null)
        {
            giftParam.OnPlayerCallback(false);
        }
        if (Callback != null)
        {
            Callback(false);
        }
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBackObj)
        {
            Back();
        }
        else if(go == btnBuyObj)
        {
            BtnBuy();
        }    
        else if(go == btnDsc)
        {
            PackageDsc.OpenPanel(giftParam.title);
        }
    }

    /// <summary>
    /// Reports true without closing the panel; closing is left to the receiver.
    /// </summary>
    public void BtnBuy()
    {
        if (giftParam!=null)
        {
            giftParam.OnPlayerCallback(true);
        }
        if (Callback!=null)
        {
            Callback(true);
        }
    }
}
