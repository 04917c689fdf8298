/*
 * Mirrors the boss's state onto a child animator. SetStateType first writes the sub-index for
 * AttackStart, Attack or Happy, then the state itself as the StateI integer.
 */
using System;
using UnityEngine;
public class Venom : MonoBehaviour
{
    /// <summary>
    /// StateI gets these as integers, from None as 0 to Dead as 7, so reordering the members
    /// changes what the animator sees.
    /// </summary>
    public enum StateType
    {
        None,
        SkyMove,
        FlyMoveIn,
        AttackStart,
        Attack,
        Happy,
        Hurt,
        Dead
    }
    private StateType curStateType;
    private Animator animator;
    [NonSerialized]
    public int curAttackI;
    [NonSerialized]
    public int curHappyI;
    [NonSerialized]
    public int curStartI;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }


    public void SetStateType(StateType stateType)
    {
        switch (stateType) {
            case StateType.AttackStart:
                animator.SetInteger("StartI", curStartI);
                break;
            case StateType.Attack:

                animator.SetInteger("AttackI", curAttackI);
                break;
            case StateType.Happy:

                animator.SetInteger("HappyI", curHappyI);
                break;
        }

        curStateType = stateType;

        animator.SetInteger("StateI", (int)curStateType);
    }

}
