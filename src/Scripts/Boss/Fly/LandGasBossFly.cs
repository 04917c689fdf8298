/*
 * Plays the ground gas clip before lift-off. Each update passes the clip's progress to the boss's
 * gasEvent. At 60% it plays the gas sound once; at the end it plays toSkyAC, switches to LandSky,
 * turns off gravity and takes control from the player.
 */
using UnityEngine;

public class LandGasBossFly : StateMachineBehaviour
{
    private BossFly target;
    private bool isPlaySound;
    public AudioClip toSkyAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        isPlaySound = false;
        target.gasEvent.SetInit();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.LandGas)
            return;
        if (target.gasEvent)
            target.gasEvent.UpdateAnima(stateInfo);

        // The two steps are an if/else, so on the frame the gas sound fires the end step is
        // skipped even if the clip is already done; it runs on the next update.
        if (!isPlaySound && stateInfo.normalizedTime >= 0.6f)
        {
            isPlaySound = true;
            SoundEffectMgr.self.SetPlayEffectAC(target.GasAudioClip);
        }
        else if (stateInfo.normalizedTime >= 1f)
        {
            SoundEffectMgr.self.SetPlayEffectAC(toSkyAC);
            target.SetState(ObjectBase.StateEnum.LandSky);
            target.myRigidbody.useGravity = false;
            Player.self.IsDisControl = true;
        }
    }
}
