/*
 * Runs the Born animator state of a Monster1_jiangluosan. On entry the monster turns to face world
 * right, becomes invincible, shows its jiangluosan object and fall effect, hides its shadow and
 * loses gravity. Each frame while its state is still Born it sinks at movedownSpeed, and once the
 * clip has played through it switches to FlyDown.
 */
using UnityEngine;

public class BornJiangLuoSan : StateMachineBehaviour
{
    private Monster1_jiangluosan target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();
        }
        target.myTF.rotation = Quaternion.LookRotation(Vector3.right);
        target.BeInvincible = true;
        if (target.jiangluosan)
            target.jiangluosan.gameObject.SetActive(true);
        if (target.shadowTF)
            target.shadowTF.gameObject.SetActive(false);
        if (target.fallDownEffect)
        {
            target.fallDownEffect.SetActive(true);
        }
        // Gravity stays off so that only the Translate calls move it down; FlyDownJiangLuoSan
        // turns gravity back on when it switches to Land.
        target.myRigidbody.useGravity = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // The cached target is filled through OnStateEnter, and this frame's movement is
            // skipped.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Born) return;
        target.myTF.Translate(Vector3.down * target.movedownSpeed * Tool.deltaTime);
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.FlyDown);
        }
    }
}
