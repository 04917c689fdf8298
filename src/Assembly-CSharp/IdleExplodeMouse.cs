/*
 * Keeps IdlePigNormal's idle handling but replaces its attack step with a switch to Explode.
 */
using UnityEngine;

public class IdleExplodeMouse : IdlePigNormal
{
    protected override void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.SetState(Enemy.StateEnum.Explode);
    }
}
