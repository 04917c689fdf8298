/// <summary>
/// 剧情对话出现的时机（StoryDialogMgr / PanelStoryDialog）
/// </summary>
public enum DialogPath
{
    Path_Null,
    Path_ChapterStart,      //关卡开始
    Path_ChapterEnd,        //关卡结束，对话完打开结算
    Path_FlySky,            //飞上天空，对话完进入飞行模式
    Path_FlyMoveTeach,      //飞行移动引导
    Path_EndLessStart,      //无尽模式开始
    Path_LJAppear,          //Boss 出场
    Path_LJProvocation,     //Boss 挑衅
    Path_LJEscape           //Boss 逃跑
}
