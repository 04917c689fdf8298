/*
 * Plays the boss's post-attack clip through once, then sends the boss to SkyMove and lets its move
 * path run again on exit.
 */
using UnityEngine;

public class AttackEndBossFly : StateMachineBehaviour
{
    private BossFly target;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null) target = animator.transform.parent.GetComponent<BossFly>();
    }

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
            if (target.curStateType != ObjectBase.StateEnum.AttackEnd) return;
			// normalizedTime reaches 1 when the clip has played through once.
			if (stateInfo.normalizedTime >= 1)
                target.SetState(ObjectBase.StateEnum.SkyMove);
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		// Unlike the attack state's exit, this resumes path movement whatever state comes next.
		target.movePathControl.SetStop(false);
	}
}
