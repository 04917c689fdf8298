/*
 * Runs the run-up to acceleration. The follower stands by in the Rush pose and slides toward the
 * fly model's target z over one clip length. It then shows the acceleration effects, hides its HP
 * bar and enters Accelerate.
 */
using UnityEngine;
using LSDK.Sound;

public class AccelerateReadyFollowC : StateMachineBehaviour
{
    private float moveSpeed;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        FollowC.self.IsStandBy = true;
		// Speed is distance over clip length: a target 20 ahead with a 2 second clip gives 10 per
		// second, arriving as the clip ends.
		moveSpeed=(FlyShootModel.self.targetPos.position.z-FollowC.self.myTF.position.z)/stateInfo.length;
        FollowC.self.bear.SetStateType(PlaneBear.StateType.Rush);
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (FollowC.self.curStateType != FollowC.StateEnum.AccelerateReady)
		{
			return;
		}
		FollowC.self.myTF.Translate(Vector3.forward*moveSpeed*Tool.deltaTime);
		if(stateInfo.normalizedTime >= 1f)
		{
            FollowC.self.IsStandBy = false;
            if (FollowC.self.accelerateEffect)
            {
                FollowC.self.accelerateEffect.SetActive(true);
            }
            if (FlyShootModel.self.accelerateEffect)
            {
                FlyShootModel.self.accelerateEffect.SetActive(true);
            }
            if (FollowC.self.MyHPTF)
            {
                FollowC.self.MyHPTF.transform.localScale=Vector3.zero;
            }
			FollowC.self.SetState(FollowC.StateEnum.Accelerate);
		}
	}
	
}
