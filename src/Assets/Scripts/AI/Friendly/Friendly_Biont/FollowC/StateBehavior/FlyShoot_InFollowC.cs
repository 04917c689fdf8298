using UnityEngine;

public class FlyShoot_InFollowC : StateMachineBehaviour
{
    private float moveTm = 2;
    private float moveSpeed;
    private float endMoveTm;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Starts 30 behind the target in z and moves 30 / 2 = 15 per second, so it arrives after 2
        // s. Change the 30s together.
        FollowC.self.myTF.position = FlyShootModel.self.targetPos.position - new Vector3(0, 0, 30f);
        moveSpeed = 30 / moveTm;
        endMoveTm = moveTm + Tool.time;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_In)
        {
            return;
        }

        // The end is judged by time, not by position.
        if (Tool.time >= endMoveTm)
        {
            FollowC.self.IsStandBy = false;
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
        }
        else
        {
            FollowC.self.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
        }
    }
}
