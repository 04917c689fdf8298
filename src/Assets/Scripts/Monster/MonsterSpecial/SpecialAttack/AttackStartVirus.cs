/*
 * Animator behaviour for a Virus's AttackStart state. Once the clip has played through while the
 * enemy is still in AttackStart, it copies curStartI into curAttackI and switches to Attack.
 */
using LSDK;
using UnityEngine;

public class AttackStartVirus : StateMachineBehaviour
{
    private Virus target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Virus>();
        }
        
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType!=ObjectBase.StateEnum.AttackStart)
        {
            return;
        }
        
        if (stateInfo.normalizedTime >= 1f)
        {
            // Set before SetState, so anything that reads curAttackI on entering Attack sees the
            // start index.
            target.curAttackI = target.curStartI;
            target.SetState(ObjectBase.StateEnum.Attack);
        }
    }
    
}
