// Stand-in for the maker's SDK enums (the SDK can't be had): members as src uses them; values that name an item equal the ids in src/Assets/07_Scripts/Item/ItemID.cs.

// 付费/消耗的原因（只用于日志）
public enum LPayReason
{
    ActBuy,
    BuyNom,
    DEAD_REPAIR,
    DEBIRS,
    GameMall,
    GamePlay,
    GetItem,
    GetRole,
    GoldVip,
    PAY_REASON_IAP_FIRST,
    Pay_buyItem,
    Reason_3,
    SELL_MATCH,
    Unlock,
    UpdateRole,
    UseItem,
    shopBuy,
}

// 查询价格时的原因（价格表不看它）
public enum DealPayReason
{
    AddItem,
    BuyGoods,
    GameMall,
    GoldVip,
    PAY_REASON_IAP_FIRST,
    Pay_buyItem,
    RESCUE,
    ROLE,
    Reason_3,
    UNLOCK,
    UnLockRole,
    shopBuy,
    unlockGameRole,
}

// VIP 计费点：黄金VIP = 暗金VIP(6)，钻石VIP = 黑金VIP(7)
public enum DealIAP_ID
{
    Gold = 6,
    Diamond = 7,
}

// SDK 的物品类型
public enum LItemType
{
    DIAMOND = 1,
    item_zuan = 1,              // 钻石
    item_tiyan_xiongda = 45,    // 超级熊大合体礼包（全部坦克）
    item_tiyan_xionger = 46,    // 无敌熊二变身礼包（全部飞机）
}

// 渠道包名；第一个是普通渠道（Inspector 里没设置时就是它）
public enum BuildChannnel
{
    Default,
    UUC,
}

// DefaultSDKInfImpl.OpenLevel 按 0/1/2 分支
public enum LOpenLevelType
{
    OpenLevel = 0,
    OpenToLevel = 1,
    OpenAllLevel = 2,
}

// 服务器奖励类型（Data.ShowKeyAchieve）；其他类型是物品奖励
public enum RevRewardType
{
    RevRewardType_EveryDay = 1,
}

namespace LSDK
{
    // 消耗用的货币
    public enum BuyItemType
    {
        DIAMOND = 1,
    }

    // 打点步骤号（StepLoggerManager.SendStep；InitGame 发 2 和 3）
    public enum LStepEvent
    {
        Link_mainEnter = 4,
        Link_loadAssetbundleRes_finish = 5,
    }

    // 渠道；第一个是普通渠道
    public enum LGameChannel
    {
        LDefault,
        L360,
        LAnZhi,
    }
}

namespace LAldeniaSDK
{
    // 月卡每日奖励的物品
    public enum IapItemType
    {
        Diamond = 1,
        Coin = 2,
    }
}

namespace Zaldara
{
    // 小额礼包（钱罐 0.1 元、海峡礼包 0.01 元）发的物品；按发放数量推断：10 个 T_COIN、5000 个 T_CMM
    public enum ItemType
    {
        T_COIN = 1,     // 钻石
        T_CMM = 2,      // 金币
        T_TITLE = 3,    // 体力
    }
}
