/*
 * Moves a bullet forward and raycasts one frame's travel ahead of it. When the ray hits the enemy
 * layer, it applies hurtval as Red damage to that Biont and recycles itself. Speed and damage are
 * set by whoever spawns it.
 */
using UnityEngine;

public class FollowCNorAttOthersBullet : MonoBehaviour 
{
	private bool isgetpos;
	[System.NonSerialized] public float attackspeed;         //子弹速度
	[System.NonSerialized] public int hurtval;

	RaycastHit Hit = new RaycastHit();           //射线射线到的物体
	
	void Update()
	{
		transform.Translate (Vector3.forward * attackspeed * Tool.deltaTime);

		// The ray starts at the position after this frame's move and is as long as one frame's
		// step, so it checks the stretch the bullet will cover next frame.
		if (Physics.Raycast (transform.position , transform.forward, out Hit, attackspeed * Tool.deltaTime) && Hit.transform != null && Hit.transform.gameObject.layer == Data.self.enemyLayer) 
		{
			Hit.transform.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval , Vector3.zero , false , HurtType.Red);

			Pool.SetRecycleOrDestroy(gameObject);   
		}
	}
}
