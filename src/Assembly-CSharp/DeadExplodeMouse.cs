/*
 * Runs the Dead state of a Monster2. On entry it turns the countdown objects. Once the clip ends
 * it shows the pre-death effect and calls ShowDead, then ticks every 0.3 seconds: SetCount(2),
 * (1), (0), and finally SetCount(-1), which stops the loop sound and calls BomSelf.
 */
using UnityEngine;

public class DeadExplodeMouse : StateMachineBehaviour
{
    private Monster2 target;
    private bool isAlreadyDead;
    private float countTm;
    private int index;
    private float countCD = 0.3f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster2>();
        }
        isAlreadyDead = false;
        // Starting at 2 means SetCount reaches counts[2], so a non-empty counts array needs at
        // least three entries.
        index = 2;
        target.SetCountAngle();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dead) return;
        if (stateInfo.normalizedTime >= 1 && !isAlreadyDead)
        {
            isAlreadyDead = true;
            if(target.deadPreEffect)
                target.deadPreEffect.SetActive(true);
            target.ShowDead();
        }
        // countTm always lies in the past when the first tick comes, so the first SetCount runs in
        // the same frame as ShowDead.
        if (!isAlreadyDead || !(Tool.time >= countTm)) return;
        
        countTm = countCD + Tool.time;
        
        target.SetCount(index);
        index--;
    }
}
