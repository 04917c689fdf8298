/*
 * Shows one hit animation at a time. showHitAni picks the sprite using the HitAniType value as an
 * index and ignores calls while one plays. Update hides it after one full play, and OnDisable
 * clears the busy flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAni : MonoBehaviour
{
	public Transform ani;
	public Animator myAnimator;
	public Image aniImg;
	public Sprite[] aniImgs;
	
	private bool beShowAni = false;
	// Use this for initialization
	void Start ()
	{
	
	}
	void OnDisable ()
	{
		beShowAni=false;
	}
	AnimatorStateInfo curAnimatorStateInfo;
	// Update is called once per frame
	void Update ()
	{
		checkTaskTip();
	}

    private void checkTaskTip()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.normalizedTime >= 1.0f)
        {
			beShowAni=false;
            gameObject.SetActive(false);
        }
    }
	public void showHitAni(HitAniType type)
	{
		if(beShowAni)
		{
			return;
		}
		beShowAni=true;
		int index=(int)type;
		aniImg.sprite=aniImgs[index];
		gameObject.SetActive(true);
	}
}
