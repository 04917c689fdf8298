/*
 * Animator state behaviour for the provocation state. It finds the Enemy on the animator's parent,
 * and when the clip finishes while the enemy is still in Provocation, it hands over to the first
 * attack and gives control back to the player.
 */
using UnityEngine;

public class ProvocationBossShoePig : StateMachineBehaviour {

    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Provocation)
            return;
        // normalizedTime reaches 1 at the end of the clip's first loop. The hand-off resets the
        // attack index to 0 and clears the invincibility set during the walk-in.
        if (stateInfo.normalizedTime >= 1)
        {
            target.curAttackI = 0;
            target.SetState(Enemy.StateEnum.Attack);
            Player.self.IsDisControl = false;
            target.BeInvincible = false;
        }
    }
}
