/*
 * Walks the enemy forward at MoveSpeed each frame toward its attack target. With no live target it
 * goes Idle. Within reach it stops and goes Idle only when GetBeInCamera is true; otherwise it
 * keeps walking.
 */
using UnityEngine;
public class WalkPigNormal : StateMachineBehaviour
{
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator,stateInfo,layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Walk)
            return;
        // A dead or missing target sends the enemy to Idle, and IdlePigNormal then switches it
        // back to Walk while it stays out of reach.
        if (target.attackTargetObj == null || target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        {
            if ((target.attackTargetObj != null) && (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <= target.attackTargetObj.myTFWidth ||
            Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) - target.attackTargetObj.myTFWidth) < target.canAttackDis))
            {
                // An in-reach enemy for which GetBeInCamera reports false falls through to the
                // Translate below and keeps moving.
                if (target.GetBeInCamera())
                {
                    target.SetState(Enemy.StateEnum.Idle);
                    return;
                }                                        
            }

            // Translate works in local space, so this follows the enemy's forward axis.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }
      
    }
}
