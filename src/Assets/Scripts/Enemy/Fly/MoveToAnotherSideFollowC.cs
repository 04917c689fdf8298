/*
 * Handles the MoveToAnotherSide state. On entry it fixes a depth distance. Each update it moves
 * the companion along its facing while the z gap to the shoot target is below that distance. Once
 * the gap reaches it, the companion rotates toward the target and hands over to AttackStay.
 */
using UnityEngine;

public class MoveToAnotherSideFollowC : StateMachineBehaviour {
	public float moveSpeed;
	float disZ;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Half of CanAttackDis plus the height difference to the target. For example, CanAttackDis
		// 10, own y 3 and target y 1 give (10+3-1)/2 = 6. It is fixed on entry, so later height
		// changes don't alter it.
		disZ = (FollowC.self.CanAttackDis+FollowC.self.myTF.position.y-FollowC.self.existShootBiont.myTF.position.y)/2;
	}
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToAnotherSide) return;
		
		// A missing or dead target ends the manoeuvre and sends the companion back to Follow
		// before any movement.
		if(FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead){
			FollowC.self.SetState(FollowC.StateEnum.Follow);
			return;
		}
		
		//靠近目标:
		if(Mathf.Abs(FollowC.self.myTF.position.z-FollowC.self.existShootBiont.myTF.position.z)>=disZ){
			FollowC.self.SetRotate(FollowC.self.existShootBiont.myTF.position, ()=>{
				FollowC.self.SetState(FollowC.StateEnum.AttackStay);
			});
		}else{
			// Moves in world space along the current facing; the rotation to face the target
			// happens only in the branch above.
			FollowC.self.myTF.Translate(FollowC.self.myTF.forward*moveSpeed*Tool.deltaTime, Space.World);
		}
	}
}
