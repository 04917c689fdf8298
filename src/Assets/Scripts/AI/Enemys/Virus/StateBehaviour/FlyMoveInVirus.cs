/*
 * Runs the boss's fly-in. Entry resumes path movement. Once Tool.CheckInCamera accepts the boss
 * with distanceCamera, the entrance ends: buttons come back, invincibility drops, the boss
 * switches to SkyMove, the player gets flight control, and the chapter's appearance dialog opens.
 */
using UnityEngine;
using LSDK.Sound;
using LSDK;

public class FlyMoveInVirus : StateMachineBehaviour
{

    Virus target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        if (target.movePathControl)
        {
            target.movePathControl.SetStop(false);
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.FlyMoveIn)
        {
            return;
        }

        // This runs once per entrance, because the state guard above stops it when SetState leaves
        // FlyMoveIn.
        if (Tool.CheckInCamera(target.myTF, target.distanceCamera))
        {
            //飞机抵达，显示飞行模式部分按钮
            if (FollowC.self)
                FollowC.self.IsStandBy = false;
            Data.self.beBtnDisable = false;
            //显示面板
            //显示对话

            target.BeInvincible = false;
            target.SetState(ObjectBase.StateEnum.SkyMove);
            if (FollowC.self)
                FollowC.self.SetFlyControl(true);

            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJAppear);
        }
    }
}
