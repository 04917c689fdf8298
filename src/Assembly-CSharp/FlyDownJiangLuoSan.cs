/*
 * Continues the descent begun by BornJiangLuoSan. Each frame in FlyDown the monster sinks at
 * movedownSpeed, and once its height above the player is at most jumpheigh, gravity is restored
 * and it switches to Land.
 */
using UnityEngine;

public class FlyDownJiangLuoSan : StateMachineBehaviour
{
    private Monster1_jiangluosan target;
    public float jumpheigh;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.FlyDown) return;
        target.myTF.Translate(Vector3.down * target.movedownSpeed * Tool.deltaTime);
        var curPos = target.myTF.position;
        // Example: with jumpheigh 2 and the player at y 0, the switch happens when the monster
        // reaches y 2 or lower.
        if (curPos.y - Player.self.myTF.position.y <= jumpheigh)
        {
            target.myRigidbody.useGravity = true;
            target.SetState(Enemy.StateEnum.Land);
        }
        
    }
}
