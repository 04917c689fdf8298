/*
 * Entry walk of the lpz boss. The walk time is computed on entry, and each update moves the boss
 * forward with its walk sound until that time is up. The boss then switches to Idle and undoes the
 * intro setup from BOSS_lpz.SubOnEnable: the boss camera goes off, player control and buttons come
 * back, and invincibility is cleared. It also records stayPos, sets the camera door around the
 * boss and moves the obstacle object behind it.
 */
using UnityEngine;

public class EnterBOSS_lpz : StateMachineBehaviour
{
    private BOSS_lpz target;
    private float endWalkTm;

    public AudioClip XiongErSpeak;

    public float bossEndPosOfView = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BOSS_lpz>();

        float dist;

        Vector3 bossPos = target.myTF.position;
        // These are the seconds needed to cover the z gap to a point bossEndPosOfView of the
        // camera z area ahead of the player, at MoveSpeed.
        dist = Mathf.Abs(bossPos.z - Player.self.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed;   

        endWalkTm = dist + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
            return;
        if (Tool.time >= endWalkTm)
        {
            target.SetState(Enemy.StateEnum.Idle);
            if (XiongErSpeak)
                SoundEffectMgr.self.SetPlayEffectAC(XiongErSpeak);
            if(target.bossCamera) target.bossCamera.gameObject.SetActive(false);

            Data.self.BeBossComeCamera = false;
            Player.self.IsDisControl = false;
            if (FollowC.self)
                FollowC.self.IsStandBy = false;
            if (!Data.self.isDirectStart)
                GamePanel.self.SetShowBossStart(false);
            Data.self.beBtnDisable = false;
            target.BeInvincible = false;
            // stayPos becomes the home position used later by Back and Hurt.
            target.stayPos = target.myTF.position;
            // The door runs from one camera z area behind (boss z + 15) up to boss z + 15. For
            // example, a boss at 100 with an area of 40 gives 75 to 115.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15f) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15f));

            CreateObstacle();
        }
        else
        {
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            target.playMoveAudio();
        }
    }

    private void CreateObstacle()
    {
        // The obstacle is looked up by name. If no such object exists, a message is logged and
        // nothing is moved.
        GameObject zudang = GameObject.Find("zudang");
        if (zudang == null)
        {
            Debug.Log("屌丝，有蓝胖子boss的关卡，记得放一个zudang碰撞体");
            return;
        }
        // Placed 10 units behind the boss in world z.
        zudang.transform.position = target.myTF.position - new Vector3(0, 0, 10);
    }
}
