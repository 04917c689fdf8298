/*
 * Idle state of the lpz boss. On each update, once attackCD is zero or less, it asks the enemy to
 * pick an attack index and branches on the result.
 */
using UnityEngine;

public class IdleBOSS_lpz : StateMachineBehaviour
{
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle)
            return;
        if (target.attackCD <= 0)
        {
            // Index 0 sets the Attack animator parameter directly. Index 1 goes through Roar,
            // which leads to MoveToAttack. Any other index goes to Laugh, which leads to Up.
            target.GetAttackI();
            if (target.curAttackI == 0)
                target.SetAnimParam(Enemy.StateEnum.Attack);
            else if (target.curAttackI == 1)
                target.SetState(Enemy.StateEnum.Roar);
            else
                target.SetState(Enemy.StateEnum.Laugh);
        }
    }
}
