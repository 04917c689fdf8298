/*
 * Brings the companion back along z toward the player's follow position in the MoveToPlayer state.
 * It re-decides its direction at most once per thinkCD seconds. When the depth gap fits within one
 * frame's step, it rotates toward the player and resumes Follow.
 */
using UnityEngine;

public class MoveToPlayerFollowC : StateMachineBehaviour {
	const float thinkCD = 1;
	public float moveSpeed;
	float thinkTm;
	bool isToLeft;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The first direction compares against the player's z, while later re-decisions compare
		// against GetFollowPos().z.
		isToLeft = FollowC.self.player.myTF.position.z < FollowC.self.myTF.position.z;
		thinkTm = thinkCD+Tool.time;
	}
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToPlayer) return;
		//向主角移动:
		if(Mathf.Abs(FollowC.self.myTF.position.z-FollowC.self.GetFollowPos().z)<=moveSpeed*Tool.deltaTime){
			FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{FollowC.self.SetState(FollowC.StateEnum.Follow);});
		}else{
			// Limits heading changes to one per thinkCD seconds, so overshooting the target cannot
			// flip the direction every frame.
			if(Tool.time >= thinkTm){
				thinkTm = thinkCD+Tool.time;
				isToLeft = FollowC.self.GetFollowPos().z < FollowC.self.myTF.position.z;
			}
			// Moves purely along world z, back for a lower target z and forward for a higher one,
			// whatever the current rotation.
			FollowC.self.myTF.Translate((isToLeft ? Vector3.back : Vector3.forward)*moveSpeed*Tool.deltaTime, Space.World);
		}
	}
}
