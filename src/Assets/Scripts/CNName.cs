/*
 * Attribute holding a field's display label and an enable flag. The one-argument constructor sets
 * enable to true.
 */
using System;

/// <summary>
/// 字段在 Inspector 里显示的中文名，如 [CNName("出现距离")]、[CNName("宝箱展示时间", false)]
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CNName : Attribute
{
    public readonly string label;
    public readonly bool enable;

    public CNName(string label)
    {
        this.label = label;
        this.enable = true;
    }

    public CNName(string label, bool enable)
    {
        this.label = label;
        this.enable = enable;
    }
}
