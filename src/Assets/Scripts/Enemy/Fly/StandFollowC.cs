/*
 * Runs the Stand state. Each update first checks the player's depth distance and a camera test. It
 * then tries to attack, then follows a moving player. After timeChangeToSpecial seconds with a
 * still player, it switches to SpecialStand.
 */
using UnityEngine;

public class StandFollowC : StateMachineBehaviour {
	public float timeChangeToSpecial;
	float changeTm;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (FollowC.self == null) {
			return;
		}
		// Deadline counted from entry; for example, timeChangeToSpecial 3 entered at 10 switches
		// at 13 if the player stays still.
		changeTm = timeChangeToSpecial + Tool.time;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self == null){
			return;
		}
		// Also idles while bePlayerInSkill is set, skipping every check below.
		if(FollowC.self.curStateType != FollowC.StateEnum.Stand || FollowC.self.bePlayerInSkill){
			return;
		}
		if(CheckPlayer()){
			return;
		}
		FollowC.self.FindAttackTarget();
		//根据跟随策略尝试进入攻击状态
		if(FollowC.self.EnterAttackState()){
			return;
		}
		if(FollowC.self.player.isMove){
			FollowC.self.SetState(FollowC.StateEnum.Follow);
		}else{
			if(Tool.time >= changeTm){
				FollowC.self.SetState(FollowC.StateEnum.SpecialStand);
			}
		}
	}

	bool CheckPlayer(){
		if(!FollowC.self.player){
			return false;
		}
		//判断与主角距离大于一定深度:
		if(Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.player.myTF.position.z) >= FollowC.self.LockSceneDis
		   || !Tool.CheckIsOutOfCamera(FollowC.self.myTF.position, 2)){
			// Clears the shoot target before turning, so the MoveToPlayer leg starts without one.
			FollowC.self.existShootBiont = null;
			FollowC.self.SetRotate(FollowC.self.player.myTF.position, ()=>{FollowC.self.SetState(FollowC.StateEnum.MoveToPlayer);});
			return true;
		}
		return false;
	}
}
