/// <summary>
/// 引导的结束条件（Limit_Time：limitTime 秒后自动结束）
/// </summary>
public enum TeachLimit
{
    Limit_Time
}
