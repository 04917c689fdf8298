using UnityEngine;

/// <summary>
/// 关于游戏：版本等信息页（PanelGameOption 的子界面，与帮助页同样：由它的按钮打开，返回关闭）
/// </summary>
public class PanelGameAbout : PanelGameHelp
{
}
