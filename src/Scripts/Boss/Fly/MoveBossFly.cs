/*
 * Walks the grounded boss toward the player under its own camera. On entry it turns on BossCamera
 * and locks the player, the buttons and the follower. The boss then moves forward until it is
 * within half the camera's Z area of the player. At that point the behaviour restores control,
 * closes the area with CameraMgr.SetDoor and starts the Transform state.
 */
using UnityEngine;

public class MoveBossFly : StateMachineBehaviour
{
    private BossFly target;
    public float MoveSpeed;
    private Transform targetMoveTF;
    private float bossEndPosOfView = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        targetMoveTF = Player.self.myTF;
        target.BossCamera.SetActive(true);
        Player.self.IsDisControl = true;
        Data.self.beBtnDisable = true;
        Data.self.BeBossComeCamera = true;
        if (FollowC.self)
            FollowC.self.IsStandBy = true;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Move)
            return;

        Vector3 targetBossV3 = target.myTF.position;
        // The stop distance is measured on z only; with a TheCameraZArea of 40, the boss stops 20
        // units in front of the player.
        if (targetBossV3.z - targetMoveTF.position.z <= bossEndPosOfView * CameraMgr.self.TheCameraZArea)
        {
            target.BossCamera.gameObject.SetActive(false);
            Data.self.BeBossComeCamera = false;
            Player.self.IsDisControl = false;
            if (FollowC.self)
                FollowC.self.IsStandBy = false;
            if (!Data.self.isDirectStart)
                GamePanel.self.SetShowBossStart(false);
            Data.self.beBtnDisable = false;
            // The door spans z from the boss position + 15 - the area to the boss position + 15;
            // for example, a boss at z 100 with an area of 40 gives 75 to 115.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15) - new Vector3(0f, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15));
            target.SetState(ObjectBase.StateEnum.Transform);
        }
        else
        {
            target.myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
        }
    }
}
