/*
 * Turns the companion toward FollowC.self.rotateTarget during the Rotate state. For rotateTm
 * seconds it eases toward the target with Slerp. After that it snaps to the target rotation and
 * invokes actionAfterRotate if one is set.
 */
using UnityEngine;

public class RotateFollowC : StateMachineBehaviour {
	const float rotateTm = 0.7f;
	public float rotateSpeed;
	float endRotateTm;
	Quaternion targetQua;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Vector3 selfDir = FollowC.self.rotateTarget - FollowC.self.myTF.position;
		// Zeroing x and y keeps only the z offset, so the result faces either straight along world
		// +z or -z.
		selfDir.x = 0;
		selfDir.y = 0;
		targetQua = Quaternion.LookRotation(selfDir);
		endRotateTm = rotateTm+Tool.time;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.Rotate) return;
		// Past the deadline, the snap and callback repeat each update for as long as the state
		// stays Rotate.
		if(Tool.time >= endRotateTm){
			FollowC.self.myTF.rotation = targetQua;
			if(FollowC.self.actionAfterRotate != null){
				FollowC.self.actionAfterRotate();
			}
		}else{
			// A fixed factor of rotateSpeed times deltaTime against the current rotation gives an
			// easing approach; any remaining angle is closed by the snap at the deadline.
			FollowC.self.myTF.rotation = Quaternion.Slerp(FollowC.self.myTF.rotation, targetQua, rotateSpeed * Tool.deltaTime);
		}
	}
}
