/// <summary>
/// 转盘的转动阶段（PanelLotteryModule）
/// </summary>
public enum RotateState
{
    /// <summary>
    /// None is 0, the value an unassigned RotateState field holds.
    /// </summary>
    None,
    Reset,
    Accelerate,
    UniformSpeed,
    SlowDown,
    ReductionSpeed,
    Adjust
}
