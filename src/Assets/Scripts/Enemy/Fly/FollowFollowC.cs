/*
 * Drives the companion held in FollowC.self while it is in the Follow state. Each update it first
 * looks for an attack target. If no attack starts, it moves toward the follow position at a speed
 * that grows with the depth gap. Once that gap fits within one frame's step, it turns toward the
 * player.
 */
using UnityEngine;

public class FollowFollowC : StateMachineBehaviour {
	public float moveSpeed = 5;
	float speed;

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Acts only when FollowC's own state enum says Follow, so this animator state does nothing
		// while it lingers during a transition.
		if(FollowC.self.curStateType != FollowC.StateEnum.Follow) return;
		FollowC.self.FindAttackTarget();
		//根据跟随策略尝试进入攻击状态
		if(FollowC.self.EnterAttackState()){
			return;
		}
		//追随主角：
		speed = Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.GetFollowPos().z)/0.5f;
		if(speed <= moveSpeed){
			speed = moveSpeed;
		}
		FollowC.self.myTF.position = Vector3.MoveTowards (FollowC.self.myTF.position, FollowC.self.GetFollowPos (), speed * Tool.deltaTime);
		//当深度接近主角一定程度时,需要转向
		if(Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.GetFollowPos().z)<=speed*Tool.deltaTime){
			if(FollowC.self.player.isOnPlane){
				// On a plane it only rotates when facing against the player's forward (negative
				// dot product), and afterwards returns to Follow.
				if(Vector3.Dot(FollowC.self.myTF.forward, FollowC.self.player.myTF.forward) < 0){
					FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
						FollowC.self.SetState(FollowC.StateEnum.Follow);
					});
				}
			}else{
				// Off the plane it always rotates, and the callback chooses Follow or Stand by
				// whether the player is moving.
				FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{
					if(FollowC.self.player.isMove){
						FollowC.self.SetState(FollowC.StateEnum.Follow);
					}else{
						FollowC.self.SetState(FollowC.StateEnum.Stand);
					}
				});
			}
		}
	}
}
