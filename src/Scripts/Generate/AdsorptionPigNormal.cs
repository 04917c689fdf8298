/*
 * While the enemy is in the Adsorption state, its shadow is hidden and each frame its horizontal
 * position and rotation are pinned to the tornado's MiddleCenterTF; the shadow is shown again when
 * the animator state exits. The Enemy is looked up on the animator's parent transform and cached.
 */
using UnityEngine;
public class AdsorptionPigNormal : StateMachineBehaviour
{
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

        if(target.shadowTF)
            target.shadowTF.gameObject.SetActive(false);

    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // The first update only resolves the target and skips this frame's work.
            OnStateEnter(animator,stateInfo,layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Adsorption)
            return;

        // Copies x and z from the tornado centre but keeps the enemy's own y, so it is carried
        // around horizontally without changing height.
        target.myTF.position = new Vector3(target.tornado.MiddleCenterTF.position.x, target.myTF.position.y, target.tornado.MiddleCenterTF.position.z);
        target.myTF.rotation = target.tornado.MiddleCenterTF.rotation;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.shadowTF)
            target.shadowTF.gameObject.SetActive(true);
    }
}
