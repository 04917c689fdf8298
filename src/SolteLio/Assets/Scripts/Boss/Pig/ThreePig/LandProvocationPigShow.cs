/*
 * Moves a show pig from LandProvocation to LandEscape once the clip has played through, acting
 * only in that show state, and looks up its PigShow on first use.
 */
using UnityEngine;

public class LandProvocationPigShow : StateMachineBehaviour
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

        if (target.curShowEnum != PigShow.ShowEnum.LandProvocation)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.LandEscape);
        }
    }
}
