/*
 * Passes the death clip's progress to the boss's deadEvent. The event is reset when the state is
 * entered and advanced on each update while the boss is in the Dead state. The BossFly is found
 * once on the animator's parent.
 */
using UnityEngine;

public class DeadBossFly : StateMachineBehaviour
{
    private BossFly target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        target.deadEvent.SetInit();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Dead)
            return;

        if (target.deadEvent)
            target.deadEvent.UpdateAnima(stateInfo);
    }
}
