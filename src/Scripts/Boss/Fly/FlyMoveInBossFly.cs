/*
 * Brings the flying boss into view. On entry it restarts the path movement that
 * SetBossFlyInSky(true) stopped, and once Tool.CheckInCamera reports the boss on screen it hands
 * control back to the player. The behaviour then switches the boss to SkyMove and opens the
 * appearance dialog.
 */
using UnityEngine;

public class FlyMoveInBossFly : StateMachineBehaviour
{
    private BossFly target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        if (target.movePathControl)
            target.movePathControl.SetStop(false);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.FlyMoveIn)
            return;

        // Switching to SkyMove makes the state check fail on the next frame, so the unlock and the
        // dialog happen once.
        if (Tool.CheckInCamera(target.myTF, target.distanceCamera))
        {
            if (FollowC.self)
                FollowC.self.IsStandBy = false;
            Data.self.beBtnDisable = false;
            target.BeInvincible = false;
            target.SetState(ObjectBase.StateEnum.SkyMove);
            if (FollowC.self)
                FollowC.self.SetFlyControl(true);
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJAppear);
        }

    }
}
