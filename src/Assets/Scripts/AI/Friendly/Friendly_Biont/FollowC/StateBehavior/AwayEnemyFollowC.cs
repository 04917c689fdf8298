/*
 * Backs the follower along its forward direction until its z gap to the target reaches disZ, then
 * returns to AttackStay; a lost or dead target sends it to Follow.
 */
using UnityEngine;
//距离敌人的一定距离，主要是为了不和固定视角冲突
public class AwayEnemyFollowC : StateMachineBehaviour
{
    public float awaySpeed;
    private float disZ;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.existShootBiont != null)
        {
            // With CanAttackDis 10, follower y 6 and enemy y 2 this gives 7, matching
            // AttackStayFollowC's camera test.
            disZ = (FollowC.self.CanAttackDis + FollowC.self.myTF.position.y - FollowC.self.existShootBiont.myTF.position.y) / 2;
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.AwayEnemy)
        {
            return;
        }

        if (FollowC.self.existShootBiont == null || FollowC.self.existShootBiont.isDead)
        {
            FollowC.self.SetState(FollowC.StateEnum.Follow);
        }
        else
        {
            Vector3 followPos = FollowC.self.myTF.position;
            if (Mathf.Abs(followPos.z - FollowC.self.existShootBiont.myTF.position.z) >= disZ)
            {
                FollowC.self.SetState(FollowC.StateEnum.AttackStay);
            }
            else
            {
                FollowC.self.myTF.Translate(FollowC.self.myTF.forward * awaySpeed * Tool.deltaTime, Space.World);
            }
        }
    }
}
