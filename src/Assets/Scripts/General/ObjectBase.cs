/*
 * Common lifecycle for scene objects built on Biont. OnEnable resets flags, scales hp and damage
 * by the chapter level, sets up the hp bar and picks FollowC.self as the attack target. Update
 * refreshes animator and body-centre data, then runs the subclass UpdateLogic. OnDisable releases
 * the hp bar and unregisters enemies and bosses. Subclasses extend it through OnInit, UpdateLogic,
 * OnDispose, SubSetAnim and GetIsCanDoubleSpeed, and SetState mirrors curStateType into the
 * animator's StateI integer.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class ObjectBase : Biont {
	/// <summary>
	/// SetAnimParam writes each member's numeric value to StateI, so reordering or inserting
	/// members changes what the animator receives.
	/// </summary>
	public enum StateEnum {
		None,Idle, SpecialIdle, Move, Hurt, Dead, Dialog, 
		Transform, Provocation, LandGas, LandSky, SkyIdle, SkyGas, Escape,
		SkyMove, Attack, Happy, FlyMoveIn, DeadReady, AttackStart, AttackEnd, Down
		 
	}
	public ObjectEnum objEnum;
	[System.NonSerialized]public Rigidbody myRigidbody;
	[System.NonSerialized]public Vector3 capsuleColliderCenterV3;

	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public int baseHp;
	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public int baseHpAdd;
	public int baseAttack;
	public int baseAttackAdd;
	/// <summary>
	/// Derived in OnEnable as baseAttack plus baseAttackAdd times the chapter level.
	/// </summary>
	protected int attackDamage;//实际扣血
	
	[VisibilityWithEnumAttribute("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public ShowHpBar myShowHpBar;

	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public AudioClip ComeInAudioClip;
	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public AudioClip HurtAudioClip;
	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public AudioClip DeadAudioClip;

	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public AnimatorEvent deadEvent;

	[System.NonSerialized]
	public MovePathControl movePathControl;//关卡移动控制器

	[System.NonSerialized]
	public float distanceCamera;//与镜头距离

	[VisibilityWithEnum("objEnum", false, (int)ObjectEnum.OBJ_Wall)]
	public StateEnum curStateType;

	[System.NonSerialized]
	public int curAttackI;
	[System.NonSerialized]
	public int curHappyI;
	[System.NonSerialized]
	public int curStartI;

	protected bool isAccelerate;
	public float accelerateSpeed = 20;

	void Awake() {
		//基础初始
		myTF = transform;
		myRigidbody = GetComponent<Rigidbody> ();
		myAnimator = myTF.GetComponentInChildren<Animator>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		movePathControl = GetComponent<MovePathControl>();
		// Scaled by localScale.x alone and cached once, so later scale changes are not reflected
		// in bodyCenterV3.
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
	}

	void OnEnable() {
		BeTrackered = false;
		isAccelerate = false;
		isAwake = true;
		// Hp and damage are derived only when objEnum is non-zero or equals OBJ_Goods. For
		// example, baseHp 100 and baseHpAdd 20 at chapter level 3 give maxHp 160, and curHp starts
		// full.
		if(objEnum != 0 || objEnum == ObjectEnum.OBJ_Goods){
			maxHp = baseHp + baseHpAdd*Data.self.GetChapterLv();
			curHp = maxHp;
			attackDamage = baseAttack + baseAttackAdd*Data.self.GetChapterLv();
		}

		// The same enemy and direct-start gate guards UpdateBloodBar in Update, while UpdateHpNum
		// checks only isDirectStart.
		if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart){
			myShowHpBar.OnInit(this, maxHp);
		}

		//进入音频
		if(ComeInAudioClip){
			SoundEffectMgr.self.SetPlayEffectAC(ComeInAudioClip);
		}

		//通用死亡流程控制
		isDead = false;
		//与镜头距离
		distanceCamera = Mathf.Abs (myTF.position.x - Camera.main.transform.position.x);
		if(deadEvent){
			deadEvent.gameObject.SetActive(false);
		}
		// The target is set before OnInit, so subclass setup already sees attackTargetObj.
		SetAttackTarget();
		OnInit();
	}

	protected virtual void OnInit(){
		
	}

	void OnDisable() {
		if(deadEvent){
			deadEvent.gameObject.SetActive(false);
		}
		//回收血条
		if(!Data.self.isDirectStart && myShowHpBar != null){
			myShowHpBar.SetDispose();
		}
		OnDispose ();

		// Only enemies and bosses are removed from the FlyEnemyWaveCreat list, and only enemies
		// update the combo count.
		if(objEnum == ObjectEnum.OBJ_Enemy || objEnum == ObjectEnum.OBJ_Boss){
			//移除列表
			FlyEnemyWaveCreat.RemoveFlyEnemy(gameObject);
		}
		if(objEnum == ObjectEnum.OBJ_Enemy){
			ChapterMgr.self.SetEnemyComboNum();
		}
	}

	protected virtual void OnDispose(){

	}

	void Update(){
		// Deactivating here also runs the OnDisable cleanup above.
		if(!Data.self.beGameRunning){
			gameObject.SetActive(false);
			return;
		}
		//动画部分  当前动画状态
		if(myAnimator){
			curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		}

		//身体中心
		bodyCenterV3 = myTF.position + capsuleColliderCenterV3;

		//逻辑
		UpdateLogic();

		if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart){
			myShowHpBar.UpdateBloodBar();
		}
		
		//特殊情况位移
		if(isAccelerate){
			// SetDoubleSpeed turns the object to face Vector3.back, so this travels toward -z at
			// accelerateSpeed units per second.
			myTF.Translate(myTF.forward*accelerateSpeed*Tool.deltaTime, Space.World);
		}
	}

	protected virtual void UpdateLogic(){
		
	}

	//通用加减血

	protected void UpdateHpNum(int num){
		// num is signed, with negative values damaging and positive values healing; nothing here
		// clamps curHp to 0 or maxHp.
		curHp = curHp + num;
		if(!Data.self.isDirectStart){
			myShowHpBar.ChangeBloodBar();
		}
	}

	//ai死亡方式
	public virtual void SetDead(){
		
	}

	//通用状态控制
	public void SetState(StateEnum state){
		SetAnimParam(state);
	}
	
	void SetAnimParam(StateEnum stateEnum){
		switch (stateEnum) {
		case StateEnum.Attack:	
			myAnimator.SetInteger("AttackI",curAttackI);
			// Play restarts the Attack clip from time 0 even when it is already playing, so
			// repeated attacks restart.
			myAnimator.Play("Attack" + curAttackI, -1, 0);
			break;
		case StateEnum.Happy:	myAnimator.SetInteger("HappyI",curHappyI);break;
		case StateEnum.AttackStart:	myAnimator.SetInteger("StartI", curStartI);break;
		}
		//改变目标动画参数 
		myAnimator.SetInteger("StateI",(int)stateEnum);
		// SubSetAnim runs after curStateType is updated, so overrides see the new state.
		curStateType = stateEnum;
		//每个特殊的Enemy都要重写此方法
		SubSetAnim();
	}

	protected virtual void SubSetAnim(){
		
	}

	public override int GetCurStateType(){
		return (int)curStateType;
	}

	//设置通用加速情况
	public override void SetDoubleSpeed(float speedAdd){
		#region
		// Subclasses can veto acceleration by overriding GetIsCanDoubleSpeed.
		if(!GetIsCanDoubleSpeed()){
			return;
		}
		// The path controller is told SetTargetDead before the object switches to straight-line
		// acceleration in Update.
		movePathControl.SetTargetDead();
		isAccelerate = true;
		//改变前进方向
		myTF.rotation = Quaternion.LookRotation (Vector3.back);
		#endregion
	}

	protected virtual bool GetIsCanDoubleSpeed(){
		#region
		return true;
		#endregion
	}

	//判断公用攻击目标情况
	public override void SetAttackTarget() {
		#region
		// Unity's bool conversion treats a destroyed FollowC as absent, and a dead one is also
		// rejected.
		if(FollowC.self && !FollowC.self.isDead){
			attackTargetObj = FollowC.self;
		}else{
			attackTargetObj = null;
		}
		#endregion
	}
}
