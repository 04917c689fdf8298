/*
 * Calls SetFlyModel once the ToSky animator state has played through, at normalized time 1; it
 * sets no new state itself.
 */
using UnityEngine;

public class ToSkyFollowC : StateMachineBehaviour {
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.ToSky) return;
		if(stateInfo.normalizedTime >= 1){
			FollowC.self.SetFlyModel();
		}
	}
}
