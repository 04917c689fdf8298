/// <summary>
/// 敌人出场待机动作的编号（Enemy.SpawnInit 存入 comeIdleI）
/// </summary>
public enum IdleType
{
    Idle0
}
