/// <summary>
/// 引导手指的朝向
/// </summary>
public enum TeachFingerDic
{
    F_LeftDown,
    F_RightDown,
    F_LeftUp,
    F_RightUp
}
