/*
 * When a pig's special end clip finishes, the pig returns to Idle. The pig with id 0 then moves
 * the boss on according to ThreePigMgr's attackI: after attack 1 it readies special attack 2, and
 * after attack 2 it restarts the basic attack with skill index 0. Other ids only go Idle, so the
 * boss advances once per end.
 */
using UnityEngine;

public class SpecialEnd : StateMachineBehaviour 
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curShowEnum != PigShow.ShowEnum.SpecialEnd)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
            if (target.id == 0)
            {
                if (target.bossShoePig.threePigMgr.attackI == 1)
                {
                    target.bossShoePig.threePigMgr.SetSpecialAttack2Ready();
                }
                else if (target.bossShoePig.threePigMgr.attackI == 2)
                {
                    target.bossShoePig.curAttackI = 0;
                    target.bossShoePig.SetState(Enemy.StateEnum.Attack);
                }
            }
        }
    }
}
