/*
 * After the ready clip, a trial flight goes to FlyShoot_Fly; otherwise the fly model is asked for
 * Fly_Run, and the player gets control once it reports Fly_Run.
 */
using UnityEngine;

public class FlyShoot_ReadyFollowC : StateMachineBehaviour
{
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Ready)
        {
            return;
        }

        // The last two branches keep the state, so this repeats every frame after the clip ends.
        if (stateInfo.normalizedTime >= 1f)
        {
            //测试
            if (FollowC.self.isTryFly)
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Fly);
            }
            else if (FlyShootModel.self.curFlyModelState == FlyModelState.Fly_Run)
            {
                FollowC.self.SetFlyControl(true);
                Data.self.beBtnDisable = false;
            }
            else
            {
                FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Run);
            }
        }
    }
}
