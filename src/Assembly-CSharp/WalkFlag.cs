/*
 * Walk state for flag monsters. When the shared loop source is idle and the monster is on screen,
 * walkAudio starts. A main monster plays haiChongSing once per entry when on screen and no story
 * dialog is open. A main monster, or a follower whose captain has dissolved, becomes hittable and
 * walks until its target is in reach, then goes Idle; it also goes Idle when the target is missing
 * or dead. Other followers march while their captain walks.
 */
using UnityEngine;

public class WalkFlag : StateMachineBehaviour
{
    private MonsterFlag target;
    private bool isSinged;

    public AudioClip haiChongSing;
    public AudioClip walkAudio;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MonsterFlag>();
        }
        // The reset lets the song play again on each entry into Walk.
        isSinged = false;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk) return;

        // The loop source is shared with the Monster2 countdown, so walking audio never replaces a
        // sound that is already looping.
        if (!SoundEffectMgr.self.loopaudio.isPlaying)
        {
            if (CameraMgr.self.IsInCameraView(target.myTF.position.z))
            {
                if (walkAudio)
                    SoundEffectMgr.self.SetPlayloopAC(walkAudio);
            }
        }
        
        if (target.isMainFlgMonster && !isSinged)
        {
            if (CameraMgr.self.IsInCameraView(target.myTF.position.z))
            {
                // With a dialog open, isSinged stays false and the song is tried again next frame.
                if (!PanelStoryDialog.bePanelActive())
                {
                    isSinged = true;
                    if (haiChongSing)
                        SoundEffectMgr.self.SetPlayEffectAC(haiChongSing);
                }
            }
        }

        if (target.isMainFlgMonster || target.captain.isDissolve)
        {
            target.BeInvincible = false;
            // The blend value drops to 0 once the captain has dissolved.
            if (!target.isMainFlgMonster)
                animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);
            if (target.attackTargetObj == null || target.attackTargetObj.isDead)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
            else
            {
                if (target.attackTargetObj != null)
                {
                    var curPlayerPos = target.myTF.position;
                    // This is the same z reach test as IdleFlag. In reach, the monster goes Idle,
                    // and IdleFlag attacks once attackCD is spent.
                    if (Mathf.Abs(curPlayerPos.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth
                        ||
                        Mathf.Abs(Mathf.Abs(curPlayerPos.z - target.attackTargetObj.myTF.position.z) -
                                  target.attackTargetObj.myTFWidth) < target.canAttackDis)
                    {
                        target.SetState(Enemy.StateEnum.Idle);
                    }
                    else
                    {
                        // Translate uses local space, so the monster moves along its own facing.
                        target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
                    }
                }
                else
                {
                    target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
                }
            }
        }
        else
        {
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            // A follower takes its step first, so it stops one step after the frame in which its
            // captain leaves Walk.
            if (target.captain.curStateType != Enemy.StateEnum.Walk)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
