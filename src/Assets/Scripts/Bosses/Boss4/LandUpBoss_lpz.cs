/*
 * Recovery after the lpz boss lands. When the LandUp clip ends, it restores the gravity and shadow
 * that UpBoss_lpz turned off and the vulnerability removed in Laugh. It also clears isInSky and
 * sends the boss Back toward stayPos.
 */
using UnityEngine;

public class LandUpBoss_lpz : StateMachineBehaviour
{
    private BOSS_lpz target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.LandUp)
            return;
        if (stateInfo.normalizedTime >= 1)
        {
            target.isInSky = false;
            target.myRigidbody.useGravity = true;
            target.BeInvincible = false;
            target.shadowTF.gameObject.SetActive(true);
            target.SetState(Enemy.StateEnum.Back);
        }
    }
}
