/// <summary>
/// 无尽模式补给站的类型（SupplyStationClass.type）
/// </summary>
public enum StationType
{
    Supply
}
