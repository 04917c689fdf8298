/*
 * Starts Monster6's entry. It stops the looping sound, plays jumpAudio, sets isEnter, swaps the
 * movement effect for the entry effect and shows the body. When the clip ends it clears
 * invincibility and goes Idle.
 */
using UnityEngine;
public class EnterMonster6: StateMachineBehaviour
{
    private Monster6 target;
    public AudioClip jumpAudio;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Monster6>();

        SoundEffectMgr.self.SetPlayloopAC(false);
        SoundEffectMgr.self.SetPlayEffectAC(jumpAudio);
        // With isEnter set, WalkMonster6 goes Idle on reaching the target instead of returning to
        // Enter.
        target.isEnter = true;

        if (target.yidongeffect)
            target.yidongeffect.SetActive(false);

        if (target.entereffect)
            target.entereffect.SetActive(true);

        target.body.gameObject.SetActive(true);
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Enter)
            return;

        if (stateInfo.normalizedTime >= 1.0f)
        {

            // Clears the invincibility that SubOnEnable set on Monster6.
            target.BeInvincible = false;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
