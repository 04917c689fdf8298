/// <summary>
/// 生物种类，同种类的敌人互相错开攻击距离（Data.GetEnemyByType）
/// </summary>
public enum BiontType
{
    Normal
}
