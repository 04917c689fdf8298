/*
 * Eye enemy with an array of NormalSkill attacks, plus the animator attack behaviours for it and
 * for EliteEyeEnemy, which run the same steps. Entering the attack state activates the skill
 * object at curAttackI. Each update sets animator speed from that skill's SkillAnimSpeed curve
 * over normalized time. When the skill object turns itself off, speed returns to 1 and the enemy
 * goes back to Idle. Leaving the state hides a skill that is still active.
 */
using LSDK;
using UnityEngine;
using DG.Tweening;

public class EyeEnemy : SpecialEnemy
{
    public NormalSkill[] attacks;
    
    /// <summary>
    /// True only in Attack state with the animator in the clip for the current attack; for example,
    /// curAttackI 2 needs a state named Attack2.
    /// </summary>
    public override bool GetIsCanUpdate()
    {
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
}
public class AttackEyeEnemy : StateMachineBehaviour
{
    private EyeEnemy target;
    private NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EyeEnemy>();
        }

        // curAttackI must be a valid index into attacks before this state is entered.
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=ObjectBase.StateEnum.Attack)
        {
            return;
        }

        // Speed is driven only while it is above zero, so once it reaches 0 it stays 0 until the
        // reset below.
        if (animator.speed > 0f)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        // The skill deactivating itself, not the clip length, marks the end of the attack.
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1f;
            target.SetState(ObjectBase.StateEnum.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack != null)
        {
            if (attack.gameObject.activeSelf)
            {
                attack.gameObject.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Same steps as AttackEyeEnemy, bound to EliteEyeEnemy and its attacks.
/// </summary>
public class AttackEliteEyeEnemy : StateMachineBehaviour
{
    private EliteEyeEnemy target;
    private NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EliteEyeEnemy>();
        }

        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=ObjectBase.StateEnum.Attack)
        {
            return;
        }

        if (animator.speed > 0f)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1f;
            target.SetState(ObjectBase.StateEnum.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack != null)
        {
            if (attack.gameObject.activeSelf)
            {
                attack.gameObject.SetActive(false);
            }
        }
    }
}
