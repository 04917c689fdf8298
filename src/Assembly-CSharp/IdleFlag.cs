/*
 * Idle state for flag monsters. On entry a follower sets the "Flag" float to 0 if its captain has
 * dissolved, else to 1. Updates act only when there is an attack target. A main monster, or a
 * follower whose captain has dissolved, becomes hittable, attacks when in reach with attackCD
 * spent, and otherwise walks. Other followers start walking when their captain walks.
 */
using UnityEngine;
using DG.Tweening;

public class IdleFlag : StateMachineBehaviour
{
    private MonsterFlag target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MonsterFlag>();
        }
        if (!target.isMainFlgMonster)
            animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle || target.attackTargetObj == null) return;
        if (target.isMainFlgMonster || target.captain.isDissolve)
        {
            target.BeInvincible = false;
            if (target.attackTargetObj != null)
            {
                var curPlayerPos = target.myTF.position;
                // Reach test on z only. Example: myTFWidth 1 and canAttackDis 0.5. A gap of 0.8 is
                // within the width. A gap of 1.3 gives 0.3, below 0.5, so it is in reach. A gap of
                // 1.6 gives 0.6, so the monster walks.
                if (Mathf.Abs(curPlayerPos.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth
                    ||
                    Mathf.Abs(Mathf.Abs(curPlayerPos.z - target.attackTargetObj.myTF.position.z) -
                              target.attackTargetObj.myTFWidth) < target.canAttackDis
                    )
                {
                    // In reach but still cooling down, it stays Idle and the test runs again next
                    // frame.
                    if(target.attackCD <= 0f)
                        target.SetState(Enemy.StateEnum.Attack);
                }
                else
                {
                    target.SetState(Enemy.StateEnum.Walk);
                }
            }
            else
            {
                target.SetState(Enemy.StateEnum.Walk);
            }
        }
        else if(target.captain.curStateType == Enemy.StateEnum.Walk)
        {
            target.SetState(Enemy.StateEnum.Walk);
        }
    }
}
