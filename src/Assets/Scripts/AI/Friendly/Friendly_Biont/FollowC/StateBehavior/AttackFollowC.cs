/*
 * Fires the normal attack on entry; when the clip ends it moves to AttackStay and launches
 * MissileSkill.
 */
using UnityEngine;

public class AttackFollowC : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        FollowC.self.normalAttack.gameObject.SetActive(true);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FollowC.self.curStateType != FollowC.StateEnum.Attack)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1f)
        {

            FollowC.self.SetState(FollowC.StateEnum.AttackStay);
            FollowC.self.MissileSkill();
        }
    }
}
