/*
 * Lifts the boss off for moveToSkyTime seconds, then places it in the flying-mode play area. It
 * opens the sky dialog, or calls ShowFlyShootModel when the dialog does not open, and sets
 * SkyIdle. The health bar is then shown with zero current health.
 */
using UnityEngine;

public class LandSkyBossFly : StateMachineBehaviour
{
    private BossFly target;
    public float moveToSkyTime;
    private float endTm;
    public Vector3 moveToSkySpeedV3;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        // Deadline on Tool.time; for example, a moveToSkyTime of 2 entered at time 10 ends at 12.
        endTm = moveToSkyTime + Tool.time;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.LandSky)
            return;

        if (Tool.time >= endTm)
        {
            if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlySky))
                ChapterMgr.self.ShowFlyShootModel();
            if (FollowC.self)
                FollowC.self.IsStandBy = false;
            target.SetState(ObjectBase.StateEnum.SkyIdle);
            // y is the middle of the camera's Y range minus half the collider height; with a limit
            // of 0, an area of 20 and a height 6, that is 7. z is the far edge of the Z range
            // minus the collider's diameter.
            target.myTF.position = new Vector3(FlyShootModel.self.targetPos.position.x, FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea / 2f - target.thisCapsuleCollider.height / 2f, FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea - target.thisCapsuleCollider.radius * 2);
            target.myTF.eulerAngles = new Vector3(0, 0, 0);
            if (!Data.self.isDirectStart)
                GamePanel.self.showBossHp(0, target.curChapterBossHpOfOne, target.maxHp, ChapterBossEnum.Boss_LJT);
        }
        else
        {
            // Translate without a Space argument moves in the boss's local axes.
            target.myTF.Translate(moveToSkySpeedV3 * Tool.deltaTime);
        }
    }
}
