/*
 * Keeps an enemy waiting in ComeIdle until the player comes within detectionRadius along z, or
 * until it is already awake. It then marks itself awake and turns to face the player along z. Its
 * animator transform is mirrored or restored according to IsFaceRight, and control passes to
 * SetComeState.
 */
using UnityEngine;
public class ComeIdlePigNormal : StateMachineBehaviour
{
    protected Enemy target;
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
        if (target.curStateType != Enemy.StateEnum.ComeIdle)
            return;


        // Only the z gap counts here; once isAwake is set, the check passes at any distance.
        if (Mathf.Abs(target.myTF.position.z - Player.self.myTF.position.z) < target.detectionRadius || target.isAwake)
        {
            target.isAwake = true;
            // The look direction has only a z component, so the enemy faces straight along plus or
            // minus z toward the player.
            target.myTF.rotation = Quaternion.LookRotation(new Vector3(0f, 0f, Player.self.myTF.position.z - target.myTF.position.z));

            if (!target.IsFaceRight)
            {
                // isMonster7 enemies are flipped by negating the initial y angle, others by
                // negating the initial x scale.
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x , - target.initAngle.y, target.initAngle.z  );
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
            else {
                if (target.isMonster7) {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
            
            

            // Subclasses such as Monster3 and Monster6 override this to choose their opening clip
            // and state.
            target.SetComeState();
        }
    }

    
}
