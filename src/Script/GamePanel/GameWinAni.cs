/*
 * Plays a win animation once and then runs a callback. showWinAni activates the object and stores
 * the callback; Update waits for one full Animator play, calls it, and hides the object.
 */
using UnityEngine;
using System;

public class GameWinAni : MonoBehaviour
{
    public Animator win_animator;
    AnimatorStateInfo win_animatorstateinfo;
    System.Action backAction;
    // Update is called once per frame
    void Update()
    {
        checkWinAni();
    }

    public void showWinAni(System.Action back)
    {
        gameObject.SetActive(true);
        backAction = back;
    }

    private void checkWinAni()
    {
        win_animatorstateinfo = win_animator.GetCurrentAnimatorStateInfo(0);
        if (win_animatorstateinfo.normalizedTime >= 1.0f)
        {
            if (backAction != null)
            {
                backAction();
            }
            gameObject.SetActive(false);
        }
    }
}
