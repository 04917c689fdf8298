/*
 * Waits in Boss0_1's idle state and starts the next attack when its cooldown runs out.
 */
using UnityEngine;
using ECST;

public class IdleBoss0_1 : StateMachineBehaviour
{
    private Boss0_1 target;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null) target = animator.transform.parent.GetComponent<Boss0_1>();
    }

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
            // Skipped once HP is gone, so no attack starts during the delay before death.
            if (target.curStateType != Enemy.StateEnum.Idle || target.curHp <= 0) return;
			if (target.attackCD <= 0)			//到了发起攻击
			{
				// Counted before entering Attack, because GetAttackI compares this count with the
				// config's repeatTimes.
				target.curAttackTimes++;
				target.SetState(Enemy.StateEnum.Attack);
			}
		}
	}
}
