/*
 * Drives a companion soldier that follows a Player, picks the nearest visible enemy and shoots it,
 * and in fly mode moves by touch or mouse drag inside camera limits. Every state change goes
 * through SetState, which handles leaving the current state, and then SetAnimParam, which writes
 * the enum value to the Animator. Update runs the fly-mode movement, attract and shield timers and
 * propeller effect toggles each frame, but only while IsStandBy is false. Incoming damage goes
 * through SetReceiveAttack, where shield value, virus buffs and the saved HP in Data.self shape
 * the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FollowC : Biont
{
	#region 常量
	private const float moveToPlayerLimit = 2f;
	private const float checkCD = 0.1f;
	#endregion

	/// <summary>
	/// The Animator receives (int)StateEnum as "StateI", so each member's position is its animator
	/// value; inserting or reordering members shifts every value after it.
	/// </summary>
	public enum StateEnum
	{
		None,
		#region 盔甲战士
		Come,
		Stand,
		MoveToAttack,
		Follow,
		AwayEnemy,
		MoveToAnotherSide,
		AttackStay,
		Attack,
		Hurt,
		SpecialHurt,
		SpecialStand,
		Dead,
		MoveToPlayer,
		#endregion


		#region 飞行射击
		/// <summary>
		/// 飞行出场
		/// </summary>
		FlyShoot_In,
		/// <summary>
		/// 飞机变形
		/// </summary>
		FlyShoot_Ready,
		/// <summary>
		/// 盘旋
		/// </summary>
		FlyShoot_Idle,
		/// <summary>
		/// 射击
		/// </summary>
		FlyShoot_Attack,
		/// <summary>
		/// 伤害
		/// </summary>
		FlyShoot_Hurt,
		/// <summary>
		/// 尝试
		/// </summary>
		FlyShoot_Try,
		#endregion


		#region 加速
		AccelerateReady,
		Accelerate,
        #endregion

        FlyShoot_Fly ,

        Rotate,
        ToSky,
    }
	/// <summary>
	/// Reassigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	static public FollowC self;

	[NonSerialized]
	public StateEnum curStateType;
	public int id;
	public int distanceWithHero;
	public int addDistanceWithHero;
	public int standHightVal;
	bool isToLeft;
	[NonSerialized]
	public float moveTargetDis;
	public float BackMoveSpeed;
	public float MoveSpeed;
	public float ToAttackSpeed;
	public float EnterSpeed;
	public float EnterPosZ;
	public float CanAttackDis;
	public float FoundMonsterDis;
	public float LockSceneDis;
	[NonSerialized]
	public bool isNeedToLockScene;
	public GameObject PlaneDeadBom;
	public AudioClip deadAudioClip;
	public AudioClip skillTalkAudio;
	public AudioClip greatHurtAudio;
	public float hurtAcCD;
	bool isCanPlayHurtAC;
	public AudioClip skillAudioClip;
	public float BloodBarHeight;
	[NonSerialized]
	public GameObject MyHPTF;
	public float StartToFlyTime;
	public float SpeFlyTime;
	public float SpeStandTime;
	float lastToFlyTime;
	private bool isStandBy;
	public bool IsStandBy
	{
		get
		{
			return isStandBy;
		}
		set
		{
			isStandBy = value;
		}
	}
	[NonSerialized]
	public bool isWaitIng;
	[NonSerialized]
	public bool isMoveBack;

	public FollowCNormalAttack normalAttack;
	public float perShootTime;
	public int ShootNumToMissile;
	public GameObject[] shootpoint;
	[NonSerialized]
	public float attackTm;
	int attackTimes;
	public Biont existShootBiont;
	public FollowCSkill followCskill;
	public GameObject skillEffect;
	public float ContrlSkillCanMoveTime;
	public GameObject[] bodies;
	[NonSerialized]
	public int level;
	[NonSerialized]
	public float ang;
	[CNName("螺旋桨特效正", false)]
	public GameObject flyEffect;
	[CNName("螺旋桨特效反", false)]
	public GameObject flyEffect2;
	#region 清除麻痹炸弹火焰攻击
	[NonSerialized]
	public Player player;
	[NonSerialized]
	public Vector3 shootTargetPos;
	#endregion
	Vector3 capsuleColliderCenterV3;
	[NonSerialized]
	public PlaneBear bear;
	Rigidbody thisRigidbody;
	float lastMoveZ;
	float avgMoveZ;
	int flyI;
	public Transform tryflyeffect;
	public Transform relifeeffect;
	public GameObject flyShoot;
	public float flyMoveSpeed;
	public float flyMoveASpeed;
	public GameObject FlyComeInAni;
	Animator flyChangeAniCloud;
	[NonSerialized]
	public bool BeInFlyModelAni;
	bool BeControlMove;
	float curFlyMoveSpeed;
	bool beChangeFlyAni;
	[NonSerialized]
	public bool beChangeFlyAniOver;
	bool beTouchPoint;
	Vector3 lastTouch;
	Vector3 nowTouch;
	int lastTouchCount;
	bool isBeTouch;
	float stayNoMove;
	[Range(0, 1)]
	public float HpWarningNum = 0.2f;
    // fly shoot model, player control movement.
	List<Vector3> movePosList = new List<Vector3>();
	public FollowCFlySkill flySkill;
	[NonSerialized]
	public bool bePlayerInSkill;
	public Vector3 rotateTarget;
	public Action actionAfterRotate;
	bool isAttract;
	float attractTm;
	float checkTm;
	float shieldTm;
	int shieldVal;
	bool isShielding;
	[NonSerialized]
	public bool isNoBossFly;
	public GameObject accelerateEffect;
	public GameObject shieldEffect;

	[NonSerialized]
	public float distoboss = 0;
	public Vector3 fixdlgpos;
	public AudioClip[] reviveAC;
	public TurnRed turnRed;

	/// <summary>
	/// Caches components and the collider centre scaled by localScale.x; Update adds that offset to
	/// the position to get bodyCenterV3 in fly mode.
	/// </summary>
	private void Awake()
    {
        // 只会有一个FollowC对象激活。self指向当前激活对象
		self = this;
		myTF = base.transform;
		myAnimator = base.GetComponentInChildren<Animator>();
		thisRigidbody = base.GetComponent<Rigidbody>();
        // FollowC自己所装的CapsuleCollider
		thisCapsuleCollider = base.GetComponent<CapsuleCollider>();
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
		bear = base.GetComponentInChildren<PlaneBear>();
		// distoboss starts at 0, so by default it becomes CanAttackDis; any value outside (8,
		// CanAttackDis) is replaced the same way, e.g. 5 with CanAttackDis 12 becomes 12.
		if (distoboss <= 8 || distoboss >= CanAttackDis)
		{
			distoboss = CanAttackDis;
		}
    }

	/// <summary>
	/// Revives with full re-initialisation, a random revive clip and 5 seconds of invincibility.
	/// Virus buffs and queued fly moves are cleared, and it re-enters through FlyShoot_In or
	/// SpecialStand depending on the current mode.
	/// </summary>
	public void Relife()
	{
		BeInvincible = true;
		SetBody(true);
		if (relifeeffect)
			relifeeffect.gameObject.SetActive(true);
		SetInit();
		SoundEffectMgr.self.SetPlayEffectAC(reviveAC[UnityEngine.Random.Range(0, reviveAC.Length)]);
		if (Data.self.beFlyModel)
			SetState(StateEnum.FlyShoot_In);
		else
			SetState(StateEnum.SpecialStand);
		Data.self.SetEnemyTarget();
		RemoveAllVirus();
		movePosList.Clear();
		Tool.SetCoroutine(this, () => { BeInvincible = false; }, 5f);
	}
	/// <summary>
	/// Each enable restarts the entry sequence: the soldier is placed at its follow slot shifted by
	/// EnterPosZ along world z, and then enters Come.
	/// </summary>
	private void OnEnable()
	{
        // 设置FollowC对象的Player成员
		SetPlayerTarget(Player.self);
		SetInit();
		BeControlMove = BeInFlyModelAni = beChangeFlyAniOver = isNoBossFly = false;
		Vector3 posVt = GetFollowPos();
		posVt.z += EnterPosZ;
		myTF.position = posVt;
		lastMoveZ = 0;
		virusBuffs = new List<VirusBuff>();

		SetState(StateEnum.Come);
	}

	/// <summary>
	/// Resets combat flags and HP from the saved record for this id. It spawns an HP bar unless
	/// isDirectStart is set, and OnDisable recycles that bar.
	/// </summary>
	private void SetInit()
	{
		BeInvincible = false;
		isTryFly = false;
		existShootBiont = null;
		IsStandBy = true;
		isDead = false;
		isAttract = false;
        // player在skill的时候是不能动的。
		bePlayerInSkill = false;
        isCanPlayHurtAC = true;
		attractTm = 0;
		curFlyMoveSpeed = flyMoveSpeed;
		attackTm = 0;
		curStateType = StateEnum.None;
		// A saved HP of zero or less restarts at a tenth of MaxHp, because checkCD is 0.1: MaxHp
		// 500 gives curHp 50.
		if ((int)Data.self._saveFollowC[id].Hp <= 0)
		{
			curHp = (int)((int)Data.self._saveFollowC[id].MaxHp * checkCD);
		}
		else
		{
			curHp = (int)Data.self._saveFollowC[id].Hp;
		}
		level = GameDataSave.GetLevel(RoleType.T_Plane, id);
		maxHp = (int)Data.self._saveFollowC[id].MaxHp;
        if (!Data.self.isDirectStart)
		{
			MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
			MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
			MyHPTF.GetComponent<BiontHp>().HpIma.sprite = MyHPTF.GetComponent<BiontHp>().HpSprite[2];
			MyHPTF.gameObject.SetActive(true);
		}
		SetCanShoot(false);
		if (turnRed != null)
			turnRed.SetTurnInit();
        if (accelerateEffect)
        {
            accelerateEffect.SetActive(false);
        }

        // shield是plane士兵的盾 护盾
        if (shieldEffect)
        {
            shieldEffect.SetActive(false);
        }
	}

    // 设置与plane士兵绑定的Player对象。
	public void SetPlayerTarget(Player player)
	{
		this.player = player;
	}
	#region Hp
	/// <summary>
	/// Refreshes the existing HP bar with the current curHp; it does nothing if no bar was spawned.
	/// </summary>
	public void SetHpInit()
	{
		if (MyHPTF)
		{
			MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
		}
	}
	#endregion
	/// <summary>
	/// Releases the pooled HP bar and destroys the cloud animator that SetFlyModel instantiated, so
	/// the next SetFlyModel builds a fresh one.
	/// </summary>
	private void OnDisable()
	{
		if (MyHPTF)
		{
			Pool.SetRecycleOrDestroy(MyHPTF);
		}
		MyHPTF = null;
		if (flyChangeAniCloud)
		{
			DestroyObject(flyChangeAniCloud.gameObject);
			flyChangeAniCloud = null;
		}
	}

	private void Update()
	{
        // If IsStandBy is true, then do nothing in this Update() function.
		if (IsStandBy)
			return;
		// bodyCenterV3 is only refreshed here in fly mode; the HP bar uses it as its spawn point.
		if (Data.self.beFlyModel)
		{
			bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
		}
		UpdateFlyTouchMove();
		CheckAttract();
        CheckCD();
		if (Data.self.beFlyModel && Data.self.isGameWin)
		{
			SetCanShoot(false);
		}

		// IsToLeft is recomputed from the current forward vector, and the two propeller effects
		// are kept mutually exclusive.
		if (IsToLeft)
		{
			if (flyEffect != null)
				if (flyEffect.activeSelf)
					flyEffect.SetActive(false);
			if (flyEffect2 != null)
				if (!flyEffect2.activeSelf)
					flyEffect2.SetActive(true);
		}
		else
		{
			if (flyEffect != null)
				if (!flyEffect.activeSelf)
					flyEffect.SetActive(true);
			if (flyEffect2 != null)
				if (flyEffect2.activeSelf)
					flyEffect2.SetActive(false);
		}
	}

	/// <summary>
	/// The shield ends when its time runs out here, or earlier when SetReceiveAttack drains its
	/// value.
	/// </summary>
	void CheckCD()
	{
		if (isShielding)
		{
			shieldTm -= Tool.deltaTime;
			if (shieldTm <= 0)
			{
				OverShield();
			}
		}
	}

    // 寻找附近怪物
	public void FindAttackTarget()
	{
		if (bePlayerInSkill)
			return;

		if (existShootBiont != null && !existShootBiont.isDead)
			return;

        Data data = Data.self;
		List<Biont> skyList = data.curSkyEnemyBionts;
		float dis = 0;
		float tempDis = 0;
		existShootBiont = null;
        dis = FoundMonsterDis;
		for (int i = 0; i < skyList.Count; i++) {
            // biont是所有怪物数据类，sky是全部飞行怪物数据类
			if (skyList[i] && skyList[i].GetBeInCamera() && !skyList[i].BeInvincible && !skyList[i].isDead && skyList[i].isAwake)
			{
				tempDis = skyList[i].myTF.position.z - myTF.position.z;
				if (Mathf.Abs(tempDis) < dis)
				{
					dis = Mathf.Abs(tempDis);
					existShootBiont = skyList[i];
				}
			}
		}
        // 优先天上的
		dis = FoundMonsterDis;
		if (existShootBiont == null)
		{
			List<Biont> groundList = Data.self.curGroundEnemyBionts;
			for (int i = 0; i < groundList.Count; i++)
			{
				if (groundList[i] && groundList[i].GetBeInCamera() && !groundList[i].isDead && groundList[i].isAwake && !groundList[i].BeInvincible && (groundList[i].GetShootTarPos() != Vector3.zero))
				{
					tempDis = groundList[i].myTF.position.z - myTF.position.z;
					if (Mathf.Abs(tempDis) < dis)
					{
						dis = Mathf.Abs(tempDis);
						existShootBiont = groundList[i];
					}
				}
			}
		}

        // 如果上面都没有找到单位，看笼子。
		if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage && existShootBiont == null)
		{
			dis = FoundMonsterDis;
			List<Biont> cageList = Data.self.curCages;
			for (int i = 0; i < cageList.Count; i++)
			{
				if (cageList[i] && cageList[i].GetBeInCamera() && !cageList[i].isDead && !cageList[i].BeInvincible)
				{
					tempDis = cageList[i].myTF.position.z - myTF.position.z;
					if (Mathf.Abs(tempDis) < dis)
					{
						dis = Mathf.Abs(tempDis);
						existShootBiont = cageList[i];
					}
				}
			}
		}
	}

    // 士兵自动寻找到目标后，移动到自己射击距离范围内，开始射击
	public bool EnterAttackState()
	{
		if (existShootBiont == null || existShootBiont.isDead)
			return false;
		if (Mathf.Abs(existShootBiont.myTF.position.z - myTF.position.z) > CanAttackDis)
		{
			SetRotate(existShootBiont.myTF.position, () =>
			{
				SetState(StateEnum.MoveToAttack);
			});
		}
		else
		{
			Vector3 forwardDir = existShootBiont.myTF.position - myTF.position;
			forwardDir.x = 0;
			if (Vector3.Angle(forwardDir, IsToLeft ? Vector3.back : Vector3.forward) <= 45)
			{
				if (curStateType != StateEnum.AttackStay)
					SetState(StateEnum.AttackStay);
			}
			else
			{
				// Tests a point on the soldier's own side of the target, offset by (CanAttackDis +
				// own y − target y) / 2: with CanAttackDis 10, own y 4 and target y 2 the point is
				// 6 units from the target. An off-screen point selects AwayEnemy, an on-screen one
				// MoveToAnotherSide.
				if (Tool.CheckIsOutOfCamera(new Vector3(myTF.position.x, myTF.position.y, existShootBiont.myTF.position.z + (CanAttackDis + myTF.position.y - existShootBiont.myTF.position.y) / 2 * ((myTF.position.z > existShootBiont.myTF.position.z) ? 1 : -1)), 0))
				{
					SetRotate(existShootBiont.myTF.position, () =>
					{
						SetState(StateEnum.AwayEnemy);
					});
				}
				else
				{
					SetRotate(existShootBiont.myTF.position, () =>
					{
						SetState(StateEnum.MoveToAnotherSide);
					}
					);
				}

			}
		}
		return true;
	}
	protected void playtalkAudio()
	{
        SoundEffectMgr.self.SetPlaySpeakAC(skillTalkAudio);
        SoundEffectMgr.self.SetPlayEffectAC(skillAudioClip);
    }

    /// <summary>
    /// Freezes both the soldier (IsStandBy) and the player (IsPlayerInSkill) for
    /// ContrlSkillCanMoveTime, then spawns the skill effect.
    /// </summary>
    public void DoControlSkill()
	{
		playtalkAudio();
		Data.self.IsPlayerInSkill = true;// 让玩家不能动
		SetState(StateEnum.Stand);
		IsStandBy = true;
		Tool.SetCoroutine(this, () =>
		{
			IsStandBy = false;
			Data.self.IsPlayerInSkill = false;
		}, ContrlSkillCanMoveTime);
		Vector3[] corner = CameraMgr.self.getCornersPos();// 获取相机范围
		Vector3 pos;// 计算技能特效的相关位置
		// The effect sits 10 units inside the camera corner on the side the player faces,
		// vertically halfway between corners 0 and 3.
		pos.z = corner[0].z + 10;
		pos.y = (corner[0].y - corner[3].y) / 2 + corner[3].y;
		pos.x = corner[0].x;
		if (!player)
			return;
		Vector3 posPlayer = player.myTF.position;
		if (player)
		{
			Quaternion rot = Quaternion.identity;
			if (!player.isLookRight)
			{
				rot.y = 180;
				pos.z = corner[1].z - 10;
			}
			// Id 2 uses the camera-edge position. The other ids use the player position, and id 5
			// first has its z moved to the midpoint of corners 0 and 3.
			if (id == 5)
				posPlayer.z = (corner[0].z + corner[3].z) / 2;
			Data.self.objectPool.SetSpawn(skillEffect, id == 2 ? pos : posPlayer, rot);

		}
	}

	/// <summary>
	/// attackTimes grows once per Attack entry in SetAnimParam; once it reaches ShootNumToMissile
	/// and the target lives, the counter resets and the missile object activates. With a dead
	/// target the count is kept for the next call.
	/// </summary>
	public void MissileSkill()
	{
		if (attackTimes >= ShootNumToMissile)
		{
			if (existShootBiont && !existShootBiont.isDead)
			{
				attackTimes = 0;
				followCskill.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Dead is terminal: once entered, no further state can be set.
	/// </summary>
	public void SetState(StateEnum stateEnum)
	{
		bool canSetState = true;
		switch (curStateType)
		{
			case StateEnum.Dead:
				canSetState = false;
				break;
			case StateEnum.Attack:
				// Leaving Attack schedules the next shot perShootTime later and squares the facing
				// back to straight ahead.
				attackTm = Tool.time + perShootTime;//记录连续的两次射击时间
				myTF.rotation = Quaternion.LookRotation(IsToLeft ? Vector3.back : Vector3.forward);
				// A cage target is dropped whenever any ground or sky enemy exists, so the next
				// search prefers enemies over cages.
				if (existShootBiont != null && existShootBiont.gameObject.GetComponent<Cage>())
				{
					if (Data.self.curGroundEnemyBionts.Count > 0 || Data.self.curSkyEnemyBionts.Count > 0)
						existShootBiont = null;
				}
				break;
			default:
				break;
		}
		if (!canSetState)
			return;
		SetAnimParam(stateEnum);
	}
	void SetAnimParam(StateEnum stateEnum)
	{
		switch (stateEnum)
		{
			case StateEnum.Attack:
				attackTimes++;
				// Entering Attack assumes existShootBiont is set. Ground targets are aimed at with
				// a pitch toward the midpoint between the soldier's height and the target's
				// height; sky targets keep the current rotation.
				shootTargetPos = existShootBiont.GetShootTarPos();
				if (!Data.self.curSkyEnemyBionts.Contains(existShootBiont))
					myTF.rotation = Quaternion.LookRotation(new Vector3(shootTargetPos.x, (shootTargetPos.y + myTF.position.y) / 2, shootTargetPos.z) - myTF.position);
				break;
			case StateEnum.FlyShoot_Attack:
				SetFlyAttackAnimator(1);
				break;
			default:
				break;
		}
		myAnimator.SetInteger("StateI", (int)stateEnum);
		curStateType = stateEnum;
	}
	/// <summary>
	/// Smooths the direction of z movement. A sign flip discards the previous sample before
	/// averaging: last 2 and new −1 reset last to 0, so the average is −0.5 and flyI becomes 0. A
	/// nonnegative average gives flyI 1.
	/// </summary>
	void SetFlyAttackAnimator(float moveZ)
	{
		if (lastMoveZ * moveZ < 0)
		{
			lastMoveZ = 0;
		}
		avgMoveZ = (moveZ + lastMoveZ) / 2;
		lastMoveZ = moveZ;
		if (avgMoveZ >= 0)
		{
			if (flyI == 1)
				return;
			flyI = 1;
		}
		else
		{
			if (flyI == 0)
				return;
			flyI = 0;
		}
	}

	public void SetBody(bool isShow)
	{
		for (int i = 0; i < bodies.Length; i++)
		{
			bodies[i].SetActive(isShow);
		}
	}
	/// <summary>
	/// Ignored while invincible, during the boss camera, during the fly transition and acceleration
	/// states, while the player is in a skill, or after death.
	/// </summary>
	public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // 飞机变形升天的过程，会触发状态为FlyShoot_In，设BeInvincible，为免受攻击。
		if (BeInvincible || Data.self.BeBossComeCamera || curStateType == StateEnum.AccelerateReady || curStateType == StateEnum.Accelerate || curStateType == StateEnum.FlyShoot_In || curStateType == StateEnum.FlyShoot_Ready || curStateType == StateEnum.FlyShoot_Try || bePlayerInSkill)
			return;
		if (isDead)
			return;
		// While GetPassChapterI() is below zero, hits at or below 80% HP deal nothing: with maxHp
		// 100 and curHp 80 the attack becomes 0.
		if (GameDataSave.GetPassChapterI()<0 && (float)curHp / (float)maxHp <= 0.8f)
		{
			attack = 0;
		}
		// The shield absorbs the whole hit even if the hit exceeds shieldVal, and HP is untouched
		// for that hit.
		if (isShielding)// 如果在护盾状态，伤量从护盾值里扣，护盾值全扣完，关闭护盾
		{
			shieldVal -= attack;
			if (shieldVal <= 0)
			{
				OverShield();
			}
			return;
		}

        SetHurtTypeBuff(hurtType, force);
		// With isDirectStart set, hurt reactions still play but HP never drops.
		if (!Data.self.isDirectStart)
			curHp -= attack;
		if (curHp <= 0)  //说明机兵死亡
		{
			isDead = true;
			Data.self.SetEnemyTarget();
			SoundEffectMgr.self.SetPlayEffectAC(deadAudioClip);
			PlaneDeadBom.SetActive(true);
			if (MyHPTF)
			{
				MyHPTF.SetActive(false);
			}
			SetState(StateEnum.Dead);
			// Death also sets beBtnDisable, which SetFlySkill checks before allowing the fly
			// skill.
			Data.self.beBtnDisable = true;
		}
	}

	/// <summary>
	/// In fly mode every hit flashes red and enters FlyShoot_Hurt unless already there. On foot the
	/// reaction depends on hurtType: Red only flashes, HardHurt plays the hurt sound and enters
	/// Hurt, SpecialHurt enters SpecialHurt.
	/// </summary>
	private void SetHurtTypeBuff(HurtType hurtType, Vector3 force)
	{
		if (Data.self.beFlyModel)
		{
			if (curStateType != StateEnum.FlyShoot_Hurt)
			{
				SetTurnRed();
				if (isCanPlayHurtAC)
				{
					// The hurt sound is throttled: the flag reopens hurtAcCD seconds later, so
					// hits in between stay silent.
					isCanPlayHurtAC = false;
					SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
					Tool.SetCoroutine(this, () =>
					{
						isCanPlayHurtAC = true;
					}, hurtAcCD);
				}
				SetState(StateEnum.FlyShoot_Hurt);
			}
		}
		else
		{
			if (hurtType == HurtType.Red)
			{
				SetTurnRed();
			}
			else if (hurtType == HurtType.HardHurt)
			{
				if (isCanPlayHurtAC)
				{
					isCanPlayHurtAC = false;
					SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
					Tool.SetCoroutine(this, () =>
					{
						isCanPlayHurtAC = true;
					}, hurtAcCD);
				}
				SetState(StateEnum.Hurt);
			}
			else if (hurtType == HurtType.SpecialHurt)
			{
				SetState(StateEnum.SpecialHurt);
			}
		}
	}

    // turn red 特效
	public void SetTurnRed()
	{
		if (turnRed != null)
			turnRed.SetTurnRed();
	}

    // 计算士兵无人机的攻击力。
	public override int GetDamage()
	{
		int baseDamage = (int)Data.self.FollowCPropertys[id].BaseDamage;
		int level = GameDataSave.GetLevel(RoleType.T_Plane, id);
		int addDamage = (int)Data.self.FollowCPropertys[id].DamageAddWithLevel;
		return baseDamage + level * addDamage;
	}

	/// <summary>
	/// Same formula as GetDamage but from the collision damage fields.
	/// </summary>
	public int GetColliderDamage()
	{
		int baseDamage = (int)Data.self.FollowCPropertys[id].ColliderDamage;
		int level = GameDataSave.GetLevel(RoleType.T_Plane, id);
		int addDamage = (int)Data.self.FollowCPropertys[id].ColliderDamageAddWithLevel;
		return baseDamage + level * addDamage;
	}

	#region 飞行射击

	/// <summary>
	/// Switches to fly mode by hiding the normal attack, jumping to the fly-mode target position
	/// and playing the cloud transition. The cloud is instantiated once, parented under this
	/// transform at the prefab's local position, and reused while it exists.
	/// </summary>
	public void SetFlyModel()
	{
		normalAttack.gameObject.SetActive(false);
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlyToSky);
		SetState(StateEnum.FlyShoot_Fly);
		myTF.position = FlyShootModel.self.targetPos.position;
		if (flyChangeAniCloud == null)
		{
			Vector3 pos = Data.self.FlyModelChangeAni.transform.localPosition;
			GameObject cloud = Instantiate(Data.self.FlyModelChangeAni);
			cloud.transform.SetParent(myTF);
			cloud.transform.localPosition = pos;
			flyChangeAniCloud = cloud.GetComponent<Animator>();
		}
		flyChangeAniCloud.gameObject.SetActive(true);
		if (!Data.self.isDirectStart)
		{
			GamePanel.self.taskTopShow.SetActive(false);
			GamePanel.self.pauseObj.SetActive(false);
		}
	}

	public void ShowFlyComeInAni()
	{
		if (FlyComeInAni)
			Data.self.objectPool.SetSpawn(FlyComeInAni, myTF.position, Quaternion.identity);
	}
	/// <summary>
	/// Turns drag movement and shooting on or off together. While off, UpdateTouchMove discards
	/// queued moves.
	/// </summary>
	public void SetFlyControl(bool BeCon)
	{
		if (BeCon)
		{
			BeControlMove = true;
			SetCanShoot(true);
			SetState(StateEnum.FlyShoot_Attack);
		}
		else
		{
			BeControlMove = false;
			SetCanShoot(false);
			SetState(StateEnum.FlyShoot_Idle);
		}
	}
	public void SetCanShoot(bool isCanShoot)
	{
		if (flyShoot)
		{
			flyShoot.SetActive(isCanShoot);
		}
	}

    // 移动控制 touch move control
    void UpdateTouchMove(Camera cameraT)// 控制FollowC移动 主要是飞行模式的移动控制
    {
        if (!BeControlMove)
        {
            if (movePosList.Count > 0)
            {
                movePosList.Clear();
            }
            return;
        }

        #region phone touch move 手机
        if (Application.platform == RuntimePlatform.Android)
		{
			isBeTouch = false;
			if (lastTouchCount == 0)
			{
				if (Input.touchCount == 1)
				{
					isBeTouch = true;
					self.SetFlyShootModelMove(cameraT, Vector3.zero, false);
				}
			}
			else if (lastTouchCount == 1)
			{
				if (Input.touchCount == 2)
				{
					isBeTouch = true;
					self.SetFlyShootModelMove(cameraT, Vector3.zero, false);
				}
			}
			else if (lastTouchCount == 2)
			{
				if (Input.touchCount == 1)
				{
					isBeTouch = true;
					self.SetFlyShootModelMove(cameraT, Vector3.zero, false);
				}
			}
			lastTouchCount = Input.touchCount;
			if (Input.touchCount > 0 && !isBeTouch)
			{
				self.SetFlyShootModelMove(cameraT, Input.GetTouch(0).position, true);
			}
		}
		#endregion
		#region PC touch move 电脑
		else
		{
			if (Input.GetMouseButton(0))
			{
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, true);
			}
			else
			{
				self.SetFlyShootModelMove(cameraT, Input.mousePosition, false);
			}
		}
		#endregion
	}
    /// <summary>
    /// A release clears both samples. After that, the first two samples only seed lastTouch and
    /// nowTouch, and the first delta is queued on the third: p1 and p2 are stored, then p3 − p2 is
    /// added to movePosList.
    /// </summary>
    public void SetFlyShootModelMove(Camera cameraT, Vector3 touchPos, bool beTouch)
    {
        if (!beTouch)
        {
            if (beTouchPoint)
            {
                lastTouch = Vector3.zero;
                nowTouch = Vector3.zero;
            }
            beTouchPoint = false; 
        }
        else
        {
            Transform cameraTF = cameraT.transform;
            // x is the horizontal distance from the camera to the soldier. The tangent of the
            // ray's angle from the camera forward, in each plane, scales it into the y and z
            // offsets where the ray meets the soldier's depth.
            float x = cameraTF.position.x - myTF.position.x;
            // 获得从screen turn to world的方向
            Ray touchRay = cameraT.ScreenPointToRay(Input.mousePosition);
            Vector3 rayDir = touchRay.direction;

            Vector3 pos = myTF.position;
            // 给pos赋值成为士兵当前所在位置

            pos.y = cameraTF.position.y + x * Mathf.Sign(rayDir.y) * Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(cameraTF.forward, new Vector3(rayDir.x, rayDir.y, 0))));
            pos.z = cameraTF.position.z + x * Mathf.Sign(rayDir.z) * Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(cameraTF.forward, new Vector3(rayDir.x, 0, rayDir.z))));

            beTouchPoint = true;
            if (lastTouch == Vector3.zero)
            {
                lastTouch = nowTouch;
                nowTouch = pos;
            }
            else
            {
                lastTouch = nowTouch;
                nowTouch = pos;
                // 存下两点的位移
                movePosList.Add(nowTouch - lastTouch);
            }
        }
    }

	/// <summary>
	/// Runs every frame in fly mode. It first advances the cloud transition, then, only during
	/// Fly_Run with control on, zeroes physics velocity and applies input, movement and clamping in
	/// that order.
	/// </summary>
	void UpdateFlyTouchMove()
	{
		if (!Data.self.beFlyModel || isDead)
			return;
		if (flyChangeAniCloud && flyChangeAniCloud.gameObject.activeSelf)
		{
			AnimatorStateInfo stateInfo = flyChangeAniCloud.GetCurrentAnimatorStateInfo(0);
			// The background swap fires once, when the cloud animation passes 10%. At its end the
			// cloud hides and beChangeFlyAniOver is set.
			if (!beChangeFlyAni && stateInfo.normalizedTime > checkCD)
			{
				beChangeFlyAni = true;
				FlyShootModel.self.SetChangeFlyBackGround();
			}
			if (stateInfo.normalizedTime >= 1)
			{
				beChangeFlyAniOver = true;
				flyChangeAniCloud.gameObject.SetActive(false);
			}
		}
		if (FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run || !BeControlMove)
			return;

		if (thisRigidbody.velocity != Vector3.zero)
			thisRigidbody.velocity = Vector3.zero;

        UpdateTouchMove(CameraMgr.self.thisCamera);
		DoMoveTouch();
		AdjustPostion();

    }
	/// <summary>
	/// Each frame the speed rises by flyMoveASpeed·dt and the soldier moves up to speed·dt along
	/// the queued deltas. With speed 10 and dt 0.1 the budget is 1: a queue of 0.4 and 0.8 consumes
	/// the 0.4 whole, moves 0.6 along the 0.8 and leaves 0.2 queued.
	/// </summary>
	void DoMoveTouch()
	{
		if (movePosList.Count >= 1 && !StayNoMove())
		{
			if (movePosList.Count >= 1)
			{
                // 每update中，飞机加速度一次
				curFlyMoveSpeed += flyMoveASpeed * Tool.deltaTime;
				float moveDis = curFlyMoveSpeed * Tool.deltaTime;
				float moveLength = 0;
				Vector3 moveV3 = Vector3.zero;
                while (true)
				{
					if (movePosList[0].magnitude < moveDis - moveLength)
					{
						moveV3 = movePosList[0];
						if (curStateType == StateEnum.Accelerate)
						{
							moveV3.z = 0;
						}
						else
						{
							SetFlyAttackAnimator(moveV3.z);
						}
						// Each virus buff cuts movement by reduceSpeed: two buffs at 0.15 give a
						// factor of 0.7.
						myTF.position += moveV3 * (1 - /*现存的buff的数量*/virusBuffs.Count * reduceSpeed);
						//记录机身移动的距离
						flyDis += moveV3.magnitude * (1 - virusBuffs.Count * reduceSpeed);
						// After flyDis reaches disToReduceTm, the oldest buff's time is shortened
						// by reduceTmVal and the distance count restarts.
						if (virusBuffs.Count > 0 && flyDis >= disToReduceTm)
						{
							flyDis = 0;
							virusBuffs[0].ReduceTm(reduceTmVal);
						}
						moveLength += movePosList[0].magnitude;
						movePosList.RemoveAt(0);
					}
					else
					{
						moveV3 = movePosList[0].normalized * (moveDis - moveLength);
						if (curStateType == StateEnum.Accelerate)
						{
							moveV3.z = 0;
						}
						else
						{
							SetFlyAttackAnimator(moveV3.z);
						}
						myTF.position += moveV3 * (1 - virusBuffs.Count * reduceSpeed);
						//记录机身移动的距离
						flyDis += moveV3.magnitude * (1 - virusBuffs.Count * reduceSpeed);
						if (virusBuffs.Count > 0 && flyDis >= disToReduceTm)
						{
							flyDis = 0;
							virusBuffs[0].ReduceTm(reduceTmVal);
						}
						movePosList[0] -= movePosList[0].normalized * (moveDis - moveLength);
						break;
					}
					if (movePosList.Count <= 0)
						break;
				}
			}
			else
			{
				curFlyMoveSpeed = flyMoveSpeed;
			}
		}

	}
	/// <summary>
	/// While the oldest queued delta is under 0.1, time accumulates. At 0.5 seconds it returns true
	/// once and resets, so DoMoveTouch skips that frame.
	/// </summary>
	public bool StayNoMove()
	{
		if (movePosList.Count >= 1)
		{
			if (movePosList[0].magnitude < checkCD)
			{
				stayNoMove += Tool.deltaTime;
				if (stayNoMove >= 0.5f)
				{
					stayNoMove = 0;
					return true;
				}
				return false;
			}
		}
		stayNoMove = 0;
		return false;
	}

	//调整飞行模式玩家的位置
	void AdjustPostion()
	{
		if (myTF.position.z > FlyShootModel.self.cameraLimitZ - 1 + FlyShootModel.self.cameraZArea)
		{
			Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ - 1 + FlyShootModel.self.cameraZArea);
		}
		else if (myTF.position.z < FlyShootModel.self.cameraLimitZ + 1)
		{
			Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ + 1);
		}
		if (myTF.position.y > FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea - 1)
		{
			Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea - 1);
		}
		else if (myTF.position.y < FlyShootModel.self.cameraLimitY + 1)
		{
			Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + 1);
		}
	}

	/// <summary>
	/// The fly skill is blocked once beBtnDisable is set, for example after death. Using it leaves
	/// the soldier invincible; nothing in this class clears that.
	/// </summary>
	public void SetFlySkill()
	{
		if (flySkill == null || Data.self.beBtnDisable)
			return;
		flySkill.SetFlySkill();
		BeInvincible = true;
	}

    // player处于技能中时，进入Stand状态。
	public void SetPlayerInSkill(bool isInSkill)
	{
		if (isInSkill && !bePlayerInSkill)
		{
			existShootBiont = null;
			bePlayerInSkill = true;
			Tool.SetPositionY(myTF, myTF.position.y + 1000);
            SetState(StateEnum.Stand);
		}
		else if (!isInSkill && bePlayerInSkill)
		{
			bePlayerInSkill = false;
			Tool.SetPositionY(myTF, myTF.position.y - 1000);
		}
	}
	#endregion

	//重置飞机的攻击目标，使其变为攻击新的target
	public void ResetExistEnemy(Enemy enemy)
	{
		if (existShootBiont == enemy)
			existShootBiont = null;
	}

    // utility calculate the position when follow player.
    // 记录士兵挂在player身上的位置。
	public Vector3 GetFollowPos()
	{
		return player.myTF.TransformPoint(new Vector3(0, standHightVal, distanceWithHero));
	}

    // 旋转士兵方向
	public void SetRotate(Vector3 targetPos, Action action)
	{
		actionAfterRotate = action;
		Vector3 thisForward = targetPos - myTF.position;
		thisForward.x = 0f;
		if (Vector3.Dot(thisForward, myTF.forward) > 0)
		{
			if (actionAfterRotate != null)
				actionAfterRotate();
			return;
		}
		myTF.localScale = new Vector3(1 * ((thisForward.z > 0) ? 1 : -1), 1, 1);// 在转身这一帧就反转scale X 使士兵看起来在向右掉头
		rotateTarget = targetPos;
		SetState(StateEnum.Rotate);
	}
	#region 除魔、磁柱
	public float attractR = 10;// 磁柱 引力范围
	public float reduceSpeed = 0.15f;// 减速比率
	public int maxBuffNum = 5;
	List<VirusBuff> virusBuffs = new List<VirusBuff>();
    /// <summary>
    /// Recomputed on each read from whether forward points against world +z; the isToLeft field
    /// only caches the last result.
    /// </summary>
    public bool IsToLeft
    {
        get
        {
            isToLeft = Vector3.Dot(myTF.forward, Vector3.forward) < 0;
            return isToLeft;
        }
    }

    /// <summary>
    /// Durations add up over repeated calls, and checkTm is reset to 0 so the next Update pulls
    /// immediately.
    /// </summary>
    public void SetAttract(float attractTm)
    {
        isAttract = true;
        this.attractTm += attractTm;
        checkTm = 0;
    }

    void Attract()
    {
        for (int i = 0; i < Data.self.attracts.Count; i++)
        {
            if (Vector3.Distance(myTF.position, Data.self.attracts[i].GetPos()) <= attractR)
            {
                Data.self.attracts[i].SetBeAttract();
            }
        }
    }

    /// <summary>
    /// While attract time remains, nearby attracts are pulled at most every 0.1 seconds.
    /// </summary>
    void CheckAttract()
    {
        if (!isAttract)
            return;
        attractTm -= Tool.deltaTime;
        if (attractTm <= 0)
        {
            isAttract = false;
            return;
        }
        if (Tool.time >= checkTm)
        {
            checkTm = Tool.time + checkCD;
            Attract();
        }
    }
    /// <summary>
    /// Both time and value accumulate, so a second shield before the first ends extends and
    /// strengthens it.
    /// </summary>
    public void SetShield(float tm, int val)
    {
        isShielding = true;
        shieldTm += tm;
        shieldVal += val;
        if (shieldEffect)
        {
            shieldEffect.SetActive(true);   
        }
    }

    /// <summary>
    /// Clears both counters so a later SetShield starts from zero.
    /// </summary>
    void OverShield()
    {
        isShielding = false;
        shieldTm = 0;
        shieldVal = 0;
        if (shieldEffect)
        {
            shieldEffect.SetActive(false);
        }
    }

    // 几个buff的存储点
    public Transform[] buffPoints;

    float flyDis;
    public float disToReduceTm;
    public float reduceTmVal;

	/// <summary>
	/// Adds are capped at maxBuffNum (5 by default, which with reduceSpeed 0.15 gives a movement
	/// factor of 0.25). The distance counter restarts only when the first buff arrives.
	/// </summary>
	public void SetVirusBuff(VirusBuff virusBuff)
	{
		if (virusBuffs.Count >= maxBuffNum)
		{
			return;
		}
		if (virusBuffs.Count <= 0)
		{
			flyDis = 0;
		}
		virusBuffs.Add(virusBuff);
	}

	public void RemoveVirusBuff(VirusBuff virusBuff)
	{
		if (!virusBuffs.Contains(virusBuff))
		{
			return;
		}
		virusBuffs.Remove(virusBuff);
	}

	/// <summary>
	/// Returns the first buff point index no current buff occupies, or −1 when all are taken.
	/// </summary>
	public int GetBuffTarget()
	{
		int target = -1;
		for (int i = 0; i < buffPoints.Length; i++)
		{
			if (!GetBuffPointUsed(i))
			{
				target = i;
				break;
			}
		}
		return target;
	}
    // check the buff is Occupy or available
    bool GetBuffPointUsed(int index)
	{
		bool isUsed = false;
		for (int i = 0; i < virusBuffs.Count; i++)
		{
			if (virusBuffs[i].buffIndex == index)
			{
				isUsed = true;
				break;
			}
		}
		return isUsed;
	}
	/// <summary>
	/// Shortens every buff by a very large time and iterates over a copy, so the loop is unaffected
	/// if buffs leave virusBuffs during ReduceTm.
	/// </summary>
	void RemoveAllVirus()
	{
		List<VirusBuff> virusList = new List<VirusBuff>(virusBuffs);
		for (int i = 0; i < virusList.Count; i++)
		{
			// 删除蜘蛛buff特效
			virusList[i].ReduceTm(100000);
		}
	}

	#endregion

	[NonSerialized]
	public bool isTryFly;
}
