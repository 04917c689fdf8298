/*
 * Controls one show pig through its child Animator by writing the ShowEnum value into the StateI
 * integer. Before that, the Special states store which variant to play in EndI, StartI or MiddleI.
 * State behaviours read curShowEnum to decide when to act, and call SetState to move on. id tells
 * the pigs apart, so only one of them drives the boss. On enable the pig returns to its original
 * parent and position and goes Idle.
 */
using System;
using UnityEngine;

public class PigShow : MonoBehaviour
{
    /// <summary>
    /// The member order sets the StateI value the Animator sees (None is 0, Idle is 4,
    /// SpecialMiddle is 10), so the members must keep this order.
    /// </summary>
    public enum ShowEnum
    {
        None,
        SpecialEnd,
        SpecialStart,
        Hurt,
        Idle,
        ComeProvocation,
        CarProvocation,
        Down,
        LandEscape,
        LandProvocation,
        SpecialMiddle
    }

    private Transform myTF;
    private Animator animator;
    [NonSerializedAttribute]
    public ShowEnum curShowEnum;
    private Transform oriParent;
    private Vector3 oriLocalPos;

    private int curEndI = 0;
    private int curStartI = 0;
    private int curMiddleI = 0;
    [NonSerializedAttribute]
    public BossShoePig bossShoePig;

    public int id;

    void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        oriParent = myTF.parent;
        oriLocalPos = myTF.localPosition;
    }

    void OnEnable()
    {
        myTF.SetParent(oriParent);
        myTF.localPosition = oriLocalPos;
        SetState(ShowEnum.Idle);
    }

    public void SetState(ShowEnum showEnum)
    {
        // Repeat requests are ignored. A new variant index for the current Special state is stored
        // but not sent until the state changes.
        if (curShowEnum == showEnum)
        {
            return;
        }
        switch (showEnum)
        {
            case ShowEnum.SpecialEnd: animator.SetInteger("EndI", curEndI); break;
            case ShowEnum.SpecialStart: animator.SetInteger("StartI", curStartI); break;
            case ShowEnum.SpecialMiddle: animator.SetInteger("MiddleI", curMiddleI); break;
        }
        animator.SetInteger("StateI", (int)showEnum);
        curShowEnum = showEnum;
    }

    public void SetSpecialEnd(int index)
    {
        curEndI = index;
        SetState(ShowEnum.SpecialEnd);
    }

    public void SetSpecialStart(int index)
    {
        curStartI = index;
        SetState(ShowEnum.SpecialStart);
    }

    public void SetSpecialMiddle(int index)
    {
        curMiddleI = index;
        SetState(ShowEnum.SpecialMiddle);
    }

    public void SetBoss(BossShoePig boss)
    {
        bossShoePig = boss;
    }

    /// <summary>
    /// Attaches the pig to the given transform at its origin with zero rotation; OnEnable undoes
    /// this.
    /// </summary>
    public void SetDead(Transform parent)
    {
        myTF.SetParent(parent);
        myTF.localPosition = Vector3.zero;
        myTF.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
