// Stand-in for the maker's SDK item store (LItemManager; the SDK can't be had): item counts kept in PlayerPrefs ("LItem_<id>"), every change raised as LItemCountChangeEvent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LItem
{
    public readonly int itemId;
    public string name;

    public LItem(int itemId, string name)
    {
        this.itemId = itemId;
        this.name = name;
    }

    // 每次都读 PlayerPrefs，不缓存：PlayerPrefs.DeleteAll 之后就是 0
    public int Count
    {
        get { return PlayerPrefs.GetInt(LItemManager.Key(itemId), 0); }
        set { LItemManager.Instance.SetCount(itemId, value); }
    }
}

public class LItemManager
{
    static LItemManager instance;

    public static LItemManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LItemManager();
            }
            return instance;
        }
    }

    // 物品名（ItemID.cs 的 id）
    static readonly Dictionary<int, string> names = new Dictionary<int, string>
    {
        { 1, "钻石" }, { 2, "金币" }, { 3, "体力" }, { 4, "关卡进度" },
        { 6, "暗金VIP" }, { 7, "黑金VIP" },
        { 10, "坦克1" }, { 11, "坦克2" }, { 12, "坦克3" }, { 13, "坦克4" }, { 14, "坦克5" }, { 15, "坦克6" },
        { 20, "飞机1" }, { 21, "飞机2" }, { 22, "飞机3" }, { 23, "飞机4" }, { 24, "飞机5" }, { 25, "飞机6" },
        { 30, "坦克碎片3" }, { 31, "坦克碎片4" }, { 32, "飞机碎片3" }, { 33, "飞机碎片4" },
        { 40, "复活" }, { 41, "维修包" }, { 42, "普通宝箱" }, { 43, "特殊宝箱" }, { 44, "幸运里程" },
        { 45, "超级熊大合体" }, { 46, "无敌熊二变身" }, { 47, "岩石枪礼包" }, { 48, "钱罐" }, { 49, "一键满级" },
        { 50, "30000金币" }, { 51, "150000金币" }, { 52, "20钻石" }, { 53, "180钻石" },
        { 56, "海峡礼包" }, { 57, "渡劫月卡" }, { 58, "海峡月卡" }, { 59, "渡劫月卡" }, { 60, "海峡月卡" },
    };

    internal static string Key(int itemId)
    {
        return "LItem_" + itemId;
    }

    public LItem GetItem(int itemId)
    {
        string name;
        if (!names.TryGetValue(itemId, out name))
        {
            name = "物品" + itemId;
        }
        return new LItem(itemId, name);
    }

    public void AddItem(int itemId, int num)
    {
        SetCount(itemId, GetItem(itemId).Count + num);
    }

    // 不够时返回 false，数量不变
    public bool UseItem(int itemId, int num, LogData logData)
    {
        int count = GetItem(itemId).Count;
        if (count < num)
        {
            return false;
        }
        SetCount(itemId, count - num);
        return true;
    }

    public bool UseItem(LItemType itemType, int num, LogData logData)
    {
        return UseItem((int)itemType, num, logData);
    }

    // 和服务器同步基础表：物品只存在本机，没有要同步的
    public void SynchronizeItem(int itemId, int count, int type)
    {
    }

    // 背包数据："id:数量" 用逗号隔开（只列有数量的已知物品）
    public string GetItemDataString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (int itemId in names.Keys)
        {
            int count = GetItem(itemId).Count;
            if (count != 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(itemId).Append(':').Append(count);
            }
        }
        return sb.ToString();
    }

    internal void SetCount(int itemId, int count)
    {
        int old = PlayerPrefs.GetInt(Key(itemId), 0);
        if (count == old)
        {
            return;
        }
        PlayerPrefs.SetInt(Key(itemId), count);
        // SDK 的存档马上落盘，重启后还在
        PlayerPrefs.Save();
        LGameEventDispatcher.dispatchEvent(LItemCountChangeEvent.EventName, this, new LItemCountChangeEvent(itemId, count - old));
    }
}
