/*
 * Runs the land escape for the show pigs. While LandEscape1 plays, it sets StateI to -1 every
 * frame. Pigs with id above 0 stop there; the pig with id 0 or below moves the boss forward at
 * escapeSpeed and calls SetOverEscape once escapeTm seconds have passed since entry.
 */
using UnityEngine;

public class LandEscape : StateMachineBehaviour 
{
    private PigShow target;
    public float escapeTm = 2;
    private float endTm;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
        // The deadline is set on each entry: an escapeTm of 2 entered at time 10 ends the escape
        // at 12.
        endTm = escapeTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curShowEnum != PigShow.ShowEnum.LandEscape)
        {
            return;
        }
        if (!stateInfo.IsName("LandEscape1"))
        {
            return;
        }

        animator.SetInteger("StateI", -1);

        if (target.id > 0)
        {
            return;
        }
        target.bossShoePig.myTF.Translate(Vector3.forward * target.bossShoePig.escapeSpeed * Tool.deltaTime);

        if (Tool.time >= endTm)
        {
            target.bossShoePig.SetOverEscape();
        }
    }
}
