/// <summary>
/// 推送礼包的界面位置（ShowGiftBox.beShowGiftBox）
/// </summary>
public enum GiftBoxPathEnum
{
    Path_LoginClose,        //关闭七日登录
    Path_SelectTank,        //选择坦克
    Path_SelectPlane,       //选择飞机
    Path_SelectChapter,     //选择关卡
    Path_Settle             //结算
}
