/*
 * Ends take-off by setting the fly model to Fly_Idle. With isNoBossFly set, the follower plays its
 * come-in, moves to FlyShoot_Ready and opens the flight panel; otherwise it idles.
 */
using UnityEngine;

public class FlyShoot_FlyFollowC : StateMachineBehaviour
{
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Fly)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            FollowC.self.BeInFlyModelAni = true;
            FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Idle);
            if (FollowC.self.isNoBossFly)
            {
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
            }
            else
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
            }
        }

    }
}
