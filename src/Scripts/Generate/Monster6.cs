/*
 * Enemy whose SetComeState opens with Walk. Its SubOnEnable resets it to invincible and not yet
 * entered, with its body hidden until EnterMonster6 shows it.
 */
using System;
using UnityEngine;
public class Monster6:Enemy
{
    /// <summary>
    /// NonSerialized keeps these runtime fields out of Unity's saved and inspector data.
    /// </summary>
    [NonSerialized]
    public float lastAttackTime;

    public GameObject body;
    [NonSerialized]
    public bool isEnter;
	public GameObject entereffect;
	public GameObject dasheffect;
	public GameObject yidongeffect;

    protected override void SubOnEnable()
    {
        BeInvincible = true;
        isEnter = false;
        lastAttackTime = 0f;

        if(body)
            body.SetActive(false);
		
    }

    public override void SetComeState()
    {
        myAnimator.Play("Walk", -1, 0);
        curStateType = StateEnum.Walk;
    }
    
}
