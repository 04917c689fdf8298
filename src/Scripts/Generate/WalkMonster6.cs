/*
 * Moves a Monster6 toward its attack target in the Walk state and keeps the walk loop sound
 * playing. With no live target it goes Idle. On reaching the target it goes to Enter the first
 * time, and to Idle once isEnter is set. The movement effect is shown on entry only before the
 * monster has entered.
 */
using UnityEngine;

public class WalkMonster6:StateMachineBehaviour
{
    private Monster6 target;

    public AudioClip walkAudio;

    

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Monster6>();


        // After entry the movement effect stays off, since EnterMonster6 turned it off.
        if (!target.isEnter)
        {
            target.yidongeffect.gameObject.SetActive(true);
        }
    }

    


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
            return;


        // Restarts the loop only when the shared loop source is silent, so the sound isn't
        // restarted every frame.
        if (!SoundEffectMgr.self.loopaudio.isPlaying)
        {
            SoundEffectMgr.self.SetPlayloopAC(walkAudio);
        }
        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            // Same reach test as IdlePigNormal: the z gap within the target width, or the gap
            // minus the width under canAttackDis in absolute value.
            if ((target.attackTargetObj != null) && (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis))
            {
                if (target.isEnter)
                {
                    target.SetState(Enemy.StateEnum.Idle);
                }
                else
                {
                    target.SetState(Enemy.StateEnum.Enter);
                }
            }
            else
            {
                // Moves along the local forward axis at MoveSpeed per second.
                target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            }
        }

    }
}
