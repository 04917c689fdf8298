/// <summary>
/// 界面路径，值是 AllDatas/FormId 里的 itemId（UIPathMgr）
/// </summary>
public enum UIPathEnum
{
    none = 0,
    MainMenu = 1
}
