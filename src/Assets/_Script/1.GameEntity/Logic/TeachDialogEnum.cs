/// <summary>
/// 引导文字的显示方式（PanelTeach）
/// </summary>
public enum TeachDialogEnum
{
    Dialog_Nomal_Da,    //熊大对话框
    Dialog_Nomal_Er,    //熊二对话框
    Dialog_Role1,
    Dialog_Role2
}
