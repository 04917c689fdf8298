/// <summary>
/// Boss 种类，用来在 ChapterContrl.BossHpConfigues 里找到自己那一条血量配置
/// </summary>
public enum BossType
{
    Boss_GTPHW,     //Boss0_1 / Boss01
    Boss_DDZ,       //BossShoePig
    Boss_LPZ        //BOSS_lpz
}
