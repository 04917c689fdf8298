/*
 * Moves the lpz boss back toward its stayPos. On entry it works out the travel time from the z gap
 * and backSpeed. Each update translates the boss along its local back until that time has passed,
 * and then it switches to Idle.
 */
using UnityEngine;

public class BackBoss_lpz : StateMachineBehaviour {
    private BOSS_lpz target;
    private float endTm;
    public float backSpeed = 15;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
        // For example, a z gap of 30 at a backSpeed of 15 gives 2 seconds of movement.
        float dist = Mathf.Abs(target.stayPos.z - target.myTF.position.z);
        float time = dist / backSpeed;
        endTm = time + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Back)
            return;
        if (Tool.time >= endTm)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
            target.myTF.Translate(Vector3.back * backSpeed * Tool.deltaTime);
    }
}
