/// <summary>
/// 伤害类型，同时也是 Biont.curDebuffType（NON/None 为无）
/// </summary>
public enum HurtType
{
    NON = 0,
    None = NON,
    Red,            //变红
    Stun,           //击晕
    Forzen,         //减速
    SpecialHurt,    //必杀技
    HardHurt,
    Immobilize,     //动作减速
    FlyAway,
    Down,
    NonHurt         //不播受伤动作
}
