/*
 * Each time the state is entered, plays the transform sound and calls HideArmAndLeg(false) on the
 * flying boss. While the boss is in Transform, it switches the boss to Provocation once the clip
 * has played through.
 */
using UnityEngine;

public class TransformBossFly : StateMachineBehaviour 
{
    private BossFly target;
    public AudioClip transformAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
        SoundEffectMgr.self.SetPlayEffectAC(transformAC);
        target.HideArmAndLeg(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Rerunning OnStateEnter here also replays the sound and the HideArmAndLeg call.
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Transform)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(ObjectBase.StateEnum.Provocation);
        }
    }
}
