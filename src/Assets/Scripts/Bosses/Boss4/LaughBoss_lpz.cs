/*
 * Laugh before the jump. On entry the enemy becomes invincible and the laugh clip plays. When the
 * clip ends, it switches to Up. Invincibility stays on until LandUpBoss_lpz clears it.
 */
using UnityEngine;

public class LaughBoss_lpz : StateMachineBehaviour
{
    private Enemy target;
    public AudioClip laughAC;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
        target.BeInvincible = true;
        SoundEffectMgr.self.SetPlaySpeakAC(laughAC);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Laugh)
            return;
        if (stateInfo.normalizedTime >= 1)
        {
           target.SetState(Enemy.StateEnum.Up);
        }
    }
}
