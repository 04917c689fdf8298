/*
 * Times the boss's escape by the separate escape camera animator rather than by this clip. It
 * plays escapeAC on entry and moves the boss forward for the first 80% of the camera clip. When
 * the camera clip ends, it either starts the flying mode or, if the move tutorial opens, shows the
 * tutorial camera, and then hides the boss, its effect and the escape camera.
 */
using UnityEngine;

public class EscapeBossFly : StateMachineBehaviour
{
    private BossFly target;
    public AudioClip escapeAC;
    private AnimatorStateInfo info;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();

        SoundEffectMgr.self.SetPlayEffectAC(escapeAC);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Escape)
            return;

        if (target.bossEscapeCameraAni && target.bossEscapeCameraAni.gameObject.activeSelf)
        {
            info = target.bossEscapeCameraAni.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime < 0.8f)
            {
                // Moves at 30 units per second along the boss's forward axis in world space.
                // Between 0.8 and 1 the boss holds still.
                target.myTF.Translate(target.myTF.forward.normalized * 30f * Tool.deltaTime, Space.World);
            }
            else if (info.normalizedTime >= 1f)
            {
                // The move tutorial panel takes priority. Flying mode starts here only when
                // OpenPanel returns false.
                if (!PanelTeach.OpenPanel(TeachEnum.Teach_FlyModelMove, null, Data.self.selectChapterI))
                {
                    FollowC.self.ShowFlyComeInAni();
                    FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                    if (!Data.self.isDirectStart)
                    {
                        GamePanel.self.SetFlyPanel(true);
                        GamePanel.self.SetFlyStart();
                    }                        
                }
                else
                {
                    if (FlyShootModel.self.TeachCamera)
                        FlyShootModel.self.TeachCamera.SetActive(true);
                }

                target.SetShowEscapeEffect(false);
                target.gameObject.SetActive(false);
                target.bossEscapeCameraAni.gameObject.SetActive(false);
                // Clearing the reference makes the camera check above fail, so this end step runs
                // once.
                target.bossEscapeCameraAni = null;
            }
        }
    }
}
