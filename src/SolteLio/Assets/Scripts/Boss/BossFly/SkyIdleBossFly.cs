/*
 * While the flying boss is in SkyIdle, checks on every animator update and moves the boss to
 * SkyGas once the fly-shoot mode reports over and the boss is not flying in the sky. The boss
 * reference comes from the animator's parent on first use.
 */
using UnityEngine;

public class SkyIdleBossFly : StateMachineBehaviour
{
    private BossFly target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.SkyIdle)
        {
            return;
        }

        if (FlyShootModel.self.BeInFlyShootModelOver && !target.BeFlyInSky)
        {
            target.SetState(ObjectBase.StateEnum.SkyGas);
        }
    }
}
