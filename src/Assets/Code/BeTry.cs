/// <summary>
/// Data.SavePlayer.beTry 的取值（beTry 是 ObscuredInt，所以这里是整数常量，0 为非体验）
/// </summary>
public static class BeTry
{
    public const int Try_ing = 1;   //体验中
}
