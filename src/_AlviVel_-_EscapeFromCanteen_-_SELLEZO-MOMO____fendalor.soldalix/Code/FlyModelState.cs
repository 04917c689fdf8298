/// <summary>
/// 飞行模式的阶段（FlyShootModel.SetFlyModel）
/// </summary>
public enum FlyModelState
{
    /// <summary>
    /// The values follow declaration order from 0 to 3, so reordering changes any int that is
    /// stored or compared.
    /// </summary>
    Fly_Start,
    Fly_Idle,
    Fly_Run,
    Fly_End
}
