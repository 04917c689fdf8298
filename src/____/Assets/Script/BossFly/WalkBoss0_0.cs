/*
 * Walks Boss0_0 forward for a time worked out on entry, then ends the boss intro. The boss goes
 * idle and speaks, the boss camera turns off, the player and follower get control back, the boss
 * can take damage and a camera door is placed ahead of it.
 */
using UnityEngine;

public class WalkBoss0_0 : StateMachineBehaviour
{
	private Boss0_0 target;
	private float endWalkTm;
	public AudioClip XiongErSpeak;
	public float bossEndPosOfView=0.5f;

	//OnStateEnter 是当状态机开始过渡到状态时调用的.  
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) target = animator.transform.parent.GetComponent<Boss0_0>();
		// Time is distance over speed: boss z 60, player z 10, TheCameraZArea 40 and
		// bossEndPosOfView 0.5 give |60 - 10 - 20| = 30, and MoveSpeed 5 makes 6 seconds.
		float walkTm = Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed;
		endWalkTm = walkTm + Tool.time;
		SoundEffectMgr.self.SetPlaySpeakAC(target.WalkAudioClip);
	}

	//OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
			OnStateEnter(animator, stateInfo, layerIndex);
		else
		{
			if (target.curStateType != Enemy.StateEnum.Walk) return;
			// The walk ends on elapsed time, not on the position reached.
			if (Tool.time >= endWalkTm)
			{
				target.SetState(Enemy.StateEnum.Idle);
				SoundEffectMgr.self.SetPlayEffectAC(XiongErSpeak);
				target.BossCamera.gameObject.SetActive(false);
				Data.self.BeBossComeCamera = false;
				Player.self.IsDisControl = false;
				if (FollowC.self) FollowC.self.IsStandBy = false;
				if (!Data.self.isDirectStart)
					GamePanel.self.SetShowBossStart(false);
				Data.self.beBtnDisable = false;
				target.BeInvincible = false;
				CameraMgr.self.SetDoor(false, target.myTF.position+new Vector3(0,0,15)- new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15));
			}
			else
			{
				// Moves along the boss's local forward axis at MoveSpeed units per second.
				target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
			}
		}
	}
}
