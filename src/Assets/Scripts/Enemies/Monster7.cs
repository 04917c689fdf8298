/*
 * A SkyEnemy that flips facing by mirroring yaw, not scale.
 */
using UnityEngine;

public class Monster7 : SkyEnemy {

    protected override void SubAwake()
    {
        isMonster7 = true;
    }
}
