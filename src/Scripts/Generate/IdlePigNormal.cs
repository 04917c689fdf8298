/*
 * Idle decides each frame: if the attack target is in reach, the virtual SetAttack runs, otherwise
 * the enemy is switched to Walk at once. The base SetAttack enters Attack only when attackCD is
 * zero or less, so an in-reach enemy still on cooldown stays Idle.
 */
using UnityEngine;

public class IdlePigNormal : StateMachineBehaviour
{
    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle)
            return;
        // Example: gap 5, width 2, canAttackDis 4 gives an absolute value of 3, which is under 4,
        // so it is in reach.
        if ((target.attackTargetObj != null) && (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
            Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis))
        {
            SetAttack( animator, stateInfo, layerIndex);
            return;
        }
        target.SetState(Enemy.StateEnum.Walk);
    }

    /// <summary>
    /// Protected and virtual so subclasses can change how an attack starts.
    /// </summary>
    protected virtual void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.attackCD <= 0)
        {
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
