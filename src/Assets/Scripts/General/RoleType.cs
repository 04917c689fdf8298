/// <summary>
/// 角色类型：坦克（熊大，主角 Player/PLAYER）与飞机（熊二，FollowC）
/// </summary>
public enum RoleType
{
    T_Tank = 0,
    T_Plane = 1,
    Player = T_Tank,
    PLAYER = T_Tank
}
