/*
 * In BubbleDown state the bubbled enemy sinks at bubbleDownSpeed each frame until it reaches the
 * player's height. At that point gravity is turned back on, the enemy moves from the sky list back
 * to the ground list, its shadow is shown and it is put into Hurt.
 */
using System.Collections.Generic;
using UnityEngine;
public class BubbleDownPigNormal : StateMachineBehaviour
{
    private Enemy target;

    public float bubbleDownSpeed=70f;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.BubbleDown)
            return;

        //下坠
        target.myTF.Translate(Vector3.down * bubbleDownSpeed * Tool.deltaTime);

        // The player's y serves as the landing height.
        if (target.myTF.position.y <= Player.self.myTF.position.y)
        {
            target.myRigidbody.useGravity = true;
            Data.self.curSkyEnemyBionts.Remove(target);
            Data.self.curGroundEnemyBionts.Add(target);
            if (target.shadowTF)
                target.shadowTF.gameObject.SetActive(true);
            target.SetState(Enemy.StateEnum.Hurt);

        }
    }
}
