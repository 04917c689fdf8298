/*
 * Picks one configured enum value by weighted chance. Negative weights count as zero, and a random
 * integer below the total is walked down the list until it falls inside an item's range. When no
 * weight is positive, the result is default(T).
 */
using System;
using UnityEngine;

/// <summary>
/// 按概率随机取值，如 Monster_Shield.moveAttackPercent：持盾走完后按概率选下一个状态
/// </summary>
[Serializable]
public class RandomPercent
{
    [Serializable]
    public class PercentItem
    {
        public int value;       //枚举的值
        public int percent;     //权重
    }

    public PercentItem[] items = new PercentItem[0];

    /// <summary>
    /// 按权重随机取一项，转成枚举 T；没有配置时返回 default(T)
    /// </summary>
    public T GetRandomValue<T>() where T : struct
    {
        int sum = 0;
        for (int i = 0; i < items.Length; i++)
        {
            sum += Mathf.Max(0, items[i].percent);
        }
        if (sum <= 0)
        {
            return default(T);
        }
        // For weights 2 and 3 the sum is 5: r of 0 or 1 picks the first item, and r from 2 to 4
        // picks the second.
        int r = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < items.Length; i++)
        {
            int p = Mathf.Max(0, items[i].percent);
            if (r < p)
            {
                return (T)Enum.ToObject(typeof(T), items[i].value);
            }
            r -= p;
        }
        return default(T);
    }
}
