/*
 * Acts as a destructible prop. Each hit is subtracted from maxHP, and at zero or below the prop
 * marks itself dead and pushes its rigidbody away from the hit point once.
 */
using UnityEngine;

public class Decoration : MonoBehaviour
{
	public int maxHP;
	public float force;

	Rigidbody thisRigidbody;
	[System.NonSerialized]
	public bool isDead;

	void Awake()
	{
		thisRigidbody = GetComponent<Rigidbody>();
		isDead = false;
	}

	public void ReceiveAttack(int attack, Vector3 explosionPosition)
	{
		if (isDead) return;
		maxHP -= attack;
		if (maxHP <= 0)
		{
			Debug.Log("没血了");
			isDead = true;
			thisRigidbody.AddExplosionForce(force, explosionPosition, 0, 0.8f);
		}
	}
}
