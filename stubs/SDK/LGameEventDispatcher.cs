// Stand-in for the maker's SDK event dispatcher (LGameEventDispatcher; the SDK can't be had): named events with listeners, raised by the item store.
using System.Collections.Generic;

public delegate void OnEvent(object tag, LGameEvent gameEvent);

public class LGameEvent
{
}

// 物品数量变化：nums 是变化量
public class LItemCountChangeEvent : LGameEvent
{
    public const string EventName = "LItemCountChangeEvent";

    public int itemId;
    public int nums;

    public LItemCountChangeEvent(int itemId, int nums)
    {
        this.itemId = itemId;
        this.nums = nums;
    }
}

public static class LGameEventDispatcher
{
    static readonly Dictionary<string, List<OnEvent>> listeners = new Dictionary<string, List<OnEvent>>();

    public static void addListener(string eventName, OnEvent listener)
    {
        List<OnEvent> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<OnEvent>();
            listeners[eventName] = list;
        }
        list.Add(listener);
    }

    internal static void dispatchEvent(string eventName, object tag, LGameEvent gameEvent)
    {
        List<OnEvent> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            return;
        }
        // 复制一份：监听者里可能再加监听
        foreach (OnEvent listener in list.ToArray())
        {
            listener(tag, gameEvent);
        }
    }

    // 只给测试用：场景重置后，被销毁的 Data / 旧 SDK 接口留下的监听不能继续堆着
    public static void Reset()
    {
        listeners.Clear();
    }
}
