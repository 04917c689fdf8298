/*
 * Drives a BossFly's attack animation state. On entry it switches on the NormalSkill chosen by
 * curAttackI. Each frame it scales animator speed by that skill's curve, and once the skill object
 * is inactive it picks the next state: attack 0 chains into attack 1, attack 1 leads to SkyMove
 * and attack 2 leads to AttackEnd. On exit it hides the skill and the throw effect.
 */
using UnityEngine;

public class AttackBossFly : StateMachineBehaviour
{
    private BossFly target;
    private NormalSkill attack;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The Animator sits on a child of the BossFly object, so the boss is looked up on the
        // parent once and cached.
        if (target == null) target = animator.transform.parent.GetComponent<BossFly>();
        attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);
    }

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
			if (target.curStateType != ObjectBase.StateEnum.Attack) return;
            // The skill's curve sets speed over the clip's progress, and a speed of 0 is left
            // alone.
            if (animator.speed > 0) animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
            // An inactive skill object marks the current attack as finished.
            if (!attack.gameObject.activeSelf)
            {
                animator.speed = 1;
                if (target.curAttackI == 0)
                {
                    target.curAttackI = 1;
                    target.SetState(ObjectBase.StateEnum.Attack);
                }
                else if (target.curAttackI == 1)
                    target.SetState(ObjectBase.StateEnum.SkyMove);
                else if (target.curAttackI == 2)
                    target.SetState(ObjectBase.StateEnum.AttackEnd);
            }
        }
    }
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (attack.gameObject.activeSelf) attack.gameObject.SetActive(false);
		target.AttackBackThrowAni.gameObject.SetActive(false);

		// Path movement resumes only when the boss leaves for a state other than Attack or
		// AttackEnd, so it stays stopped through a chained attack.
		if (target.movePathControl && target.curStateType != BossFly.StateEnum.Attack && target.curStateType != BossFly.StateEnum.AttackEnd) target.movePathControl.SetStop(false);
	}
}
