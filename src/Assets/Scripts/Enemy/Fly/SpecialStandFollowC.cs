/*
 * Ends SpecialStand after the current animator state has played once (normalized time 1) and
 * returns the companion to Follow.
 */
using UnityEngine;

public class SpecialStandFollowC: StateMachineBehaviour {
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.SpecialStand) return;
		
		if(stateInfo.normalizedTime >= 1){
			FollowC.self.SetState(FollowC.StateEnum.Follow);
		}
	}
}
