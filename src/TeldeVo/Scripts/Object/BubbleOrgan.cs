/*
 * Toggles a hazard effect, on for showTm and off for hideTm seconds. While the effect is on, it
 * hurts the player and calls CreateBubble on enemies inside its trigger. With isLoopAttack off it
 * acts only on entry. With isLoopAttack on, OnTriggerStay hits the player at most once per
 * attackCD and calls CreateBubble on enemies every physics step they stay.
 */
using UnityEngine;

public class BubbleOrgan : MonoBehaviour
{
	public GameObject effect;
	public float showTm;
	public float hideTm;
	float ctlTm;
	bool isShow;

	public int attackToPlayer;
	public HurtType hurtType;
	public bool isLoopAttack;
	[KV.VisibilityWithBool("isLoopAttack")]
	public float attackCD;
	float attackTm;
	bool isCanAttack;

	void Start()
	{
		isShow = true;
		ctlTm = showTm + Tool.time;
		effect.SetActive(isShow);
		attackTm = 0;
		isCanAttack = true;
	}

	void Update()
	{
		if (Tool.time >= ctlTm)
		{
			// The next duration is chosen before isShow flips. For example, with showTm 2 and
			// hideTm 3, the effect is on for 2 seconds and off for 3.
			ctlTm = (isShow ? hideTm : showTm) + Tool.time;
			isShow = !isShow;
			effect.SetActive(isShow);
		}
		// The cooldown can only clear while the effect is shown, so it cannot run out during an
		// off phase.
		if (isShow && !isCanAttack && Tool.time >= attackTm)
		{
			isCanAttack = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!isShow || isLoopAttack)
		{
			return;
		}
		if (other.gameObject.layer == Data.self.playerLayer)
		{
			Player player = other.GetComponent<Player>();
			if (player)
			{
				player.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
			}
		}
		else if (other.gameObject.layer == Data.self.enemyLayer)
		{
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if (enemy != null)
			{
				enemy.CreateBubble();
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (!isLoopAttack || !isShow)
		{
			return;
		}
		if (other.gameObject.layer == Data.self.playerLayer)
		{
			if (!isCanAttack)
			{
				return;
			}
			Player player = other.GetComponent<Player>();
			if (player)
			{
				isCanAttack = false;
				attackTm = attackCD + Tool.time;
				player.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
			}
		}
		else if (other.gameObject.layer == Data.self.enemyLayer)
		{
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if (enemy != null)
			{
				enemy.CreateBubble();
			}
		}
	}
}
