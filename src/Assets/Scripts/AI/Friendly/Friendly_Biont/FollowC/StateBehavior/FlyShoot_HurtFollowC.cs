using UnityEngine;
//飞行状态被吸走
public class FlyShoot_HurtFollowC : StateMachineBehaviour
{
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Hurt)
        {
            return;
        }

        // The hurt clip plays once, then shooting resumes.
        if (stateInfo.normalizedTime >= 1f)
        {
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Attack);
        }
    }
}
