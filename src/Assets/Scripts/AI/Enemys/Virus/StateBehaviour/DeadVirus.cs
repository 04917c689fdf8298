/*
 * Plays the boss death: entry resets the deadEvent animation, each Dead frame advances it with the
 * clip's progress, and when the clip first reaches its end SetDead runs.
 */
using UnityEngine;
using LSDK.Sound;

public class DeadVirus : StateMachineBehaviour
{
    private Virus target;
    private bool isDead;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        target.deadEvent.SetInit();//初始化播放死亡动画
        isDead = false;
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Dead)
        {
            return;
        }
        if (target.deadEvent)
        {
            target.deadEvent.UpdateAnima(stateInfo);
        }
       
        // isDead keeps this to one call per entry, since normalizedTime stays at or above 1 on
        // later frames.
        if (!isDead&&stateInfo.normalizedTime >= 1)
        {
            isDead = true;
            //播放死亡
            target.SetDead();
        }
	}
}
