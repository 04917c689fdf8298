/*
 * Runs one boss attack. On entry it activates the NormalSkill at the enemy's current attack index.
 * While in Attack, it drives the animator speed from that skill's curve. Once the skill object has
 * turned itself off, it restores speed 1 and moves to Idle after attack 0 or Back after attack 1.
 */
using UnityEngine;

public class AttackBoss_lpz : StateMachineBehaviour
{
    

    private Enemy target;
    private NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
        // curAttackI must be a valid index into attacks when the state is entered. It is chosen
        // before the animator reaches Attack.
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
        if (target.curStateType != Enemy.StateEnum.Attack)
            return;
        // Speed is only sampled from the curve while it is positive, so an animator paused at
        // speed 0 stays paused.
        if (animator.speed > 0)
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        // The skill deactivating marks the end of the attack. For indices other than 0 and 1, the
        // state is not changed here.
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1;
            if (target.curAttackI == 0)
                target.SetState(Enemy.StateEnum.Idle);
            else if (target.curAttackI == 1)
                target.SetState(Enemy.StateEnum.Back);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If the state is left before the skill finishes, the skill object is switched off here so
        // that it does not keep running.
        if (attack != null && attack.gameObject.activeSelf)
            attack.gameObject.SetActive(false);
    }

}
