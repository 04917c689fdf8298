using UnityEngine;

//准备飞机
public class ComeFollowC : StateMachineBehaviour
{
    public Vector3 fixDlgPos;
    public float enterPosZ;
    public float enterSpeed;
    private float endMoveTm;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Travel time is distance over speed, e.g. 20 at 10 per second takes 2 s. enterSpeed must
        // not be 0.
        float needTm = enterPosZ / enterSpeed;
        endMoveTm = needTm + Tool.time;
        FollowC.self.bear.SetStateType(PlaneBear.StateType.Pose);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Come)
        {
            return;
        }

        // Arrival is judged by time, not by position.
        if (Tool.time >= endMoveTm)
        {
            FollowC.self.IsStandBy = false;
            FollowC.self.SetState(FollowC.StateEnum.Stand);
            if (!Data.self.isDirectStart)
            {
                // The dialog is placed at the plane position offset by fixDlgPos, and is skipped
                // on direct start.
                ChapterMgr.self.ShowDialogue(RoleType.T_Plane, FollowC.self.myTF.position + fixDlgPos);
            }
        }
        else
        {
            FollowC.self.myTF.Translate(Vector3.forward * enterSpeed * Tool.deltaTime);
        }
    }
}
