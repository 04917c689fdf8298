/*
 * When a pig's special start clip finishes, the pig returns to Idle. The pig with id 2 then starts
 * the boss's matching special attack sequence and first resets its run counter to 0, so
 * SetOverSpecialAttack1 or 2 counts from the start. Other ids only go Idle, so the sequence starts
 * once.
 */
using UnityEngine;

public class SpecialStart : StateMachineBehaviour 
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

        if (target.curShowEnum != PigShow.ShowEnum.SpecialStart)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
            if (target.id == 2)
            {
                if (target.bossShoePig.threePigMgr.attackI == 1)
                {
                    target.bossShoePig.mSpecialAttack1Time = 0;
                    target.bossShoePig.SetSpecialAttack1();
                }
                else if (target.bossShoePig.threePigMgr.attackI == 2)
                {
                    target.bossShoePig.mSpecialAttack2Time = 0;
                    target.bossShoePig.SetSpecialAttack2();
                }
            }
        }
    }
}
