/*
 * Hides its object once layer 0's current state finishes one play-through.
 */
using UnityEngine;

public class AnimatorHide : MonoBehaviour
{
    public Animator myAnimator;

    void Update()
    {
        if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            gameObject.SetActive(false);
        }
    }
}
