/*
 * Acts as a breakable box that dies on its first accepted hit whatever the damage amount. If
 * GetBeInCamera passes and the box is not already dead, it plays Dead, disables its collider, and
 * shows the effect and sound. It then hides itself after delayHide seconds.
 */
using UnityEngine;

public class Box : Biont
{
	Animator animator;
	public Transform colliderTF;
	public float delayHide;
	public GameObject deadEffect;
	public AudioClip deadAC;
	void Awake()
	{
		myTF = transform;
		BeInvincible = false;
		isDead = false;
		animator = GetComponentInChildren<Animator>();
	}

	public override Vector3 getbodyCenterV3()
	{
		return myTF.position;
	}

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
	{
		if (!GetBeInCamera() || isDead)
		{
			return;
		}
		animator.Play("Dead", -1, 0);
		isDead = true;
		colliderTF.gameObject.SetActive(false);
		if (deadEffect)
		{
			deadEffect.SetActive(true);
		}
		if (deadAC)
		{
			SoundEffectMgr.self.SetPlayEffectAC(deadAC);
		}
		Tool.SetCoroutine(this, () =>
		{
			gameObject.SetActive(false);
		}, delayHide);
	}
}
