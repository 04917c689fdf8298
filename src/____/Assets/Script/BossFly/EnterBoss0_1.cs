/*
 * Runs Boss0_1's entrance. It plays an entry sound, and when the Enter clip has played through
 * once it moves the boss to Idle and hands control back, undoing the locks Boss0_1 set on enable.
 */
using UnityEngine;
using ECST;

public class EnterBoss0_1 : StateMachineBehaviour
{
    private Boss0_1 target;
    public AudioClip enterAudio;
    public AudioClip enterReday;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null) target = animator.transform.parent.GetComponent<Boss0_1>();
        SoundEffectMgr.self.SetPlayEffectAC(enterAudio);
    }

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
            if (target.curStateType != Enemy.StateEnum.Enter) return;
            // Done once the clip has played through, since the state changes to Idle in the same
            // step.
            if (stateInfo.normalizedTime >= 1)
            {
                target.SetState(Enemy.StateEnum.Idle);
                target.GuangTouQiangAnimator.Play("Start");
				// Ends the entrance invincibility set in SubOnEnable.
				target.BeInvincible = false;
				Player.self.IsDisControl = false;
				if (FollowC.self) FollowC.self.IsStandBy = false;
                SoundEffectMgr.self.SetPlayEffectAC(enterReday);
                Data.self.beBtnDisable = false;
				// The door spans TheCameraZArea in z and ends 10 units ahead of the boss.
				CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 10) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 10));

            }
        }
    }
}
