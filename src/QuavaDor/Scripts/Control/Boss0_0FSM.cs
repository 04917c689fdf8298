using UnityEngine;

/// <summary>
/// Turns on the chosen skill object on entry; the attack ends when that skill turns itself off.
/// </summary>
public class AttackBoss0_0 : StateMachineBehaviour
{

    Boss0_0 target;

    NormalSkill attack;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }
        // attacks must have an entry at curAttackI.
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
        if (target.curAttackI == 0)
        {
            target.GuangTouQiangAnimator.Play("Happy");
        }
    }

    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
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
        // Only the sub-state named "Attack" plus the current index drives the skill.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            return;
        }
        // A speed of 0 stays paused; otherwise the speed follows the skill's curve over the clip.
        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)
        {
            // The speed is set back to 1 so the curve does not carry into Idle.
            animator.speed = 1;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }

    // OnStateExit is called after OnStateExit is called on any state inside this state machine
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving any other sub-state sets AttackI to -1. Leaving the matching one turns off the
        // skill if it is still on.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI", -1);
            return;
        }
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
