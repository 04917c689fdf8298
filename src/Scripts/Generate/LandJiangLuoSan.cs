/*
 * On entering Land, the jiangluosan transform and fallDownEffect are hidden and the shadow is
 * shown. When the landing clip ends, the enemy goes Idle and drops invincibility. It then faces
 * the attack target along z and is mirrored through a negative x scale on its animator when it is
 * not facing right.
 */
using UnityEngine;
public class LandJiangLuoSan : StateMachineBehaviour
{
    private Monster1_jiangluosan target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();

        if(target.jiangluosan)
            target.jiangluosan.gameObject.SetActive(false);

        if(target.shadowTF)
            target.shadowTF.gameObject.SetActive(true);

        if (target.fallDownEffect)
            target.fallDownEffect.SetActive(false);
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator,stateInfo,layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Land)
            return;
        
        // The effects above change only on entry, but the state change waits for the full clip.
        if (stateInfo.normalizedTime >= 1.0f)
        {
            target.SetState(Enemy.StateEnum.Idle);
            target.BeInvincible = false;

            // Faces straight along plus or minus z toward the attack target, in the same way
            // ComeIdle faces the player.
            target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0,
                (target.attackTargetObj.myTF.position.z - target.myTF.position.z)));

            if(!target.IsFaceRight)
                target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);

        }
    }

   
}
