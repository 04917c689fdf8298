/*
 * Hides its object either delayHideTm seconds after each enable, or, with beDelayOnAniTM, when the
 * animator's layer 0 state finishes one play-through.
 */
using UnityEngine;

public class DealyHide : MonoBehaviour
{
    public float delayHideTm;
    public bool beDelayOnAniTM;
    [KV.VisibilityWithBool("beDelayOnAniTM",true)]
    public Animator myAnimator;
    void OnEnable()
    {
        if (!beDelayOnAniTM)
        {
            Tool.SetCoroutine(this, () =>
            {
                gameObject.SetActive(false);
            }, delayHideTm);
        }
    }
    void Update()
    {
        if(beDelayOnAniTM && myAnimator){
			if(myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime>=1.0f){
				gameObject.SetActive(false);
			}
		}
    }
}
