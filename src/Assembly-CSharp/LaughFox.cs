/*
 * Ends the Laugh state of an Enemy, which Monster5.SetLaugh starts, by returning it to Idle once
 * the clip has played through.
 */
using UnityEngine;

public class LaughFox : StateMachineBehaviour
{

    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Unless the logical state is still Laugh, nothing happens, so a state set elsewhere
        // during the clip is not overwritten.
        if (target.curStateType != Enemy.StateEnum.Laugh) return;
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
