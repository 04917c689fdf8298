using UnityEngine;

/// <summary>
/// 可被吸附的物体（金币 Coin、道具 Props），登记在 Data.attracts 里，由 FollowC 吸过来，飞行加速时一起加速
/// </summary>
public interface IAttract
{
    Vector3 GetPos();
    void SetBeAttract();
    void SetDouble(float speedAdd);
}
