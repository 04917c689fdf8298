/// <summary>
/// 路径点上的停留方式：停留 StopTime 秒，或停到当前动画播完
/// </summary>
public enum StopTimeType
{
    Stop_Time,
    Stop_AniTime
}
