/*
 * Sends the boss back to SkyMove once its hurt clip has played once. OnStateEnter only caches the
 * Virus on the animator's parent, and OnStateUpdate calls it when that cache is empty.
 */
using UnityEngine;


public class HurtVirus : StateMachineBehaviour
{
    Virus target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Hurt) {
            return;
        }
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(ObjectBase.StateEnum.SkyMove);
        }
    }

}
