/*
 * Plays the roar for a Monster3. On entry the looping dash sound stops. At 40% of the clip,
 * roraAudio plays once, roraeffect is shown and the camera shakes. After that, reaching the clip
 * end clears invincibility and returns the enemy to Idle.
 */
using UnityEngine;
public class RoarMonster3 : StateMachineBehaviour

{
    private Monster3 target;
    private bool isShaked;
    

    public AudioClip roraAudio;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Monster3>();

        // Reset on entry so each roar fires its effects again.
        isShaked = false;

        SoundEffectMgr.self.SetPlayloopAC(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Roar)
            return;

        // The end check sits in the else branch, so Idle can't be reached before the shake has
        // fired.
        if (!isShaked)
        {
            if (stateInfo.normalizedTime >= 0.4f)
            {
                isShaked = true;
                SoundEffectMgr.self.SetPlayEffectAC(roraAudio);
                target.roraeffect.gameObject.SetActive(true);
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
        }
        else if (stateInfo.normalizedTime >= 1.0f)
        {

            target.BeInvincible = false;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
