/*
 * Resets the enemy on init: shows the ball and hides its burst effect if one is assigned.
 */
using LSDK;
using UnityEngine;

public class DaZuiEnemy : SpecialEnemy
{

    public GameObject ball;
    public Transform ballBomEffect;
    protected override void SubInit()
    {
        ball.gameObject.SetActive(true);
        if (ballBomEffect)
        {
            ballBomEffect.gameObject.SetActive(false);
        }
    }
}
