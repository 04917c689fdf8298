/*
 * In Dead state, the enemy is optionally turned toward lookQua when isHaveDeadLine is set. When
 * the clip reaches its end, ShowDead is called once per entry, guarded by isAlreadyDead.
 */
using UnityEngine;
public class DeadPigNormal : StateMachineBehaviour
{
    private Enemy target;

    private bool isAlreadyDead;
    public float rotateSpeed = 10;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

        isAlreadyDead = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Dead)
            return;

        if (target.isHaveDeadLine)
        {
            // Slerping by rotateSpeed times frame time eases toward lookQua with no fixed end.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }

        if (stateInfo.normalizedTime >= 1.0f && !isAlreadyDead)
        {
            // Set before ShowDead so later frames with normalizedTime still past 1 don't call it
            // again.
            isAlreadyDead = true;
            target.ShowDead();
        }
    }
    
}
