/*
 * Drives the walk-in of the BossShoePig boss. Entering the state computes how long the walk lasts,
 * makes the boss invincible and turns on its telescope object and boss camera. Each update moves
 * the boss forward until that time has passed. The boss then restores the normal view and buttons,
 * schedules a camera move and a camera door placement with delays, starts the pigs' car
 * provocation and switches to the Provocation state.
 */
using UnityEngine;

public class WalkBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;
    private float endWalkTm;
    public float cameraMoveDelay;

    public float cameraDeep;
    public float camereHeight;
    public float cameraWide;

    public float bossEndPosOfView = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossShoePig>();
        float dist;
        Vector3 bossPos = target.myTF.position;
        // The walk time is the z gap between the boss and a point bossEndPosOfView of the camera z
        // area ahead of the player, divided by MoveSpeed. For example, with the boss at z 100, the
        // player at 0, an area of 40 and a fraction of 0.5: |100 - 0 - 20| / 10 gives 8 seconds.
        dist = Mathf.Abs(bossPos.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed;
        endWalkTm = dist + Tool.time;
        target.BeInvincible = true;

        target.telescopeObj.gameObject.SetActive(true);
        target.BossCamera.gameObject.SetActive(true);

        Data.self.BeBossComeCamera = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
            return;
        // Once the walk time has run out, the intro camera setup is torn down before the state
        // changes.
        if (Tool.time >= endWalkTm)
        {
            target.telescopeObj.gameObject.SetActive(false);
            target.BossCamera.gameObject.SetActive(false);

            Data.self.BeBossComeCamera = false;
            if (FollowC.self)
                FollowC.self.IsStandBy = false;

            if (!Data.self.isDirectStart)
                GamePanel.self.SetShowBossStart(false);

            Data.self.beBtnDisable = false;
            // The camera move runs after cameraMoveDelay. The door placement below is scheduled
            // 0.6 s later so that it comes after the move. Both are hosted on the boss component.
            Tool.SetCoroutine(target, () =>
            {
                CameraMgr.self.SetCameraMove(false, cameraDeep,camereHeight,cameraWide); }
                , cameraMoveDelay);
            Tool.SetCoroutine(target, () =>
            {
                // The boss position is read when the delayed call runs. The door spans from
                // bossEndPosOfView of the area behind the boss, minus 21, to the remaining share
                // in front, minus 15. For example, with the boss at z 100, an area of 40 and a
                // fraction of 0.5, the door runs from 100-20-21 = 59 to 100+20-15 = 105.
                CameraMgr.self.SetDoor(false, target.myTF.position - new Vector3(0, 0, CameraMgr.self.TheCameraZArea * bossEndPosOfView) - new Vector3(0, 0, 21f), target.myTF.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * (1 - bossEndPosOfView))- new Vector3(0, 0, 15f));
                CameraMgr.self.isCanMove = false;
            }
                , cameraMoveDelay + 0.6f);

            target.threePigMgr.SetCarProvocation();
            target.SetState(Enemy.StateEnum.Provocation);
        }
        else
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
    }

    private void MoveCamera()
    {
        CameraMgr.self.SetCameraMove(false, cameraDeep, camereHeight, cameraWide);
    }
    private void SetCameraDoor()
    {
        CameraMgr.self.SetDoor(false, target.myTF.position - new Vector3(0, 0, CameraMgr.self.TheCameraZArea * bossEndPosOfView) - new Vector3(0, 0, 21f), target.myTF.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * (1 - bossEndPosOfView)) - new Vector3(0, 0, 15f));
        CameraMgr.self.isCanMove = false;
    }
}
