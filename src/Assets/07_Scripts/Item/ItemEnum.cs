/// <summary>
/// 游戏物品，值就是物品编号（代码直接 (int) 交给 LItemManager；编号见 ItemID）
/// </summary>
public enum ItemEnum
{
    Diamond = 1,        //钻石
    Coin = 2,           //金币
    Enargy = ItemID.Physical,
    SuiPian_RoleT_3 = ItemID.SuiPian_RoleT_3,
    SuiPian_RoleT_4 = ItemID.SuiPian_RoleT_4,
    SuiPian_RoleP_3 = ItemID.SuiPian_RoleP_3,
    SuiPian_RoleP_4 = ItemID.SuiPian_RoleP_4
}
