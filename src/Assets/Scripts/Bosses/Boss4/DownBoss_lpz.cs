/*
 * Drops the airborne lpz boss onto downTargetPos. After waitTm seconds, it moves in a straight
 * world-space line toward that point at downSpeed. When the computed fall time is up, it activates
 * attack3 and switches to LandUp.
 */
using UnityEngine;

public class DownBoss_lpz : StateMachineBehaviour {
    private BOSS_lpz target;

    public float waitTm;
    private float endWaitTm;

    public float downSpeed;
    private float endDownTm;

    private Vector3 dir;
    private bool isDown;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();
        endWaitTm = waitTm + Tool.time;
        // Direction and distance are fixed on entry, so the fall does not follow the player once
        // the state has started.
        dir = target.downTargetPos - target.myTF.position;
        isDown = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Down)
            return;
        // isDown splits the state into a wait phase and a fall phase. The fall time is set once,
        // at the moment the wait ends.
        if (!isDown)
        {
            if (Tool.time >= endWaitTm)
            {
                isDown = true;
                // For example, a 24-unit drop at a downSpeed of 12 ends 2 seconds after the wait.
                endDownTm = Tool.time + dir.magnitude / downSpeed;
            }
        }
        if (isDown)
        {
            if (Tool.time >= endDownTm)
            {
                target.attack3.SetActive(true);
                target.SetState(Enemy.StateEnum.LandUp);
            }
            else
                target.myTF.Translate(dir.normalized * downSpeed * Tool.deltaTime, Space.World);
        }
    }
}
