/// <summary>
/// 关卡目标类型，值与 ChapterContrl 上 VisibilityWithEnum 的数字一致
/// </summary>
public enum ChapterTargetType
{
    Resuce_Animal = 0,          //击败n只病毒怪 resuceAnimalNum
    Resuce_Animal_Mode = 1,     //击败n波病毒怪 resuceAnimalModeNums
    Limit_Time = 2,             //坚守阵地 limitTime
    Resuce_Boss = 3,            //击败Boss bossEnum
    Reach_End = 4,              //抵达终点
    SmashCage = 5,              //拯救小动物 smashCageNum
    FlyDistance = 6             //飞行抵达终点 targetDis
}
