/*
 * Drives one spawned flying skill object through three phases: it creeps forward for moveTime,
 * then hovers and drops bullets for ShootBulletAllTime, and once that time is spent and the delay
 * from SetInit has run out, it homes on one sky enemy and damages it on contact. UpdateMove runs
 * every frame and reads the phase flags that Update sets, so movement and firing share
 * curMoveTime, BeStartShootBullet and BeTracker. While firing, it also kills living untracked
 * enemies that lie behind it on z. It shuts itself off when the game is won, when the player dies
 * during firing, or when it leaves the camera while homing.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlySkillObj : MonoBehaviour
{
	public GameObject bulletObj;   //子弹
	public float ShootBulletAllTime;    //子弹发射总时间
	public float shootBulletDelayTime;   //子弹发射间隔时间

	public GameObject topAni;
	public GameObject backAni;

	private Transform myTF;

	public float moveSpeed;        //缓慢前进速度
	public float moveTime;         //缓慢前进总时间
	public float moveTrackSpeed;    //追踪速度
	public int attack;      //攻击力
	public int addAttack;   //当前模型等级攻击力增量
	public HurtType hurtt;

	/// <summary>
	/// Computed in OnEnable as attack plus plane level times addAttack. For example, attack 10,
	/// addAttack 2 and level 3 give 16.
	/// </summary>
	private int attackDamage;         //总攻击Damage

	public GameObject DeadEffect;          //追踪死亡特效
	public AudioClip DeadAudioClip;         //追踪死亡音效

	private bool BeStartShootBullet;          //是否开始发射子弹
	private bool BeGetTrackerObj;
	private bool BeTracker;					//是否开始追踪模式

	/// <summary>
	/// Stays null until GetTargetBiont finds a candidate. While it is null, the homing phase flies
	/// straight along the current facing.
	/// </summary>
	private Biont TrackerBiont;               //追踪对象

	private float curMoveTime;                //当前缓慢前进总时间
	private float curShootTime;               //当前子弹发射总时间
	private float curShootDelayTime;          //当前子弹发射间隔时间
	private float distanceCamera;           //距离摄像机远近距离
	/// <summary>
	/// OnEnable does not reset this field, so its value comes only from SetInit. It counts down
	/// only after the firing time is used up.
	/// </summary>
	private float curTrackDelayTime;        //开始追踪间隔时间
	
	/// <summary>
	/// 追踪对象偏移坐标
	/// </summary>
	private Vector3 trackObjPos;

	void Awake ( )
	{
		myTF = base.transform;
	}

	void OnEnable()
	{
		BeStartShootBullet = false;

		topAni.SetActive(true);
		backAni.SetActive(true);

		// The x distance to the camera is measured once here and reused as the depth for the
		// in-camera test while homing.
		distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);

		curMoveTime = moveTime;
		curShootTime = ShootBulletAllTime;
		curShootDelayTime = shootBulletDelayTime;
		BeTracker = false;
		BeGetTrackerObj = false;

		TrackerBiont = null;
		
		attackDamage = attack + GameDataSave.GetLevel(RoleType.T_Plane , Data.self.curFollowCI) * addAttack;
		trackObjPos = Vector3.zero;
	}

	void Update()
	{
		if(Data.self.isGameWin)
		{
			gameObject.SetActive(false);
			return;
		}

		UpdateMove();

		// Until the creeping phase ends, UpdateMove is the only work done each frame.
		if(!BeStartShootBullet)return;

		curShootTime -= Tool.deltaTime;

		// The firing phase: one bullet per interval, plus the cull of enemies that are behind.
		if(curShootTime > 0)
		{
			ShootBullet();

			CheckEnemyPosition();

			if(FollowC.self.isDead)
			{
				gameObject.SetActive(false);
				return;
			}
		}
		else
		{
			// Every frame after firing ends, this keeps counting down. Once it reaches zero, the
			// homing setup below runs each frame, and GetTargetBiont returns early after the first
			// target is found.
			curTrackDelayTime -= Tool.deltaTime;
			if(curTrackDelayTime <= 0)
			{
				BeTracker = true;

				GetTargetBiont();

				backAni.SetActive(false);

				if(FollowC.self)
				{
					FollowC.self.BeInvincible = false;
				}
			}
		}
		
		if(BeTracker)
		{
			if(Tool.CheckInCamera(myTF , distanceCamera) == false)
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Call this after spawning to set how long the object waits, once firing ends, before it
	/// starts homing.
	/// </summary>
	public void SetInit (float trackdelay)
	{
		curTrackDelayTime = trackdelay;
	}

	/// <summary>
	/// 更新移动
	/// </summary>
	private void UpdateMove()
	{
		// Speed stays 0 in the firing phase (creeping is over and homing has not begun), so the
		// object hovers in place while it shoots.
		float speed = 0;

		if(curMoveTime > 0)
		{
			curMoveTime -= Tool.deltaTime;
			// When the creep timer reaches zero, firing is switched on and both firing timers are
			// restarted.
			if(curMoveTime <= 0)
			{
				BeStartShootBullet = true;

				curShootTime = ShootBulletAllTime;
				curShootDelayTime = shootBulletDelayTime;
			}

			speed = moveSpeed;
		}
		else if(BeTracker == true)
		{
			// It turns toward the target only while the target is alive and active. Otherwise it
			// keeps its last facing.
			if(TrackerBiont != null && TrackerBiont.isDead == false && TrackerBiont.gameObject.activeSelf)
			{
				Quaternion lookR = Quaternion.LookRotation(TrackerBiont.bodyCenterV3 + trackObjPos - myTF.position , Vector3.up);
				myTF.rotation = lookR;
			}

			speed = moveTrackSpeed;
		}

		// The move is along the current world forward, so a LookRotation above steers the homing
		// path directly.
		myTF.Translate(myTF.forward.normalized * speed * Tool.deltaTime, Space.World);
	}
	
	/// <summary>
	/// 发射子弹
	/// </summary>
	private void ShootBullet()
	{
		// The countdown starts at a full interval, so the first bullet comes one interval after
		// firing begins. With an interval of 0.2, bullets appear at about 0.2 s, 0.4 s, 0.6 s and
		// so on.
		curShootDelayTime -= Tool.deltaTime;
		if(curShootDelayTime <= 0)
		{
			curShootDelayTime = shootBulletDelayTime;
		}
		else
		{	
			return;
		}

		Data.self.objectPool.SetSpawn(bulletObj , myTF.position , Quaternion.identity);

	}

	/// <summary>
	/// 获得追踪目标
	/// </summary>
	private void GetTargetBiont()
	{
		// A candidate must be alive, inside the camera and ahead of the player on z. Untracked
		// enemies are preferred, and already tracked ones are picked only when no untracked one
		// qualifies. If nothing qualifies, the call does nothing and is tried again next frame.
		if(BeGetTrackerObj)return;
		
		int enemynum = Data.self.curSkyEnemyBionts.Count;
		
		List<Biont> targetList = new List<Biont>();
		List<Biont> targetList2 = new List<Biont>();
		
		for(int i = 0 ; i < enemynum ; i++)
		{
			float tdist = Mathf.Abs(Data.self.curSkyEnemyBionts[i].myTF.position.x - Camera.main.transform.position.x);
			bool incamera = Tool.CheckInCamera(Data.self.curSkyEnemyBionts[i].myTF , tdist);
			
			if(Data.self.curSkyEnemyBionts[i].isDead == false)
			{
				if(incamera)
				{
					if(Data.self.curSkyEnemyBionts[i].myTF.position.z > FollowC.self.myTF.position.z)
					{
						if(Data.self.curSkyEnemyBionts[i].BeTrackered == false)
						{
							targetList.Add(Data.self.curSkyEnemyBionts[i]);
						}
						else
						{
							targetList2.Add(Data.self.curSkyEnemyBionts[i]);
						}
					}
				}
			}
			
		}
		
		if(targetList.Count > 0)
		{
			TrackerBiont = targetList[Random.Range(0 , targetList.Count)];
		}
		else
		{
			if(targetList2.Count > 0)
			{
				TrackerBiont = targetList2[Random.Range(0 , targetList2.Count)];
			}
		}
		
		if(TrackerBiont != null)
		{
			BeGetTrackerObj = true;
			// The chosen enemy is marked as tracked so that other flying objects pick a different
			// one first.
			TrackerBiont.BeTrackered = true;
		}
	}

	/// <summary>
	/// 追踪子弹击中目标对象
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter ( Collider other )
	{
		// Only contact with the chosen target counts. Any other collider is ignored.
		if(TrackerBiont && other.gameObject == TrackerBiont.gameObject)
		{
			ObjectBase obb = TrackerBiont.gameObject.GetComponent<ObjectBase>();
			if(obb == null)return;
			
			if(hurtt == HurtType.None)
			{
				hurtt = HurtType.Red;
			}

			// The tracked mark is cleared before the damage, so the target can be picked again by
			// others.
			TrackerBiont.BeTrackered = false;
			obb.SetReceiveAttack(attackDamage, Vector3.zero , false , hurtt);
			
			Pool.SetRecycleOrDestroy(gameObject);
			gameObject.SetActive(false);
			
			// The effect sits 5 units along x from this object. For BossFly and Virus targets, y
			// and z are instead scattered within half the capsule height and radius around the
			// target's shoot point.
			Vector3 effectPos = myTF.position + new Vector3 (5, 0, 0);
			if(obb.GetComponent<BossFly> () != null)
			{
				effectPos.y = obb.GetShootTarPos ().y + Random.Range (-obb.GetCapsuleCollider().height / 2, obb.GetCapsuleCollider().height / 2);
				effectPos.z = obb.GetShootTarPos().z + Random.Range (-obb.GetCapsuleCollider().radius / 2, obb.GetCapsuleCollider().radius / 2);
			}
			else if(obb.GetComponent<Virus> () != null)
			{
				effectPos.y = obb.GetShootTarPos ().y + Random.Range (-obb.GetCapsuleCollider().height / 2, obb.GetCapsuleCollider().height / 2);
				effectPos.z = obb.GetShootTarPos().z + Random.Range (-obb.GetCapsuleCollider().radius / 2, obb.GetCapsuleCollider().radius / 2);
			}
			Data.self.objectPool.SetSpawn(DeadEffect, effectPos, Quaternion.identity, null, true);

			SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
			
		}
	}
	
	/// <summary>
	/// 检查敌人位置是否在子弹之后
	/// </summary>
	private void CheckEnemyPosition()
	{
		// Each living, untracked sky enemy whose z is below this object's z is killed through
		// SetDead.
		for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
		{
			if (Data.self.curSkyEnemyBionts[i].isDead == false && Data.self.curSkyEnemyBionts[i].BeTrackered == false)
			{
				if (Data.self.curSkyEnemyBionts[i].myTF.position.z < myTF.position.z)
				{
					ObjectBase obb = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
					if(obb)
					{
						obb.SetDead();
					}
				}
			}
		}
	}
}
