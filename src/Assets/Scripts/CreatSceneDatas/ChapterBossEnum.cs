/// <summary>
/// 关卡 Boss，按值作下标取 Constant.BossName 与 BossHp.nameImg
/// </summary>
public enum ChapterBossEnum
{
    Boss_GTPHW,     //Boss0_1 / Boss01
    Boss_LJT,       //BossFly
    Boss_Virus,     //Virus
    Boss_DDZ,       //BossShoePig (Bosses/Boss3)
    Boss_LPZ        //BOSS_lpz (Bosses/Boss4)
}
