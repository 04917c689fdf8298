/*
 * While the pig boss is in Dead, calls SetOverDead on every update once the death clip has reached
 * its end. SetOverDead's own check on the car makes its effect happen only once.
 */
using UnityEngine;

public class DeadBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetOverDead();
        }
    }
}
