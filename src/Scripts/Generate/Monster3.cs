/*
 * Enemy whose SetComeState opens with the Dash clip and state, which DashMonster3 handles.
 */
using UnityEngine;
public class Monster3:Enemy
{
    public Transform roraeffect;
    public override void SetComeState()
    {
        myAnimator.Play("Dash", -1, 0);
        curStateType = StateEnum.Dash;
    }

}
