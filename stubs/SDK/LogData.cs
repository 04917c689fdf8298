// Stand-in for the maker's SDK log record (LogData; the SDK can't be had): what an item use was for; it only travelled to the SDK's logs.
using LSDK;

public class LogData
{
    public LPayReason reason;
    public int forItemId;
    public int buyItemType;
    public int extra;

    // LogData.Get(原因, 为哪个物品, 货币类型, 附加值)
    public static LogData Get(LPayReason reason, int forItemId, int buyItemType, int extra = -1)
    {
        LogData data = new LogData();
        data.reason = reason;
        data.forItemId = forItemId;
        data.buyItemType = buyItemType;
        data.extra = extra;
        return data;
    }

    public static LogData Get(LPayReason reason, int forItemId, BuyItemType buyItemType, int extra)
    {
        return Get(reason, forItemId, (int)buyItemType, extra);
    }
}
