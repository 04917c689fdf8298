/*
 * Runs a callback once, when the Animator's layer 0 state reaches the end of one play
 * (normalizedTime 1).
 */
using System;
using UnityEngine;

public class PanelInAni : MonoBehaviour
{
    public Animator inAni;
    AnimatorStateInfo ani_stateinfo;
    Action aniOverAction;
    void Update()
    {
        UpdateAni();
    }

    public void SetInAni(Action action)
    {
        aniOverAction = action;
    }

    void UpdateAni()
    {
        ani_stateinfo = inAni.GetCurrentAnimatorStateInfo(0);
        if (ani_stateinfo.normalizedTime >= 1)
        {
            if (aniOverAction != null)
            {
                // Cleared before invoking, so the callback can register a new one without it being
                // wiped.
                Action action = aniOverAction;
                aniOverAction = null;
                action();
            }
        }
    }
}
