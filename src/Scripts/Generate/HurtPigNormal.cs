/*
 * Runs the optional hurtEvent: SetInit on entry and UpdateAnima every frame. At clip end the enemy
 * goes to GoToDead if curHp is zero or below, otherwise back to Idle.
 */
using UnityEngine;
public class HurtPigNormal : StateMachineBehaviour
{
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

        if (target.hurtEvent)
            target.hurtEvent.SetInit();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Hurt)
            return;
        if (target.hurtEvent)
            target.hurtEvent.UpdateAnima(stateInfo);

        if (stateInfo.normalizedTime >= 1.0f)
        {
            // Death is decided only at clip end, so the full hurt animation plays even after a
            // killing blow.
            if (target.curHp <= 0)
            {
                target.GoToDead();
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
