/// <summary>
/// 天气，值交给 DynamicObject 的动画参数 StateI
/// </summary>
public enum weatherType
{
    Sunny,
    Rain,
    Snow
}
