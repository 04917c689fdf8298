/*
 * Drives a character Animator through integer parameters. SetStateType writes the state's ordinal
 * to StateI, plus a variant index for Idle or Pose, and Update polls layer 0 so that a finished
 * pose falls back to Idle. Enabling always restarts in Idle.
 */
using UnityEngine;

public class BearUI : MonoBehaviour
{
    public enum StateType
    {
        None,
        Idle,
        Pose,
    }
    StateType curStateType = StateType.Idle;

    Animator animator;
    AnimatorStateInfo stateInfo;

    public int idleI;
    public int poseI;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        SetStateType(StateType.Idle);
    }

    void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckState();
    }

    public void SetStateType(StateType state)
    {
        SetAnimator(state);
    }

    void SetAnimator(StateType state)
    {
        switch (state)
        {
            case StateType.Idle:
                animator.SetInteger("IdleI", idleI);
                break;
            case StateType.Pose:
                animator.SetInteger("PoseI", poseI);
                break;
            default:
                break;
        }

        // Ordinals become the controller's StateI values: None 0, Idle 1, Pose 2.
        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    void CheckState()
    {
        switch (curStateType)
        {
            case StateType.None:

                break;
            case StateType.Idle:


                break;
            case StateType.Pose:
                // Example: with poseI 2 this waits for the state named Pose2 to reach one full
                // play (normalizedTime 1), then returns to Idle.
                if (stateInfo.IsName("Pose" + poseI) && stateInfo.normalizedTime >= 1f)
                {
                    SetStateType(StateType.Idle);
                }
                break;
            default:
                break;
        }

    }


}
