/*
 * Plays the taunt. Whether the boss had just crossed the sky threshold is captured on entry from
 * beProvacation. The taunt sound plays once, early in the clip. At the end the boss either locks
 * everything and starts LandGas, or unlocks the player and returns to Idle.
 */
using UnityEngine;

public class ProvocationBossFly : StateMachineBehaviour
{
    private BossFly target;
    public AudioClip provocationAC;
    private bool isLandGas;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        // It is captured here because the update clears beProvacation after the sound, and the end
        // of the clip still needs the original value.
        isLandGas = target.beProvacation;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Provocation)
            return;

        // Because of the else-if, the end step waits until the sound branch has cleared the flag,
        // so the sound always plays before the state changes.
        if (target.beProvacation && stateInfo.normalizedTime >= 0.1f)
        {
            target.beProvacation = false;
            SoundEffectMgr.self.SetPlayEffectAC(provocationAC);
        }
        else if (stateInfo.normalizedTime >= 1)
        {
            if (isLandGas)
            {
                Data.self.beBtnDisable = true;
                target.BeInvincible = true;
                Player.self.IsDisControl = true;
                target.SetState(BossFly.StateEnum.LandGas);
            }
            else
            {
                if (FollowC.self)
                    FollowC.self.IsStandBy = false;
                if (!Data.self.isDirectStart)
                    GamePanel.self.SetShowBossStart(false);
                Data.self.beBtnDisable = false;
                target.BeInvincible = false;
                target.SetState(BossFly.StateEnum.Idle);
            }

        }
    }

}
