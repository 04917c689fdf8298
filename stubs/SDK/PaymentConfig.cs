// Stand-in for the maker's SDK price table (PaymentConfig, LPayItem; the SDK can't be had): prices in RMB from a small fixed table for the ids src buys.
using System.Collections.Generic;
using UnityEngine;

// 计费点发放的一项
public class LPayReward
{
    public int itemId;
    public int count;

    public LPayReward(int itemId, int count)
    {
        this.itemId = itemId;
        this.count = count;
    }
}

public class LPayItem
{
    public int itemId;
    public float priceInRMB;
    List<LPayReward> rewards;

    public LPayItem(int itemId, float priceInRMB, List<LPayReward> rewards)
    {
        this.itemId = itemId;
        this.priceInRMB = priceInRMB;
        this.rewards = rewards;
    }

    public List<LPayReward> GetRewards()
    {
        return rewards;
    }
}

public static class PaymentConfig
{
    static readonly Dictionary<int, LPayItem> payItems = new Dictionary<int, LPayItem>();

    static PaymentConfig()
    {
        Add(6, 15f);        // 暗金VIP
        Add(7, 30f);        // 黑金VIP
        Add(14, 10f);       // 单个坦克礼包
        Add(15, 15f);
        Add(24, 10f);       // 单个飞机礼包
        Add(25, 15f);
        Add(45, 30f);       // 超级熊大合体（面板名 PanelGiftRole1CJ_30）
        Add(46, 30f);       // 无敌熊二变身（PanelGiftRole2WD_30）
        Add(47, 20f);       // 岩石枪礼包（PanelGifYSQ_20）
        Add(48, 0.1f);      // 钱罐（PanelGiftQGLW_0.1）
        Add(49, 6f);        // 一键满级
        Add(50, 6f, 2, 30000);      // 价格和数量见 PanelGiftNoNormal 的文字
        Add(51, 18f, 2, 150000);
        Add(52, 2f, 1, 20);
        Add(53, 12f, 1, 180);
        Add(56, 0.01f);     // 海峡礼包（PanelGiftLHQ_0.01）
        Add(57, 30f);       // 月卡
        Add(58, 25f);
        Add(59, 20f);
        Add(60, 15f);
        Add(201, 15f);      // 半月卡计费点（InitSet）
        Add(202, 10f);
        Add(203, 6f);
    }

    // 礼包类计费点发放的是它自己
    static void Add(int itemId, float price)
    {
        Add(itemId, price, itemId, 1);
    }

    static void Add(int itemId, float price, int rewardItemId, int rewardCount)
    {
        List<LPayReward> rewards = new List<LPayReward>();
        rewards.Add(new LPayReward(rewardItemId, rewardCount));
        payItems[itemId] = new LPayItem(itemId, price, rewards);
    }

    // 表里没有的 id 返回 null（记一行）。count、reason 和最后的 bool 不影响价格
    public static LPayItem GetPayConfigItem(int itemId, int count, DealPayReason reason, bool option = false)
    {
        LPayItem payItem;
        if (!payItems.TryGetValue(itemId, out payItem))
        {
            Debug.LogError("[SDK] 价格表里没有 item " + itemId);
            return null;
        }
        return payItem;
    }

    public static LPayItem GetPayConfigItem(int itemId, DealPayReason reason)
    {
        return GetPayConfigItem(itemId, 1, reason);
    }

    // 计费点（或单个物品）count 份的发放内容，只查询不发放
    public static List<LPayReward> GetItemGift(int itemId, int count, bool option)
    {
        List<LPayReward> result = new List<LPayReward>();
        LPayItem payItem;
        if (payItems.TryGetValue(itemId, out payItem))
        {
            foreach (LPayReward reward in payItem.GetRewards())
            {
                result.Add(new LPayReward(reward.itemId, reward.count * count));
            }
        }
        else
        {
            result.Add(new LPayReward(itemId, count));
        }
        return result;
    }

    // 服务器奖励到账（Data.ShowKeyAchieve）：发放到物品库，返回给玩家看的文字
    public static string GetItemBuyBack(int itemId, int count)
    {
        string text = "获得";
        foreach (LPayReward reward in GetItemGift(itemId, count, false))
        {
            LItemManager.Instance.AddItem(reward.itemId, reward.count);
            text += " " + LItemManager.Instance.GetItem(reward.itemId).name + "x" + reward.count;
        }
        return text;
    }
}
