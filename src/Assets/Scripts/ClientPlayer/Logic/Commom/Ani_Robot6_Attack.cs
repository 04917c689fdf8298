/*
 * On every update of the Attack state, asks Player.self to set its gun rotation from the
 * animation.
 */
using UnityEngine;

public class Ani_Robot6_Attack : StateMachineBehaviour
{


    // 动画播放
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    // 动画更新
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Attack")) return;
        //动画里面控制枪的角度
        Player.self.SetGunRotation();
    }

}
