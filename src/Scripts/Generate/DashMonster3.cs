/*
 * Dashes the enemy forward at dashSpeed, invincible and with a looping dash sound. The dash lasts
 * as long as covering its starting z gap to the player would take. If the attack target comes
 * within reach, it takes dashhurt and the enemy moves to Roar; running out of time also ends in
 * Roar.
 */
using UnityEngine;

public class DashMonster3 : StateMachineBehaviour
{
    private Enemy target;

    public float dashSpeed;
    private float endDashTm;
    public int dashhurt;
    public HurtType hurtType;

    public AudioClip dashAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

        float moveLen = Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z);
        // Example: a 30-unit gap at dashSpeed 15 gives a 2 second dash.
        float moveTm = moveLen / dashSpeed;
        endDashTm = moveTm + Tool.time;


        // Stays on through the whole dash; RoarMonster3 clears it when the roar finishes.
        target.BeInvincible = true;
        SoundEffectMgr.self.SetPlayloopAC(dashAC);
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Dash)
            return;
        if (Tool.time >= endDashTm)
        {
            target.SetState(Enemy.StateEnum.Roar);
        }
        else
        {
            // In reach when the z gap is within the target's width, or when the gap minus that
            // width is under canAttackDis in absolute value.
            if ((target.attackTargetObj != null) && (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
            Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis))
            {
                // Hits once and leaves Dash immediately, so no further hits land this dash.
                target.attackTargetObj.SetReceiveAttack(dashhurt, new Vector3(0f, 0f, 0f), false, hurtType, 0f, false);
                target.SetState(Enemy.StateEnum.Roar);
            }
            else
            {
                // Moves along the enemy's own forward axis.
                target.myTF.Translate(Vector3.forward * dashSpeed * Tool.deltaTime);
            }
        }
    }
}
