/// <summary>
/// 对话中说话的角色，按值作下标取 PanelStoryDialog.dialogDetailsTF
/// </summary>
public enum DialogRole
{
    XiongDa,    //熊大
    XiongEr,    //熊二
    Boss
}
