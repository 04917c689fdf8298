/*
 * Roar before a charge. The enemy becomes invincible on entry. When the clip ends while the enemy
 * is still in Roar, it switches to MoveToAttack, which clears the invincibility once the boss is
 * in range.
 */
using UnityEngine;
public class RoarBoss_lpz : StateMachineBehaviour
{
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
        target.BeInvincible = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Roar)
            return;
        // normalizedTime reaches 1 at the end of the clip's first loop.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.MoveToAttack);
        }
    }
}
