/*
 * Fires a burst from the player's shoot points: after an initial delay it fires shootNum volleys
 * spaced by shootCD, then deactivates itself. Each volley lights every muzzle flash, spawns a
 * bullet at each shoot point aimed at the player's target position, and plays the attack sound.
 */
using UnityEngine;

/// <summary>
/// 普通攻击状态
/// </summary>
public class FollowCNormalAttack : MonoBehaviour
{
	public GameObject bullet;                   //子弹
	public GameObject[] gunflower;      //枪口焰

	public AudioClip AttackAudioClip;			//攻击音效

	public float delay;                             //发射子弹开始延迟
	public int shootNum;                            //发射子弹个数
	public float shootCD;                           //每颗子弹发射子弹间隔

	private float shootTm;
	private int count;                       //当前发射子弹总数

	void OnEnable()
	{
		//计算发射子弹开始时间
		shootTm = Tool.time + delay;
		//总数初始化为0
		count = 0;
	}

	/// <summary>
	/// Timing goes by Tool.time and is checked once per frame. With delay 0.1, shootCD 0.2 and
	/// shootNum 3, volleys come at about 0.1, 0.3 and 0.5 s after enabling, and the object then
	/// turns off.
	/// </summary>
	void Update()
	{
		//如果子弹个数大于发射总个数，就返回
		if(count >= shootNum)
			return;
		//如果主角为空返回
		if(FollowC.self == null)
			return;
		//时间大于等于发射时间
		if(Tool.time >= shootTm)
		{
			//设置开始射击时间
			shootTm = Tool.time + shootCD;
			//发射子弹
			Shoot();
			//总发射子弹个数递增
			count++;
			//如果子弹个数大于等于发射总数
			if(count >= shootNum)
			{
				//隐藏自身
				this.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 发射一颗子弹
	/// </summary>
	void Shoot ()
	{
		GameObject sopb = null;
		int i;
		for (i = 0; i < gunflower.Length; i++) 
		{
			gunflower [i].SetActive (true);
		}

		// Each shoot point gets its own bullet, so one volley holds as many bullets as the player
		// has shoot points.
		for(int j = 0 ; j < FollowC.self.shootpoint.Length ; j++)
		{
			sopb = Data.self.objectPool.SetSpawn(bullet , FollowC.self.shootpoint[j].transform.position , Quaternion.identity , null , true).gameObject;
			//发射朝向目标对象位置
			if(sopb.GetComponent<FollowCBullet>() != null)
			{
				sopb.GetComponent<FollowCBullet>().SetDir(FollowC.self.shootTargetPos);
			}
		}
		
		SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
	}

}
