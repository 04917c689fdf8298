using UnityEngine;

public class GameDoubleHit : MonoBehaviour
{
	public Transform HitTF;
	public HitAni hitAni;

	void OnEnable()
	{
		// Hides the hit animation on enable so an earlier one does not linger.
		hitAni.gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void showHitAni(HitAniType aniType)
	{
		// HitAni ignores calls while an animation is still playing.
		hitAni.showHitAni(aniType);
	}

}
