/*
 * Damages enemies that enter the trigger. Enemies that accept adsorption are held and hit again
 * every attackCD seconds; the rest, and BossFly bodies, take a single hit when they enter. Damage
 * grows with the player's level, which is read on enable, and disabling releases every held enemy
 * and ends the looping sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tornado : MonoBehaviour {

    private int damage;
    public int damageBase;
    public int damageAddWithLevel;
    public float attackCD = 1f;

    private float attackTm;

    public Transform MiddleCenterTF;

    public AudioClip tornadoAC;

    private void OnEnable()
    {
        int level = GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
        // Example: damageBase 10, damageAddWithLevel 5 and level 3 give 25 per hit.
        damage = damageBase + damageAddWithLevel * level;
        attractEnemies.Clear();
        attackTm = 0;
        if(tornadoAC)
            SoundEffectMgr.self.SetPlayloopAC(tornadoAC);
    }

    void Update ()
    {
        // attackTm starts at 0, so the first tick lands on the first Update after enabling.
        if (Tool.time >= attackTm)
        {
            attackTm = attackCD + Tool.time;
            SetDamage();
        }
    }

    /// <summary>被吸住的敌人</summary>
    List<Enemy> attractEnemies = new List<Enemy>();
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.enemyLayer) return;
        Enemy tempEnemy = other.GetComponent<Enemy>();
        if (tempEnemy == null)
        {
            BossFly bossFly = other.GetComponent<BossFly>();
            if (bossFly)
            {
                bossFly.SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, false);
            }
            return;
        }
        // Held enemies stay listed until OnDisable, since nothing here removes them when they
        // leave, so re-entering is ignored.
        if (attractEnemies.Contains(tempEnemy)) return;
        if (tempEnemy.GetIsCanBeAdsorption(this))
        {
            attractEnemies.Add(tempEnemy);
        }
        else
        {
            tempEnemy.SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, false);
        }
    }
    private void OnDisable()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetOverAdsorption();
        }
        SoundEffectMgr.self.SetPlayloopAC(false);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    private void SetDamage()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, false);
        }
    }
}
