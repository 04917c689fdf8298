/*
 * Charge toward the attack target. On entry it starts the looping walk sound. Each update moves
 * the boss along its local forward at moveSpeed until its z distance to attackTargetObj is within
 * attackRs for the current attack index. It then stops the loop, clears the invincibility set in
 * Roar and sets the Attack parameter.
 */
using UnityEngine;

public class MoveToAttackBoss_lpz : StateMachineBehaviour
{
    private BOSS_lpz target;
    public float[] attackRs;
    public AudioClip walkAC;
    public float moveSpeed = 20;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
        SoundEffectMgr.self.SetPlayloopAC(walkAC);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.MoveToAttack)
            return;

        Vector3 bossPos = target.myTF.position;
        // attackRs is indexed by curAttackI, so it needs an entry for every index that reaches
        // this state. For example, a radius of 5 stops the boss once it is within 5 units in z.
        if (Mathf.Abs(bossPos.z - target.attackTargetObj.myTF.position.z) <= attackRs[target.curAttackI])
        {
            SoundEffectMgr.self.SetPlayloopAC(false);
            target.BeInvincible = false;
            target.SetAnimParam( Enemy.StateEnum.Attack);
        }
        else
            target.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
    }
}
