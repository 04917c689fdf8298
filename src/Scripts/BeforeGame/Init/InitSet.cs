/*
 * Holds inspector switches, monthly-gift reward tables and the values picked from them, all
 * reached through the static self. Awake registers the SDK implementation for when LAldenia raises
 * OnInit and sets the payment listener. Start optionally wipes PlayerPrefs, binds charge IDs
 * 201–203 to the half-month gift and installs the claim and button callbacks with
 * LMonthGiftManager. One second later, InitMonth copies one row of the tables into the
 * NonSerialized fields, which the claim callback reads to grant diamonds, coins and energy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LAldeniaSDK;
using KV;

/// <summary>
/// Amounts for one reward kind: firstDayNum is granted when the claim callback reports a purchase,
/// and otherDayNum on other claims.
/// </summary>
[Serializable]
public class AwardNum
{
    public int firstDayNum;
    public int otherDayNum;
}

public class InitSet : MonoBehaviour
{
    #region 成员
    /// <summary>
    /// Assigned in Awake; Start and other scripts read the settings through it.
    /// </summary>
    public static InitSet self = null;
    //是否清除所有PlayerPrefs
    [CNName("清除存档")]
    public bool  beClearAllData   = false;
    [CNName("屏蔽教学")]
    public bool  beCancleTeach    = false;
    [CNName("屏蔽对话")]
    public bool  beCancleDialog  = false;
    [CNName("任意关可玩")]
    public bool passAllChapter   = false;
    [CNName("测试服务器开关")]
    public bool popUpPayment = false;
    [CNName("屏蔽试用角色")]
    public bool beUnTryRole = false;
    [CNName("测试弹特殊礼包")]
    public bool showGift = false;
    [VisibilityWithBool("showGift")]
    public string showGiftStr;
    [CNName("屏蔽寻宝")]
    public bool BeDisappearLottery = false; 
    public BuildChannnel buildChannel;      // SDK包名

    public int SetChapterI;     // 设置初始进入某一关

    public bool beCheckCD;      // CD-Key
    [VisibilityWithBool("beCheckCD")]
    public string cdKey;

    public int LimitLuckNum;

    /// <summary>
    /// The ForCU arrays are indexed by LMonthGiftManager.MonthGiftPriceUse for the half-month type,
    /// so each needs an entry for every index it can take; the ForCM arrays are read only at
    /// element 0.
    /// </summary>
    public AwardNum[]   diamondsForCU;
    public AwardNum[]   coinsForCU;
    public AwardNum[]   strengthsForCU;
    public AwardNum[]   diamondsForCM;
    public AwardNum[]   coinsForCM;
    public AwardNum[]   strengthsForCM;

    /// <summary>
    /// Filled by InitMonth rather than the inspector; the claim callback reads these three.
    /// </summary>
    [System.NonSerialized]
    public AwardNum diamond;
    [System.NonSerialized]
    public AwardNum coin;
    [System.NonSerialized]
    public AwardNum strength;

    public string       titleForCM;
    public string[]     titlesForCU;
    [System.NonSerialized]
    public string       title;
    public float        moneyForCM;
    public float[]      moneysForCU;

    [System.NonSerialized]
    public float money;
    public int  coinTotalForCM;
    public int  diamondTotalForCM;
    public int  strengthTotalForCM;
    public int[] coinsTotalForCU;
    public int[] diamondsTotalForCU;
    public int[] strengthsTotalForCU;

    /// <summary>
    /// Totals for the active gift type, copied by InitMonth from the ForCM fields or the ForCU
    /// arrays.
    /// </summary>
    [System.NonSerialized]
    public int coinTotal;
    [System.NonSerialized]
    public int diamondTotal;
    [System.NonSerialized]
    public int strengthTotal;

    public int yuanjiaForCM;  //原价
    public int[] yuanjiasForCU; 
    [System.NonSerialized]
    public float yuanjia;
    [System.NonSerialized]
    public float xianjia;  //现价
    #endregion

    #region 初始化事件
    void Awake()
    {
        // Set first so that Start, and any script reading InitSet.self, finds this instance.
        self = this;
        DontDestroyOnLoad(gameObject);

        // Registration waits until LAldenia raises OnInit, while the payment listener below is set
        // immediately.
        LAldenia.OnInit += () =>
        {
            //注册SDK接口
            LAldenia.Instance.RegisterSDKInf(new DefaultSDKInfImpl());
        };

        LPayment.Instance.SetPaymentListener(new OnStartPayListener());
    }

    // Use this for initialization
    void Start()
    {
        // ShowGiftBox.self is used without a null check, so it must exist by the time Start runs.
        if (self.showGift) { ShowGiftBox.self.GetShowGiftBoxData(self.showGiftStr); }

        // 若开启清除存档，则清除
        if (self.beClearAllData)
        {
            // Deletes every PlayerPrefs key the game has saved.
            PlayerPrefs.DeleteAll();
        }

        // The three charge IDs below are bound to the HalfMonth type only.
        MonthGiftTypeEnum type = MonthGiftTypeEnum.HalfMonth;
        List<int> chargeIDs = new List<int>();

        chargeIDs.Add(201);
        chargeIDs.Add(202);
        chargeIDs.Add(203);
        LMonthGiftManager.SetMonthGiftChargeId(type, chargeIDs);

        LMonthGiftManager.Initialize(
            (bool __resuslt, bool __isBuy) =>
            {
                // A false result does nothing. Of the open panels, only the first one found in
                // this chain is closed or refreshed.
                if (__resuslt)
                {
                    if (MonthlyPackage.bePanelActive())
                    {
                        MonthlyPackage.self.exitPanel();
                    }
                    else if (PanelGiftNoNormal.bePanelActive())
                    {
                        PanelGiftNoNormal.self.exitPanel();
                    }
                    else if (PanelGameShop.bePanelActive())
                    {
                        PanelGameShop.self.giftScrollView.ShowDetials();
                    }

                    // __isBuy selects firstDayNum, and otherwise otherDayNum, for diamonds, coins
                    // and energy alike.
                    if (__isBuy)
                    {
                        LItemManager.Instance.AddItem((int)IapItemType.Diamond, diamond.firstDayNum);
                        LItemManager.Instance.AddItem((int)IapItemType.Coin, coin.firstDayNum);
                        EnargyMgr.self.AddEnargy(strength.firstDayNum);
                    }
                    else
                    {
                        LItemManager.Instance.AddItem((int)IapItemType.Diamond, diamond.otherDayNum);
                        LItemManager.Instance.AddItem((int)IapItemType.Coin, coin.otherDayNum);
                        EnargyMgr.self.AddEnargy(strength.otherDayNum);
                    }
                    UiMgr.self.panelShowTips.ShowWordTips("领取成功！");
                }
            },
            (MonthGiftCallbackParam monthGiftCallbackParam) =>
            {
                //每日领取礼包按钮点击
                if (LMonthGiftManager.MonthGiftPriceUse == 0)
                {
                    //直接弹出礼包框
                    PanelGiftNoNormal.OpenPanel(monthGiftCallbackParam);
                }
                else
                {
                    //弹出续费提示框
                    monthGiftCallbackParam.OnPlayerCallback.Invoke(false);
                }
            }
        );
        // 1秒后更新月卡价格
        Tool.SetCoroutine(this, InitMonth, 1.0f, false);
    }

    /// <summary>
    /// Background audio is muted when the app loses focus and restored to full volume when it
    /// regains it.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
        }
        else
        {
            SoundEffectMgr.self.SetBgAudioVolume(0);
        }
    }

    // 初始化月卡
    void InitMonth()
    {
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.HalfMonth)
        {    // 半月卡
            // For example, with MonthGiftPriceUse 1, every value comes from element 1 of the
            // matching ForCU array.
            diamond = diamondsForCU[LMonthGiftManager.MonthGiftPriceUse];

            coin = coinsForCU[LMonthGiftManager.MonthGiftPriceUse];
            strength = strengthsForCU[LMonthGiftManager.MonthGiftPriceUse];
            title = titlesForCU[LMonthGiftManager.MonthGiftPriceUse];
            money = moneysForCU[LMonthGiftManager.MonthGiftPriceUse];

            coinTotal = coinsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            diamondTotal = diamondsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            strengthTotal = strengthsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            yuanjia = yuanjiasForCU[LMonthGiftManager.MonthGiftPriceUse];
            // xianjia takes the same array entry as money.
            xianjia = moneysForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            // Any type other than HalfMonth uses the ForCM scalars and element 0 of the ForCM
            // arrays.
            diamond = diamondsForCM[0];

            coin = coinsForCM[0];
            strength = strengthsForCM[0];
            title = titleForCM;
            money = moneyForCM;

            coinTotal = coinTotalForCM;
            diamondTotal = diamondTotalForCM;
            strengthTotal = strengthTotalForCM;
            yuanjia = yuanjiaForCM;
            xianjia = moneyForCM;
        }
    }
    #endregion
}
