/*
 * Only finds and caches the parent Enemy on entry; there is no per-frame logic for this state.
 */
using UnityEngine;
public class DizzyPigNormal : StateMachineBehaviour
{
    private Enemy target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

    }
}
