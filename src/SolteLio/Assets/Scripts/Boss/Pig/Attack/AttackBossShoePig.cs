/*
 * Runs one attack of the pig boss. On entry it activates the skill object at the boss's curAttackI
 * and, for attack 0, sets the cannon animator's Attack flag. Each update it sets the animator
 * speed from the skill's curve. Once the skill object has deactivated itself, it hands control on
 * according to which attack ran.
 */
using UnityEngine;
using LSDK;

public class AttackBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }

        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
        if (target.curAttackI == 0)
        {
            target.gunAni.SetBool("Attack", true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        // The curve is read only while speed is positive, so an animator held at speed 0 stays
        // paused.
        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1;
            // Index 0 ends in Idle and readies special attack 1; indexes 1 and 2 go to the boss's
            // SetOverSpecialAttack methods, which count the repeats.
            if (target.curAttackI == 0)
            {
                target.gunAni.SetBool("Attack", false);
                target.SetState(Enemy.StateEnum.Idle);
                target.threePigMgr.SetSpecialAttack1Ready();
            }
            else if (target.curAttackI == 1)//特殊攻击1
            {
                target.SetOverSpecialAttack1();
            }
            else if (target.curAttackI == 2)//特殊攻击2
            {
                target.SetOverSpecialAttack2();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving the state early still deactivates the skill object.
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
