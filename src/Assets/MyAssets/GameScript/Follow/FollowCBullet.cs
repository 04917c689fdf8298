/*
 * Moves one player bullet straight ahead each frame and tests it against the player's current
 * shoot target by distance rather than by physics contact. On a hit it spawns an impact effect,
 * applies the damage read from the player when it was enabled, and returns itself to the pool.
 */
using UnityEngine;

/// <summary>
/// 主角子弹
/// </summary>
public class FollowCBullet : MonoBehaviour
{
	public float attackspeed;                   //子弹飞行速度
	private int hurtVal;                        //伤害值
	private Transform thisTF;                   //当前对象
	public GameObject bulleteffect;  			//命中爆炸特效
	public HurtType hurtt;

	void Awake ( )
	{
		thisTF = transform;
	}

	void OnEnable()
	{
		FollowC fc = FollowC.self;
			
		if(fc)
		{
			// Damage is taken once per activation, so later changes to the player's damage do not
			// affect bullets already in flight.
			hurtVal = fc.GetDamage();
		}
	}

	/// <summary>
	/// 设置朝向
	/// </summary>
	/// <param name="shootPos">Shoot position.</param>
	public void SetDir (Vector3 shootPos)
	{
		// The aim direction runs from the player's position, not from this bullet's own spawn
		// point, to shootPos.
		thisTF.rotation = Quaternion.LookRotation(shootPos - FollowC.self.myTF.position);
	}

	/// <summary>
	/// 更新一些东东
	/// </summary>
	void Update()
	{
		transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);

		CheckAttack();
	}

	/// <summary>
	/// 检查并攻击物体
	/// </summary>
	void CheckAttack ()
	{
		// Only y and z are compared, and each against the capsule radius. With radius 2 and a
		// target at y 5, z 10, a bullet at y 4, z 11.5 counts as a hit, whatever its x. A shoot
		// position of exactly zero is treated as having no target.
		if(FollowC.self && FollowC.self.existShootBiont)
		{
			Biont biont = FollowC.self.existShootBiont;
			
			if(biont == null)
				return;
			
			Vector3 tararpos = biont.GetShootTarPos();
			if(tararpos == Vector3.zero)return;
			
			Vector3 curpos = thisTF.position;
			if(Mathf.Abs(curpos.z - tararpos.z) <= biont.GetCapsuleCollider().radius)
			{
				if(Mathf.Abs(thisTF.position.y - tararpos.y) <= biont.GetCapsuleCollider().radius)
				{					
					AddBulletEffect(biont);	//添加子弹爆炸特效
					//造成伤害
					
					if(hurtt == HurtType.None)
					{
						// The field itself is rewritten, so a pooled bullet keeps Red on later
						// uses.
						hurtt = HurtType.Red;
					}
					
					biont.SetReceiveAttack(hurtVal, Vector3.zero , false , hurtt);
					
					Pool.SetRecycleOrDestroy(gameObject);                                   
				}
			}
			
		}

	}

	/// <summary>
	/// 子弹命中爆炸特效
	/// </summary>
	void AddBulletEffect (Biont tfobj)
	{
		// The effect is placed at the target's shoot point, not at the bullet, and is skipped when
		// that point is zero.
		if(!tfobj)
			return;

		Vector3 tarv3 = tfobj.GetShootTarPos();

		if(tarv3 == Vector3.zero)
			return;

		if(bulleteffect)
		{
			GameObject go = Data.self.objectPool.SetSpawn(bulleteffect , tarv3 , Quaternion.identity , null , true);
			if(go)
			{
				go.SetActive(true);
			}
		}
	}
	
}
