/*
 * Deals damage to an Enemy on the enemy layer when CreateBubble returns false, scaling it by the
 * player's T_Tank level.
 */
using UnityEngine;

public class BubbleBullet : MonoBehaviour
{
    public int damageBase = 1;
    public int damageAddWithLevel = 1;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.enemyLayer)
        {
            return;
        }

        Enemy obj = other.gameObject.GetComponent<Enemy>();
        if (obj && !obj.CreateBubble())
        {
            int l = GameDataSave.GetLevel(RoleType.T_Tank, Player.self.id);
            // With damageBase 1, damageAddWithLevel 1 and level 3, damage is 1 + 1 * 3 = 4.
            int damage = damageBase + damageAddWithLevel * l;
            obj.SetReceiveAttack(damage, Vector3.zero, false, HurtType.HardHurt);
        }
    }
}
