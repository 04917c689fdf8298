/*
 * Plays the boss's happy reaction: entry picks a clip from happyACs by curHappyI, and when the
 * clip ends the boss returns to SkyMove or starts attack 2.
 */
using UnityEngine;
using LSDK.Sound;

public class HappyVirus : StateMachineBehaviour
{
    Virus target;

    /// <summary>
    /// Needs a clip for every happy index that Virus.PathControl can store.
    /// </summary>
    public AudioClip[] happyACs;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Virus>();
		}
        SoundEffectMgr.self.SetPlayEffectAC(happyACs[target.curHappyI]);
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator,stateInfo,layerIndex);
			return;
		}

        if (target.curStateType != ObjectBase.StateEnum.Happy)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1f)
        {
            // In the teaching flow, where PathControl also turns AttackStart into Happy, no attack
            // follows.
            if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill)
            {
                target.SetState(ObjectBase.StateEnum.SkyMove);
            }else
            {
                target.curAttackI = 2;
                target.SetState(ObjectBase.StateEnum.Attack);
            }
        }
	}
}
