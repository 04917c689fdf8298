using UnityEngine;
//主角飞行加速进行飞行时进入一个飞机动画专门进入飞行状态
//状态结束并且移动模块的加速发射状态结束
public class FlyShoot_TryFollowC : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.tryflyeffect)
        {
            FollowC.self.tryflyeffect.gameObject.SetActive(true);
        }
        // IsPlayerInSkill stays true for the whole clip and is cleared at its end. Accelerate mode
        // is turned off on entry.
        Data.self.IsPlayerInSkill = true;
        FollowC.self.isTryFly = true;
        if (FlyShootModel.self.isAccelerate)
        {
            FlyShootModel.self.SetAccelerateMode(false);
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Try)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            FollowC.self.IsStandBy = false;
            Data.self.IsPlayerInSkill = false;
            if (FollowC.self.tryflyeffect)
            {
                FollowC.self.tryflyeffect.gameObject.SetActive(false);
            }
            // In fly model, only control is handed back. Otherwise the plane goes through
            // FlyShoot_Fly.
            if (Data.self.beFlyModel)
            {
                FollowC.self.SetFlyControl(true);
            }
            else
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Fly);
            }
        }
    }
}
