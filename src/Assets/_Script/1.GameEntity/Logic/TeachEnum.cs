/// <summary>
/// 引导，按值作下标存次数（TeachMgr, PlayerPrefs teachTimes1..20）
/// </summary>
public enum TeachEnum
{
    /// <summary>
    /// Teach_Null has value 0, so stored counts for real teaching steps start at index 1.
    /// </summary>
    Teach_Null,
    Teach_Move,
    Teach_Attack,
    Teach_Tank1_Skill,
    Teach_Word1,
    Teach_SaveAnimal1,
    Teach_SaveAnimal2,
    Teach_TryRole1,
    Teach_TryRole2,
    Teach_Dead_UP,
    Teach_Relive_Free,
    Teach_FreeUp,
    Teach_UpLV_Back,
    Teach_FlyMoveWord,
    Teach_FlyModelMove,
    Teach_FlyModelSkill,
    Teach_YSQ,
    Teach_EndLess,
    Teach_SetLvKey
}
