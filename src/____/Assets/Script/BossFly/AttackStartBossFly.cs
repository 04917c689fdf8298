/*
 * Runs the wind-up before a BossFly attack. For start variant 1 it also drives the gas event
 * alongside the clip, and when the clip finishes it chooses the attack that begins the sequence.
 */
using UnityEngine;

public class AttackStartBossFly : StateMachineBehaviour
{
    protected BossFly target;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null) target = animator.transform.parent.GetComponent<BossFly>();
		if (target.curStartI == 1 && target.gasEvent != null)
		{
			target.gasEvent.SetInit();
		}
	}

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
            if (target.curStateType != ObjectBase.StateEnum.AttackStart) return;
            if (target.curStartI == 1 && target.gasEvent != null)
            {
                target.gasEvent.UpdateAnima(stateInfo);
            }
            if (stateInfo.normalizedTime >= 1)
            {
                // A curStartI of 0 starts at attack 0, which chains into attack 1, and any other
                // value starts at attack 2, which ends in AttackEnd.
                target.curAttackI = target.curStartI == 0 ? 0 : 2;
                target.SetState(ObjectBase.StateEnum.Attack);
            }
        }
    }
}
