/*
 * Lift-off of the lpz boss. On entry it turns off gravity and the shadow, marks the boss as in the
 * sky, and times a move along moveTarget at moveSpeed. When that time passes, it records the
 * player's position as downTargetPos, spawns yuJing there from the pool and switches to Down.
 */
using UnityEngine;

public class UpBoss_lpz : StateMachineBehaviour
{
    private BOSS_lpz target;
    /// <summary>
    /// This is an offset, not a position. Only its direction and length are used.
    /// </summary>
    public Vector3 moveTarget;
    public float moveSpeed;
    private float endMoveTm;
    public GameObject yuJing;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
        // For example, moveTarget (0, 20, 0) at a moveSpeed of 10 rises 20 units over 2 seconds.
        float dist = moveTarget.magnitude;
        float time = dist / moveSpeed;
        endMoveTm = time + Tool.time;
        target.myRigidbody.useGravity = false;
        target.shadowTF.gameObject.SetActive(false);
        target.isInSky = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Up)
            return;
        if (Tool.time >= endMoveTm)
        {
            target.downTargetPos = Player.self.myTF.position;
            Data.self.objectPool.SetSpawn(yuJing, target.downTargetPos, Quaternion.identity);
            target.SetState(Enemy.StateEnum.Down);
        }
        else
            target.myTF.Translate(moveTarget.normalized * moveSpeed * Tool.deltaTime, Space.World);

    }
}
