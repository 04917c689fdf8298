/*
 * Returns the boss from the hurt clip after one full play. The next state is Idle on the ground or
 * SkyIdle in the air, chosen by BeFlyInSky.
 */
using UnityEngine;

public class HurtBossFly : StateMachineBehaviour
{
    private BossFly target;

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

        if (target.curStateType != ObjectBase.StateEnum.Hurt)
            return;

        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(target.BeFlyInSky == false ? ObjectBase.StateEnum.Idle : ObjectBase.StateEnum.SkyIdle);
        }
    }
}
