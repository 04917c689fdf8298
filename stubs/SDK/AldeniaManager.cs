// Stand-in for the maker's platform SDK manager (AldeniaManager; the SDK can't be had): answers as a plain channel build with no server; analytics are log lines, CD-keys are refused.
using System;
using LAldeniaSDK;
using UnityEngine;

public class AldeniaManager
{
    // host 的 --online 选项打开它；默认像这台机器一样离线
    public static bool Online = false;

    const string UidKey = "LSDK_UID";

    static AldeniaManager instance;

    public static AldeniaManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new AldeniaManager();
            }
            return instance;
        }
    }

    #region 渠道开关：普通渠道包的回答

    // false：用普通(YG)价格界面，不用宽松(KS)界面
    public bool ShowBtUI { get { return false; } }

    // false：用原来的礼包面板，不用 _new 面板
    public bool ShowNewGift { get { return false; } }

    // false：金币不足时不把 30000 金币包换成 150000 金币包
    public bool ShowBigGold { get { return false; } }

    // true：游戏自己的推荐角色逻辑照常运行（false 是关掉推荐的渠道）
    public bool bePopRole { get { return true; } }

    // true：无尽模式补给站照常卖角色
    public bool beStationBuy { get { return true; } }

    // false：维修按钮照常显示，不换成一键满级
    public bool beRepairBtn { get { return false; } }

    // false：0.01 元礼包是特定渠道(UUC)的活动，普通渠道不显示
    public bool isCanShow001 { get { return false; } }

    // true：货币不足时先弹 PanelRMBTips 让玩家确认价格，再发起购买
    public bool isShowCostConfirm { get { return true; } }

    // false：支付失败后不随机弹幸运转盘
    public bool RandomControl { get { return false; } }

    // 服务器日期；离线时是 "0"（PanelLotteryModule 把 "0" 当作没有日期）
    public string dataTime
    {
        get { return GetIsHaveInternet() ? DateTime.Now.ToString("yyyyMMdd") : "0"; }
    }

    // 普通渠道号，不在隐藏客服按钮的那几个渠道里
    public string GetChannelId()
    {
        return "0000000";
    }

    // true：普通国内包显示版号页
    public bool GetIsShowBanHao()
    {
        return true;
    }

    // false：不是隐藏岩石枪按钮的渠道
    public bool JudgeChannel()
    {
        return false;
    }

    // false：不强制审核界面
    public bool IsForceValidateUIChannel()
    {
        return false;
    }

    // false：货币不足时直接购买，不跳到商店
    public bool GetIsGoShop()
    {
        return false;
    }

    #endregion

    public bool GetIsHaveInternet()
    {
        return Online;
    }

    // 玩家编号：第一次生成，存在 PlayerPrefs 里，以后不变
    public string GetUID()
    {
        string uid = PlayerPrefs.GetString(UidKey, string.Empty);
        if (string.IsNullOrEmpty(uid))
        {
            uid = new System.Random().Next(10000000, 100000000).ToString();
            PlayerPrefs.SetString(UidKey, uid);
            PlayerPrefs.Save();
        }
        return uid;
    }

    #region 兑换码：没有服务器，任何兑换码都不接受

    public void GetCDKey(string key)
    {
        RefuseKey(key);
    }

    // InitSet.beCheckCD 的自动兑换也一样
    public void giveUserReward(string key)
    {
        RefuseKey(key);
    }

    void RefuseKey(string key)
    {
        Debug.Log("[SDK] 兑换码 \"" + key + "\" 无效");
        // SDK 通过游戏注册的接口给玩家提示
        LSDKInf sdkInf = LAldenia.Instance.sdkInf;
        if (sdkInf != null)
        {
            sdkInf.ShowAlertTip("兑换码无效");
        }
    }

    #endregion

    #region 统计

    public void SendPageLog(bool isEnter, string buttonName, string pageName)
    {
        Debug.Log("[SDK] 页面统计: " + pageName + " / " + buttonName);
    }

    #endregion

    #region SDK 自己的界面：这里没有，最多记一行

    public void ShowActivityPage()
    {
        Debug.Log("[SDK] 活动页面: 无");
    }

    public void ShowMailAbout()
    {
        Debug.Log("[SDK] 邮件: 无");
    }

    public void OpenKefu()
    {
        Debug.Log("[SDK] 客服: 无");
    }

    public void ShowAboutChannel()
    {
        Debug.Log("[SDK] 渠道页面: 无");
    }

    // 广告页、邮件数量监听、服务器开关、支付推送数据：离线，什么都没有
    public void GetAdPage()
    {
    }

    public void SetMailCountListener()
    {
    }

    public void ShowServerControl()
    {
    }

    public void initPusePaymentData()
    {
    }

    #endregion
}
