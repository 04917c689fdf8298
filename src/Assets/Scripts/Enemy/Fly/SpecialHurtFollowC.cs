/*
 * Returns the companion from SpecialHurt to Stand after the current animator state has played
 * once, when normalized time reaches 1.
 */
using UnityEngine;

public class SpecialHurtFollowC: StateMachineBehaviour {
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.SpecialHurt) return;
		
		if(stateInfo.normalizedTime >= 1){
			FollowC.self.SetState(FollowC.StateEnum.Stand);
		}
	}
}
