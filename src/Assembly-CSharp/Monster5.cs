/*
 * An enemy that holds an iceCream object. SetLaugh, called by bomfar on a player hit, switches it
 * to Laugh unless it is invincible or in one of the listed movement, adsorption or bubble states.
 */
using UnityEngine;

public class Monster5 : Enemy
{
    public GameObject iceCream;

    public void SetLaugh()
    {
        if (curStateType == StateEnum.Up ||
            curStateType == StateEnum.FlyAway ||
            curStateType == StateEnum.Down ||
            curStateType == StateEnum.Adsorption ||
            curStateType == StateEnum.BubbleControl ||
            curStateType == StateEnum.BubbleDown ||
            BeInvincible) return;
        SetState(StateEnum.Laugh);
    }
}
