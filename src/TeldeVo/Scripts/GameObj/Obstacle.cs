/*
 * Damages a player-layer body on collision contact at most once per attackCD seconds. Enter and
 * stay both clear BeAttack and set the cooldown end, and UpdateLogic re-arms it once time passes
 * attackTm. Because of this, a player resting against the obstacle is hit repeatedly.
 */
using UnityEngine;

public class Obstacle : ObjectBase
{
	bool BeAttack;
	public float attackCD;
	float attackTm;

	protected override void OnInit()
	{
		BeAttack = true;
		attackTm = 0;
	}

	protected override void UpdateLogic()
	{
		if (!BeAttack && Tool.time >= attackTm)
		{
			BeAttack = true;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == Data.self.playerLayer && BeAttack)
		{
			BeAttack = false;
			attackTm = Tool.time + attackCD;
			AttackBiont(collision);
		}
	}

	void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.layer == Data.self.playerLayer && BeAttack)
		{
			BeAttack = false;
			attackTm = Tool.time + attackCD;
			AttackBiont(collision);
		}
	}

	void AttackBiont(Collision collision)
	{
		// If the colliding object has no Biont, the cooldown has still been used up.
		Biont biont = collision.gameObject.GetComponent<Biont>();
		if (biont != null)
		{
			biont.SetReceiveAttack(attackDamage, Vector3.zero, false, HurtType.NON);
		}
	}
}
