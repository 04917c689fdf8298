/*
 * Drives the boss's attack state. On entry it finds the Virus on the animator's parent and
 * switches on the skill chosen by curAttackI. Each frame that skill's speed curve sets the clip
 * speed, and once the skill object turns itself off the boss goes back to SkyMove. On exit the
 * skill is hidden and path movement resumes.
 */
using UnityEngine;


public class AttackVirus : StateMachineBehaviour
{

	Virus target;
	NormalSkill attack;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Virus>();
		}
		attack = target.attacks[target.curAttackI];
		attack.gameObject .SetActive (true);
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator,stateInfo,layerIndex);
			return;
		}
        if (target.curStateType != ObjectBase.StateEnum.Attack)
        {
            return;
        }

        // A speed of zero is left alone, so an animator paused elsewhere is not restarted by the
        // curve.
        if (animator.speed > 0)
        {
                animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime); 
        }
		if (!attack.gameObject.activeSelf)
		{
            animator.speed =1f;
			target.SetState(ObjectBase.StateEnum.SkyMove);
		}
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (attack.gameObject.activeSelf)
		{
            attack.gameObject.SetActive(false);
		}
        // Movement stays stopped when the next state is another Attack or AttackEnd.
        if (target.movePathControl && target.curStateType != ObjectBase.StateEnum.Attack && target.curStateType != ObjectBase.StateEnum.AttackEnd)
        {
            target.movePathControl.SetStop(false);
        }
	}
}
