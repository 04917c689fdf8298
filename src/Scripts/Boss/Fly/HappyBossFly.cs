/*
 * Plays the celebration sound chosen by curHappyI on entry, and after one play of the clip moves
 * on. During the fly-skill tutorial the boss goes back to SkyMove; otherwise the same index starts
 * the matching attack.
 */
using UnityEngine;

public class HappyBossFly : StateMachineBehaviour
{
    private BossFly target;
    public AudioClip[] happyACs;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BossFly>();
        // happyACs needs an entry for every index that PathControl can store in curHappyI.
        SoundEffectMgr.self.SetPlayEffectAC(happyACs[target.curHappyI]);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.Happy)
            return;

        if (stateInfo.normalizedTime >= 1f)
        {
            if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill)
                target.SetState(ObjectBase.StateEnum.SkyMove);
            else
            {
                target.curStartI = target.curHappyI;
                target.SetState(ObjectBase.StateEnum.AttackStart);
            }
        }
    }
}
