/*
 * On each Hurt entry, tells ThreePigMgr to play the hurt show. When the clip finishes while the
 * boss is still in Hurt, the boss goes to Attack with skill index 0 instead of Idle.
 */
using UnityEngine;

public class HurtBossShoePig : StateMachineBehaviour 
{
    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
        target.threePigMgr.SetHurt();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Hurt)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.curAttackI = 0;
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
