/// <summary>
/// 花费类型。物品的值与 ItemEnum 相同（换算见 ItemID.GetPayTypeItemId），RMB 不是物品，走支付
/// </summary>
public enum PayTypeEnum
{
    /// <summary>
    /// RMB takes ItemID.NONE, so it names no item. Each other member copies its ItemEnum value, so
    /// casting between the two enums keeps the item.
    /// </summary>
    RMB = ItemID.NONE,
    Diamond = (int)ItemEnum.Diamond,
    Coin = (int)ItemEnum.Coin,
    Enargy = (int)ItemEnum.Enargy,
    SuiPian_RoleT_3 = (int)ItemEnum.SuiPian_RoleT_3,
    SuiPian_RoleT_4 = (int)ItemEnum.SuiPian_RoleT_4,
    SuiPian_RoleP_3 = (int)ItemEnum.SuiPian_RoleP_3,
    SuiPian_RoleP_4 = (int)ItemEnum.SuiPian_RoleP_4
}
