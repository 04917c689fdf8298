/*
 * Runs the Explode state of a Monster2. On entry the monster becomes invincible, plays dyingaudio
 * and shows deadPreEffect. When the clip completes, BomSelf deals the blast damage and deactivates
 * the monster, which also deactivates this animator.
 */
using UnityEngine;

public class ExplodeExplodeMouse : StateMachineBehaviour
{
    private Monster2 target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster2>();
        }
        target.BeInvincible = true;
        SoundEffectMgr.self.SetPlayEffectAC(target.dyingaudio);

        if (target.deadPreEffect)
        {
            target.deadPreEffect.SetActive(true);
        }
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Explode) return;
        if (stateInfo.normalizedTime >= 1)
        {
            target.BomSelf();
        }
    }
}
