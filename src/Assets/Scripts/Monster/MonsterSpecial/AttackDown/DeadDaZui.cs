/*
 * Animator behaviour for the Dead state of a DaZuiEnemy. On entry it hides the ball, shows the
 * burst effect and disposes the HP bar. Once the clip has played through while the enemy is still
 * Dead, it switches to Down.
 */
using LSDK;
using UnityEngine;

public class DeadDaZui : StateMachineBehaviour
{
    private DaZuiEnemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DaZuiEnemy>();
        }

        target.ball.SetActive(false);
        target.ballBomEffect.gameObject.SetActive(true);
        target.myShowHpBar.SetDispose();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        
        if (target.curStateType!=ObjectBase.StateEnum.Dead)
        {
            return;
        }
        
        // normalizedTime reaches 1 at the end of the clip's first full play.
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(ObjectBase.StateEnum.Down);
        }
    }
}
