/*
 * Special enemy that alternates between an attack window of attackTime seconds and a pause of
 * attackDelayTime seconds, both counted down with Tool.deltaTime in SubUpdate. Contact with the
 * player always hits on entry. While contact lasts, it hits again on each stay only inside the
 * window. After each hit, the enemy dies if FlyShootModel.self.isAccelerate is set; otherwise it
 * takes FollowC's collision damage itself.
 */
using LSDK;
using UnityEngine;

public class EliteEnemy :SpecialEnemy
{
    public float attackTime;
    public float attackDelayTime;
    private float curAttackTime;
    private float curAttackDelayTime;
    private bool BeAttack;
    protected override void SubInit()
    {
        curAttackTime = attackTime;
        curAttackDelayTime = 0f;
        BeAttack = true;
    }
    /// <summary>
    /// Example: with attackTime 2 and attackDelayTime 1, the window is open for about 2 s, closed
    /// for 1 s, and this repeats.
    /// </summary>
    protected override void SubUpdate()
    {
        if (BeAttack)
        {
            curAttackTime -= Tool.deltaTime;
            if (curAttackTime <= 0f)
            {
                BeAttack = false;
                curAttackTime = 0f;
                curAttackDelayTime = attackDelayTime;
            }
        }
        else
        {
            curAttackDelayTime -= Tool.deltaTime;
            if (curAttackDelayTime <= 0f)
            {
                curAttackDelayTime = 0f;
                BeAttack = true;
                curAttackTime = attackTime;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")&&!isDead)
            AttackBiont(other);
    }

    /// <summary>
    /// OnTriggerStay fires every physics step, so an open window deals damage on every step of the
    /// contact.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player")&&!isDead&&BeAttack)
            AttackBiont(other);
    }

    private void AttackBiont(Collider other)
    {
        var attackpeople = other.gameObject.GetComponent<Biont>();
        if (attackpeople != null)
        {
            attackpeople.SetReceiveAttack(attackDamage,Vector3.zero,false,HurtType.NON);
        }

        // Accelerating kills this enemy outright; otherwise it takes damage through its own
        // SetReceiveAttack and dies only if its HP runs out.
        if (FlyShootModel.self.isAccelerate)
        {
            isDead = true;
            SetDead();
        }
        else
        {
            SetReceiveAttack(FollowC.self.GetColliderDamage(),Vector3.zero,false,HurtType.NON);
        }
    }
}
