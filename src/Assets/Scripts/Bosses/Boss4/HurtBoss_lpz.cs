/*
 * Hurt reaction of the lpz boss. It resets the optional hurtEvent on entry and updates it from the
 * animator state each frame. At the end of the clip, the boss goes to death if its HP is gone.
 * Otherwise it goes Back when it sits at least 1 unit below stayPos in z, and Idle when it does
 * not.
 */
using UnityEngine;

public class HurtBoss_lpz : StateMachineBehaviour
{
    private BOSS_lpz target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
        if (target.hurtEvent)
            target.hurtEvent.SetInit();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Hurt)
            return;
        if (target.hurtEvent)
            target.hurtEvent.UpdateAnima(stateInfo);
        if (stateInfo.normalizedTime >= 1)
        {
            if (target.curHp <= 0)
                target.GoToDead();
            else
            {
                // For example, with stayPos.z at 50, a boss at 48.5 gives 1.5 and goes Back, while
                // a boss at 49.5 gives 0.5 and goes Idle.
                if (target.stayPos.z - target.myTF.position.z >= 1)
                    target.SetState(Enemy.StateEnum.Back);
                else
                    target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
