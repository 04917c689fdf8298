/*
 * Moves the companion toward its shoot target in the MoveToAttack state. It switches to AttackStay
 * once the z gap is within CanAttackDis. It returns to Follow if the target is gone or a time
 * budget set on entry runs out.
 */
using UnityEngine;

public class MoveToAttackFollowC: StateMachineBehaviour {
	public float toAttackSpeed;
	float distanceToEnemy;
	float moveTm = 5;//最大移动时间
	/// <summary>
	/// Absolute Tool.time deadline set on entry as now plus moveTm; for example, entering at 12
	/// gives 17.
	/// </summary>
	float endMoveTm;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		endMoveTm = moveTm+Tool.time;
	}
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(FollowC.self.curStateType != FollowC.StateEnum.MoveToAttack) return;
		//执行完成条件：到达可攻击距离内， 或者目标消失， 或者尝试移动了足够长的时间；
		if(FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead){//目标消失
			FollowC.self.SetState(FollowC.StateEnum.Follow);
			return;
		}
		distanceToEnemy = Mathf.Abs(FollowC.self.myTF.position.z - FollowC.self.existShootBiont.myTF.position.z);
		if(distanceToEnemy <= FollowC.self.CanAttackDis){//以到达可攻击距离内
			FollowC.self.SetState(FollowC.StateEnum.AttackStay);
		}else{
			//到达一定移动距离用时消失后, 且目标尚存在
			FollowC.self.myTF.Translate(Vector3.forward*toAttackSpeed*Tool.deltaTime);
			if(Tool.time >= endMoveTm) {//尝试移动了足够长的时间
				FollowC.self.SetState(FollowC.StateEnum.Follow);
			}
		}
	}
}
