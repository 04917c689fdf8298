/*
 * Enemy variant carrying jiangluosan, movedownSpeed and fallDownEffect, whose SetComeState starts
 * the Born clip from its beginning.
 */
using UnityEngine;
public class Monster1_jiangluosan:Enemy
{
    public Transform jiangluosan;

    public float movedownSpeed;

    public GameObject fallDownEffect;


    public override void SetComeState()
    {
        myAnimator.Play("Born", -1, 0);
        curStateType = StateEnum.Born;
    }


 
}
