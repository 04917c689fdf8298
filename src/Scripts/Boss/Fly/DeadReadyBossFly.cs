/*
 * Chains the three dying clips through the DeadReadyI animator integer and then calls
 * BossFly.SetDead. DeadReady1 and DeadReady3 move on after one play, while DeadReady2 waits until
 * its normalized time reaches DeadReadyLoops.
 */
using UnityEngine;

public class DeadReadyBossFly : StateMachineBehaviour
{
    private BossFly target;
    private bool beDead = false;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.DeadReady)
            return;

        if (stateInfo.IsName("DeadReady1") && stateInfo.normalizedTime >= 1f)
        {
            animator.SetInteger("DeadReadyI", 1);
        }
        else if (stateInfo.IsName("DeadReady2") && stateInfo.normalizedTime >= target.DeadReadyLoops)
        {
            animator.SetInteger("DeadReadyI", 2);
            // Clearing beDead here re-arms the one-shot SetDead call. DeadReady3 sets it before
            // calling SetDead, so that clip cannot trigger it twice while it keeps updating.
            beDead = false;
        }
        else if (stateInfo.IsName("DeadReady3") && stateInfo.normalizedTime >= 1f && !beDead)
        {
            beDead = true;
            animator.SetInteger("DeadReadyI", 0);
            target.SetDead();
        }
    }
}
