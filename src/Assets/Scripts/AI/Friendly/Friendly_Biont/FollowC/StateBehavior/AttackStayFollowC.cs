/*
 * Chooses the follower's next step between attacks. With no living target it follows. Otherwise
 * CheckPlayer or CheckDistance may change state and return true, which ends the frame. If neither
 * does, it attacks again once Tool.time reaches attackTm.
 */
using UnityEngine;

//自己于时间轴上的性质无法修改，属性值行为自然会弄混
public class AttackStayFollowC : StateMachineBehaviour
{
    private static System.Action cachedCallback;
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.AttackStay)
        {
            return;
        }

        if (FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
        {
            FollowC.self.SetState(FollowC.StateEnum.Follow);
        }
        else
        {
            if (CheckPlayer())
            {
                return;
            }

            if (CheckDistance())
            {
                return;
            }


            if (Tool.time >= FollowC.self.attackTm)
            {
                FollowC.self.SetState(FollowC.StateEnum.Attack);
            }
        }
    }

    //主角攻击的暂时保留
    private bool CheckPlayer()
    {
        if (FollowC.self.player)
        {
            Vector3 followPos = FollowC.self.myTF.position;
            // It keeps the target only while its z gap to the player is under LockSceneDis and
            // Tool.CheckIsOutOfCamera holds with 2f; otherwise it drops the target and turns back.
            if (Mathf.Abs(followPos.z - FollowC.self.player.myTF.position.z) < FollowC.self.LockSceneDis && Tool.CheckIsOutOfCamera(FollowC.self.myTF.position, 2f))
            {

            }
            else
            {
                FollowC.self.existShootBiont = null;
                FollowC.self.SetRotate(FollowC.self.player.myTF.position, () =>
                {
                    FollowC.self.SetState(FollowC.StateEnum.MoveToPlayer);
                });
                return true;
            }
        }
        return false;
    }

    private bool CheckDistance()
    {
        Vector3 targetPos = FollowC.self.existShootBiont.myTF.position;
        if (Mathf.Abs(targetPos.z - FollowC.self.myTF.position.z) > FollowC.self.CanAttackDis)
        {
            FollowC.self.SetState(FollowC.StateEnum.MoveToAttack);
        }
        else
        {
            Vector3 followBionePos = FollowC.self.existShootBiont.myTF.position - FollowC.self.myTF.position;
            // x is zeroed so the angle is taken in the y-z plane against the facing side: back
            // when IsToLeft, forward otherwise.
            followBionePos.x = 0;
            //避免原地飞出去
            if (Vector3.Angle(followBionePos, FollowC.self.IsToLeft ? Vector3.back : Vector3.forward) > 45)
            {
                //敌人已经到约等距离的另外一面，转方向去打，检测覆盖范围，前面或者后面
                if (CameraMgr.self.IsInCameraView((FollowC.self.existShootBiont.myTF.position.z + (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y) / 2 * (FollowC.self.myTF.position.z > FollowC.self.existShootBiont.myTF.position.z ? 1 : -1))))
                {
                    // The z tested above lies beyond the enemy, on the follower's side, by
                    // (CanAttackDis + height gap) / 2. With 10, follower y 6, enemy y 2 and z 20
                    // against 15, that is 22.
                    FollowC.self.SetState(FollowC.StateEnum.AwayEnemy);
                }
                else
                {
                    FollowC.self.SetState(FollowC.StateEnum.MoveToAnotherSide);
                }

            }
            else
            {
                return false;
            }
        }
        return true;
    }

}
