/*
 * Finishes the follower's death once its clip has played: buttons come back, the body is hidden,
 * and the relive panel opens, or a message is logged on a direct start. isDead limits this to one
 * pass per entry.
 */
using UnityEngine;
public class DeadFollowC : StateMachineBehaviour
{
    private bool isDead;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isDead = false;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Dead)
        {
            return;
        }

        if (!isDead && stateInfo.normalizedTime >= 1f)
        {
            isDead = true;
            Data.self.beBtnDisable = false;
            FollowC.self.SetBody(false);
            if (!Data.self.isDirectStart)
            {
                PanelGameRelive.OpenPanel();
            }
            else
            {
                Debug.Log("飞机死了，重新开始吧！");
            }
        }
    }
}
