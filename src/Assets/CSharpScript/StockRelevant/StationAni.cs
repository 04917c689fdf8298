/*
 * Animator state behaviour that ends EndLessModeMgr's station-animation lock and resets the
 * station's one-shot bools. Entering Idle1, or spending more than stationAniCanMove seconds in
 * Transform or ComeIn, calls SetIsStationAni(false), which restores control. Entering Welcome,
 * Idle2 or Show clears the three request bools.
 */
using UnityEngine;

public class StationAni : StateMachineBehaviour
{
    float aniTime;
    // OnStateEnter 在动画状态被选择时调用
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("Idle1"))
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
        if (stateInfo.IsName("Welcome")||stateInfo.IsName("Idle2") || stateInfo.IsName("Show"))
        {
            animator.SetBool("beShow", false);
            animator.SetBool("beIdle2", false);
            animator.SetBool("beWelcome", false);
        }
    }

    // OnStateUpdate 在状态机的每一帧的时候调用
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("Transform") || stateInfo.IsName("ComeIn"))
        {
            aniTime += Tool.deltaTime;
        }
        else
        {
            // Any other state resets the count, so only unbroken time in the entry states counts.
            aniTime = 0;
        }
        if (EndLessModeMgr.Instance.stationAniCanMove < aniTime)
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
    }
}
