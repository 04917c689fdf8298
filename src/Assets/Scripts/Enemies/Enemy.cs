/*
 * Runs one enemy's life cycle: spawning, taking damage, debuffs and death. OnEnable scales HP by
 * the chapter level, adds the enemy to the shared sky or ground list and to the attack count,
 * picks a stand-off distance that few same-type enemies use, and turns the enemy toward its target
 * by mirroring the animator's x scale or yaw. Each frame, Update counts down buffs and the attack
 * cooldown, turns the body, and deactivates enemies that are off camera at a lower z than the
 * player. Damage enters through SetReceiveAttack, which applies debuffs in SetHurtTypeBuff and
 * ends in GoToDead or BubbleDead. SetState filters state changes before SetAnimParam writes the
 * Animator integers, and OnDisable undoes the registration; subclasses add behaviour through the
 * Sub* virtual methods.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using LSDK;

public class Enemy : Biont
{
    /// <summary>
    /// One step of the death sequence in StartDead: spawn EffectObj at effectPointTF (or at the
    /// body centre when that is null), optionally play a sound and shake the camera, then wait
    /// EffectCD seconds before the next step.
    /// </summary>
    [System.Serializable]
    public class DeadClass
    {
        public GameObject EffectObj = default(GameObject);
        public AudioClip effectAC = default(AudioClip);
        public float EffectCD = 0;
        public Transform effectPointTF = default(Transform);
        public bool isShakeCamera = false;
    }
    public DeadClass[] _Dead = default (DeadClass[]);

    /// <summary>
    /// SetAnimParam sends these values to the Animator as the integer StateI, so the Animator sees
    /// the number, not the name.
    /// </summary>
    public enum StateEnum
    {
        Non = 0,
        Idle = 1,
        Walk = 2,
        Attack = 3,
        Skill = 4,
        Special = 5,
        Down = 6,
        Up = 7,
        Dizzy = 8,
        FlyAway = 9,
        Hurt = 10,
        Dead = 11,
        Enter = 12,
        LandUp = 13,
        Born = 14,
        FlyDown = 15,
        Land = 16,
        ShieldMove = 17,
        ShieldIdle = 18,
        ShieldBreak = 19,
        ShieldDoublt = 20,
        MoveAttack=21,
        Laugh = 22,
        Explode=23,
        Dash=24,
        Roar = 25,
        Provocation=26,
        DownPre = 27,
        ShowRobotPre = 28,
        Adsorption = 29,
        BubbleControl = 30,
        BubbleDown = 31,
        ComeIdle = 32,
        MoveToAttack = 33,
        Back = 34,

    }

    public AddRewardObj addRewardObj = default(AddRewardObj);

    /// <summary>
    /// Capsule radius times the root's x scale, measured once in Awake.
    /// </summary>
    [System.NonSerialized]
    public float bodyRadius = 0;

    public ShowHpBar myShowHpBar = default(ShowHpBar);
    [System.NonSerialized]
    public Rigidbody myRigidbody = default(Rigidbody);
    [System.NonSerialized]
    protected Vector3 capsuleColliderCenterV3 = Vector3.zero;
    protected float aniSpeed = 0;
    /// <summary>
    /// A buff ends once Time.time - buffStartTime &gt;= buffTime, which updateBuff checks every
    /// frame.
    /// </summary>
    protected float buffTime = 0;
    protected float buffStartTime = 0;
    protected bool isBuffing = false;
    [System.NonSerialized]
    public SkinnedMeshRenderer bodyskin = default (SkinnedMeshRenderer);
    private bool isFaceRight = false;
    public GameObject[] objInBodys = default(GameObject[]);
    /// <summary>
    /// Worked out again on every read: true when the root's forward has a positive z component, so
    /// facing exactly sideways counts as not right.
    /// </summary>
    public bool IsFaceRight
    {
        get
        {
            isFaceRight = Vector3.Dot(myTF.forward, Vector3.forward) > 0;
            return isFaceRight;
        }
        
    }
    /// <summary>
    /// Set by stun, freeze and immobilize; while it is true, SetState rejects every state except
    /// Dead.
    /// </summary>
    protected bool isStandBy = false;
    [System.NonSerialized]
    public Vector3 bornPoint = Vector3.zero;
    [CNName("宽度")]
    public float bodyWidth = 0;
    public NormalSkill[] attacks = default (NormalSkill[]);
    [System.NonSerialized]
    public Vector3 initScale = Vector3.zero;
    /// <summary>
    /// Index into attacks, picked at random by GetAttackI. It is sent as the Animator integer
    /// AttackI, and GetIsCanUpdate compares it against the state name "Attack" + index.
    /// </summary>
    [System.NonSerialized]
    public int curAttackI = 0;
    public bool isFlyEnmey = false;
    [System.NonSerialized]
    public bool isMonster7 = false;
    [System.NonSerialized]
    public Vector3 initAngle = Vector3.zero;
    [System.NonSerialized]
    public BoxCollider thisBoxCollider = default (BoxCollider);
    /// <summary>
    /// IdleType cast to int and sent as the Animator integer IdleI when entering ComeIdle.
    /// </summary>
    [System.NonSerialized]
    public int comeIdleI = 0;
    [System.NonSerialized]
    public Tornado tornado = default (Tornado);
    public GameObject bubble = default (GameObject);
    [System.NonSerialized]
    public bool inBubble = false;
    [System.NonSerialized]
    public DG.Tweening.Tween moveTween = null;
    /// <summary>
    /// When true, death spawns a DeadLine object and StartDead leaves this object active.
    /// </summary>
    [System.NonSerialized]
    public bool isHaveDeadLine = false;
    [System.NonSerialized]
    public Quaternion lookQua = Quaternion.identity;
    
    /// <summary>
    /// maxHp = baseBlood + bloodAdd * chapter level, e.g. 100 + 20 * 3 = 160 at level 3.
    /// </summary>
    public int baseBlood = 0;
    public int bloodAdd = 0;

    /// <summary>
    /// GetDamage scales these the same way: attackHurtval + attackAdd * chapter level.
    /// </summary>
    public int attackHurtval = 0;
    public int attackAdd = 0;
    public HurtType attackType = HurtType.NON;
    public float attackDizzyTime = 0;
    public Transform DizzyEffect = default (Transform);
    public AudioClip DeadAudioClip = default(AudioClip);

	public Enemy.StateEnum curStateType = StateEnum.Non;
		public float MoveSpeed = 0f;	
		/// <summary>
		/// Inclusive range of candidate stand-off distances, stepped by space; each candidate
		/// becomes a key in attackDiss.
		/// </summary>
		public int canAttackDisMin = 0;
		public int canAttackDisMax = 0;
    public float canAttackDis = 0f;
    /// <summary>
    /// Set to the chosen skill's skillCd and reduced by Tool.deltaTime while it is not negative, so
    /// it stops just below zero.
    /// </summary>
    [System.NonSerialized]
    public float attackCD = 0;
    public int addforce = 0;


    public float detectionRadius = 50f; // 检测半径
    public Transform shoottarpos = default (Transform);
    public TurnRed turnRed = default (TurnRed);
    public SetFrozen frozen = default (SetFrozen);
    public AnimatorEvent hurtEvent = default (AnimatorEvent);

    /// <summary>
    /// Maps each candidate distance to how many same-type enemies use it; SetAttackDis reads it to
    /// spread enemies out.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> attackDiss;

    /// <summary>
    /// Step between candidate distances; a value of zero or less would stop InitAttackDiss from
    /// ever finishing its loop.
    /// </summary>
    public int space = 1; // 检测间隔

    public AudioClip comeAC = default (AudioClip);

    private System.Collections.Generic.List<Enemy> sameTypeEnmey = new System.Collections.Generic.List<Enemy>();

    void Awake()
    {
        // Needs an Animator in the children plus a CapsuleCollider and a Rigidbody on this object;
        // the BoxCollider is optional.
        myAnimator = GetComponentInChildren<Animator>();
        myTF = transform;
        // The animator child's scale and angles at Awake are the unflipped reference that every
        // facing change mirrors from.
        initScale = myAnimator.transform.localScale;

        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        thisBoxCollider = GetComponent<BoxCollider>();
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;
		myRigidbody = GetComponent<Rigidbody>();
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;

        myTFWidth = bodyWidth*1.0f;

        aniSpeed = myAnimator.speed;
        // Reset before SubAwake so a subclass such as Monster7 can switch it on.
        isMonster7 = false;
        initAngle = myAnimator.transform.localEulerAngles;
        // Must run before OnEnable, because SetAttackDis indexes attackDiss.
        InitAttackDiss();
        SubAwake();
    }
    protected virtual void SubAwake()
    {
    }
    void OnEnable()
    {
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;
        // The spawn position is kept as bornPoint, then the enemy is lifted 0.5 units above it.
        bornPoint = myTF.position;
        myTF.position = bornPoint + new Vector3(0, 0.5f, 0);
        myRigidbody.isKinematic = false;
        if (thisBoxCollider != null)
        {
            thisBoxCollider.enabled = true;
        }
        thisCapsuleCollider.enabled = true;
        myAnimator.transform.localEulerAngles = initAngle;
        // Must come before the rotation below, which reads attackTargetObj.
        SetAttackTarget();
        sameTypeEnmey = new System.Collections.Generic.List<Enemy>() ;
        SetAttackDis();
        // Bosses always face -z. Other enemies face along z toward their target, using only the z
        // difference so they never turn off that axis.
        if (isBoss)
        {
            myTF.rotation = Quaternion.LookRotation(Vector3.back);
        }
        else if (attackTargetObj)
        {
            myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, attackTargetObj.myTF.position.z - myTF.position.z));
        }
        // Monster7-type enemies flip by negating the animator's yaw; all others flip by negating
        // its x scale.
        if (!IsFaceRight)
        {
            if (isMonster7)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
            }
        }
        else
        {
            if (isMonster7)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(initScale.x, initScale.y, initScale.z);
            }
        }
        isDead = false;
        BeTrackered = false;
        isHaveDeadLine = false;
        if (turnRed!=null)
        {
            turnRed.SetTurnInit();
        }
        if (frozen!=null)
        {
            frozen.SetTurnInit();
        }
        curDebuffType = HurtType.NON;
        // In a direct start there is no HP bar, so every HP bar call is skipped in that mode.
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.OnInit(this, maxHp);
        }
        for (int i = 0; i < objInBodys.Length;i++ )
        {
            objInBodys[i].SetActive(false);
        }
        SubOnEnable();
        // The Contains check stops an enemy from being added twice; the attack count goes up only
        // when a non-boss enemy is added.
        if (isFlyEnmey)
        {
            if (!Data.self.curSkyEnemyBionts.Contains(this))
            {
                if (!isBoss)
                {
                    Data.self.curAttakEnemyNum += 1;
                }
                Data.self.curSkyEnemyBionts.Add(this);
            }
        }
        else
        {
            if (!Data.self.curGroundEnemyBionts.Contains(this))
            {
                Data.self.curGroundEnemyBionts.Add(this);

                if (!isBoss)
                {
                    Data.self.curAttakEnemyNum += 1;
                }
            }
        }
            // Picks the first attack and its cooldown.
            GetAttackI();
        myTF.localScale = Vector3.one;
        inBubble = false;
        if (bubble)
        {
            bubble.SetActive(false);
        }

        if (comeAC!=null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(comeAC);
        }
    }
    protected virtual void SubOnEnable()
    {
    }
    public void SpawnInit(bool isComeIdle, IdleType idleType)
    {
        // A come-idle enemy starts with isAwake false, so SetReceiveAttack, CreateBubble and
        // GetIsCanBeAdsorption all ignore it until something sets isAwake.
        isAwake = !isComeIdle;
        if (isComeIdle)
        {
            comeIdleI = (int)idleType;
            SetState(StateEnum.ComeIdle);
        }
        else
        {
            SetComeState();
        }
    }

    public virtual void SetComeState()
    {
        // Plays Idle from its first frame and sets the state directly, skipping SetState, so the
        // StateI parameter keeps whatever value it had.
        myAnimator.Play("Idle",-1,0);
        curStateType = StateEnum.Idle;
    }

    void OnDisable()
    {
        // Marking the enemy dead makes Update skip the culling check and makes SetState refuse
        // everything but Dead.
        isDead = true;
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(false);
        }
        if (DizzyEffect)
        {
            DizzyEffect.gameObject.SetActive(false);
        }
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.SetDispose();
        }
        // Undoes OnEnable's registration: lowers the attack count for non-bosses, removes the
        // enemy from its sky or ground list and from the spawner that created it, then refreshes
        // the combo count.
        if (!isBoss)
        {
            Data.self.curAttakEnemyNum--;
        }
        if (isFlyEnmey)
        {
            Data.self.curSkyEnemyBionts.Remove(this);
        }
        else
        {
            Data.self.curGroundEnemyBionts.Remove(this);
        }
        if (parentCreate)
        {
            parentCreate.RemoveBiontCreated(this);
        }
        ChapterMgr.self.SetEnemyComboNum();
        SubDisable();
        // Kills any running move tween so it does not keep moving a disabled object.
        if (moveTween!=null)
        {
            moveTween.Kill();
            moveTween = null;
        }
    }
    protected virtual void SubDisable()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // Off-camera culling: outside fixed attack mode, a live non-boss enemy with a lower z than
        // the player deactivates once it leaves the camera view.
        if (!isDead)
        {
            if (Player.self)
            {
                if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType!= EnemyCreatType.Fix)
                {
                    Vector3 vector3 = myTF.position;
                    if (vector3.z < Player.self.myTF.position.z)
                    {
                        if (!GetBeInCamera()&&!isBoss)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        // Once the game is won, every enemy deactivates itself on its next frame.
        if (Data.self.isGameWin)
        {
            gameObject.SetActive(false);
        }
        // Cached each frame for GetIsCanUpdate.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (myTF!=null)
        {
            // bodyCenterV3 is where damage numbers and death effects appear.
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        }
        updateBloodBar();
        updateBuff();
        TurnBody();
        SubUpdate();
    }
    protected virtual void SubUpdate()
    {
    }

    protected void SetSpawnCoin()
    {
        addRewardObj.SetAddRewardObj(myTF);
    }

    public void SetTurnRed()
    {
        if (turnRed!=null)
        {
            turnRed.SetTurnRed();
        }
    }

    public void SetTurnFrozen()
    {
        if (frozen!=null)
        {
            frozen.SetTurnFrozen();
        }
    }

    protected virtual void setDead()
    {
    }

    public void ShowDead()
    {
        StartCoroutine(StartDead());
    }
    /// <summary>
    /// Plays the _Dead steps one after another; the total time is the sum of their EffectCD values,
    /// e.g. 0.3 + 0.5 means deactivation 0.8 s after death.
    /// </summary>
    protected virtual IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity, null, true);
            if (_Dead[i].effectAC!=null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        // With a dead line, this object is left active.
        if (!isHaveDeadLine)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetState(StateEnum state)
    {
        // A dead enemy accepts only Dead.
        if (isDead && state != StateEnum.Dead)
        {
            return;
        }
        switch(curStateType)
        {
            // From Dizzy, only Dead, Dizzy or Idle are accepted; FinishBuff uses Idle to leave a
            // stun.
            case StateEnum.Dizzy:
                if (state != StateEnum.Dead && state != StateEnum.Dizzy && state!= StateEnum.Idle)
                {
                    return;
                }
                break;
            // Any change that starts from Attack picks a new attack index and cooldown, even when
            // the standby check below then rejects the change.
            case StateEnum.Attack:
                GetAttackI();
                break;
            default:
                break;
        }
        // Checked after the Dizzy rule, so a stun can still set Dizzy before it marks the enemy as
        // in standby.
        if (isStandBy && state != StateEnum.Dead)
        {
            return;
        }
        SetAnimParam(state);
    }
    /// <summary>
    /// Public and unfiltered: callers that come here directly skip SetState's rules.
    /// </summary>
    public void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            // The Dead branch drops rewards, hides the HP bar and shadow, spawns a random dead
            // line if one was asked for, and plays the death sound.
            case StateEnum.Dead:
                if (isStandBy)
                {
                    isStandBy = false;
                }
                if (!Data.self.isDirectStart)
                {
                    myShowHpBar.SetDispose();
                }
                SetSpawnCoin();
                if (shadowTF)
                {
                    shadowTF.gameObject.SetActive(false);
                }
                if (isHaveDeadLine)
                {
                    int random = Random.Range(0, Data.self.deadLines.Length);
                    GameObject gameObject = Data.self.objectPool.SetSpawn(Data.self.deadLines[random], myTF.position, Quaternion.identity, null, true);
                    gameObject.GetComponent<DeadLine>().SetDeadMove(this);
                }
                if (DeadAudioClip!=null)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }
                break;
            case StateEnum.Attack:
                    // AttackI and IdleI are written before StateI, so the Animator already has the
                    // right index when the state changes.
                    myAnimator.SetInteger("AttackI", curAttackI);
                break;
            case StateEnum.ComeIdle:
                myAnimator.SetInteger("IdleI", comeIdleI);
                break;
        }
        myAnimator.SetInteger("StateI", (int)stateEnum);
        curStateType = stateEnum;
    }

    protected void updateBuff()
    {
        if (isBuffing)
        {
            if (Time.time - buffStartTime >= buffTime)
            {
                FinishBuff();
            }
        }
        if(attackCD>=0)
        {
            attackCD -= Tool.deltaTime;
        }
    }

    /// <summary>
    /// isStandBy is cleared before SetState(Idle), because standby would otherwise block the change
    /// out of Dizzy.
    /// </summary>
    private void FinishBuff()
    {
        isStandBy = false;
        isBuffing = false;
        buffStartTime = 0f;
        if (!isDead)
        {
            if (curStateType == StateEnum.Dizzy)
            {
                SetState(StateEnum.Idle);
                if (DizzyEffect)
                {
                    DizzyEffect.gameObject.SetActive(false);
                }
            }
        }
        if (curDebuffType == HurtType.Forzen && frozen != null)
        {
            frozen.SetTurnInit();
        }
        // Turns the animator back on after a freeze or immobilize switched it off.
        myAnimator.enabled = true;
        curDebuffType = HurtType.NON;
    }

    protected void updateBloodBar()
    {
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.UpdateBloodBar();
        }
    }

    protected virtual void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // No new effect starts while the enemy is in Up, Adsorption or BubbleControl, or while any
        // debuff is active, so effects never stack.
        if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption || curDebuffType != HurtType.NON || curStateType == StateEnum.BubbleControl)
        {
            return;
        }
        switch (hurtType)
        {
            case HurtType.Red:
                SetTurnRed();
                break;
            case HurtType.HardHurt:
                    SetState(StateEnum.Hurt);
                break;
            // Stun, freeze and immobilize each last debuffTm seconds, e.g. 2 s from Time.time 10
            // ends at 12 in updateBuff. Stun plays Dizzy, freeze stops the animator and tints, and
            // immobilize only stops the animator.
            case HurtType.Stun:
                if(!isStandBy || curDebuffType == hurtType)
                {
                    SetState(StateEnum.Dizzy);
                    buffTime = debuffTm;
                    buffStartTime = Time.time;
                    isBuffing = true;
                    isStandBy = true;
                    curDebuffType = hurtType;
                    if (DizzyEffect)
                    {
                        DizzyEffect.gameObject.SetActive(true);
                    }
                }
                break;
            case HurtType.Forzen:
                if (!isStandBy || curDebuffType == hurtType)
                {
                    buffTime = debuffTm;
                    buffStartTime = Time.time;
                    isBuffing = true;
                    isStandBy = true;
                    curDebuffType = hurtType;
                    myAnimator.enabled = false;
                    SetTurnFrozen();
                }
                break;
            case HurtType.Immobilize:
                if (!isStandBy || curDebuffType == hurtType)
                {
                    buffTime = debuffTm;
                    buffStartTime = Time.time;
                    isBuffing = true;
                    isStandBy = true;
                    curDebuffType = hurtType;
                    myAnimator.enabled = false;
                }
                break;
           // Down and FlyAway do not restart while already in that state or while the enemy is in
           // standby.
           case HurtType.Down:
                if (curStateType != StateEnum.Down && !isStandBy)
                {
                    SetState(StateEnum.Down);
                }
                break;
           case HurtType.FlyAway:
                if (curStateType != StateEnum.FlyAway && !isStandBy)
                {
                    SetState(StateEnum.FlyAway);
                    // The impulse pushes away from the facing side with strength 10 * addforce,
                    // e.g. addforce 3 gives 30 toward -z when facing right.
                    if (!IsFaceRight)
                    {
                        myRigidbody.AddForce((10 * addforce)*Vector3.forward, ForceMode.Impulse);
                    }
                    else
                    {
                        myRigidbody.AddForce((10 * addforce)*Vector3.back, ForceMode.Impulse);
                    }
                }
                break;
            default:
                break;
        }
    }

    protected virtual bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
    {
        return true; 
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit,HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {

        // Hook for subclasses to reject a hit; the base version accepts every hit.
        if (!IsCanReceiveAttack(attack, force, isCrit))
        {
            return;
        }    
        // Hits are ignored when the enemy is dead, invincible, in BubbleDown or not awake.
        // Off-camera enemies also ignore attack values below 9999.
        if (isDead || ((!GetBeInCamera()&&attack < 9999)) || BeInvincible|| curStateType== StateEnum.BubbleDown || !isAwake)
        {
            return;
        }
        if (attack < 9999)
        {
            // The damage number appears at the body centre plus a random offset of up to ±2 in y
            // and z, plus shoottarpos's local position.
            float x = 2;
            float z = 2;
            Vector3 tartdst = new Vector3(bodyCenterV3.x, bodyCenterV3.y + Random.Range(-x, x), bodyCenterV3.z + Random.Range(-z, z)) + shoottarpos.localPosition;
            if (!Data.self.isDirectStart)
            {
                if (!isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj,tartdst, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj,tartdst, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }
        // The debuff is applied before HP changes, so a killing blow can still start a stun.
        SetHurtTypeBuff(hurtType, force, debuffTm);
        // An enemy already below zero HP takes no further damage, but one at exactly 0 still does.
        if (curHp < 0)
        {
            return;
        }
        curHp -= attack;
        if(!Data.self.isDirectStart)
        {
            myShowHpBar.ChangeBloodBar();
        }

        // While caught by a tornado, HP drops but death is put off until the enemy leaves
        // Adsorption.
        if (curStateType == StateEnum.Adsorption)
        {
            return;
        }

        if (curHp <= 0)
        {
            if (inBubble)
            {
                BubbleDead();
            }
            else
            {
                // Physics and colliders are switched off before GoToDead, so the corpse no longer
                // collides or gets hit.
                isHaveDeadLine = isSetDeadLine;
                myRigidbody.isKinematic = true;
                thisCapsuleCollider.enabled = false;
                if (thisBoxCollider != null)
                {
                    thisBoxCollider.enabled = false;
                }
                GoToDead();
            }
        }
    }

    /// <summary>
    /// Releases the enemy from the bubble into the BubbleDown state; it does nothing if the enemy
    /// is not in a bubble.
    /// </summary>
    public void SetBubbleDown()
    {
        if (inBubble)
        {
            inBubble = false;
            if (bubble)
            {
                bubble.SetActive(false);
            }
            SetState(StateEnum.BubbleDown);
        }
    }

    /// <summary>
    /// Kills the enemy in the bubble without SetState(Dead), so SetAnimParam's Dead branch
    /// (rewards, dead line) does not run on this path. It plays the _Dead sequence straight away
    /// and removes only a sky-list entry here.
    /// </summary>
    private void BubbleDead()
    {
        inBubble = false;
        if (isDead)
        {
            return;
        }
        isDead = true;
        if (bubble)
        {
            bubble.SetActive(false);
        }
        if (isStandBy)
        {
            isStandBy = false;
        }
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.SetDispose();
        }
    
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(false);
        }

        if (DeadAudioClip!=null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        }

        if (Data.self.curSkyEnemyBionts.Contains(this))
        {
            Data.self.curSkyEnemyBionts.Remove(this);
        }

        ShowDead();
    }

    public void GoToDead()
    {
        // isDead is set first so repeated lethal hits don't run this twice; FinishBuff then clears
        // standby and turns the animator back on so Dead can play.
        if (isDead)
        {
            return;
        }
        isDead = true;
        FinishBuff();
        SetState(StateEnum.Dead);
    }
    public override int GetDamage()
    {
        int myAttack = attackHurtval + attackAdd * Data.self.GetChapterLv();
        return myAttack;
    }
    /// <summary>
    /// Only in fixed attack mode does the enemy keep turning toward its target: a target at the
    /// same or lower z makes it face -z, and a higher z makes it face +z. It changes only when the
    /// current facing is wrong.
    /// </summary>
    public void TurnBody()
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Fix)
        {
            if (attackTargetObj == null || isDead)
            {
                return;
            }
            Vector3 vector3 = attackTargetObj.myTF.position;
            if (vector3.z - myTF.position.z <= 0)
            {
                if (IsFaceRight)
                {

                    myTF.rotation = Quaternion.LookRotation(Vector3.back);

                    if (isMonster7)
                    {
                        myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
                    }
                    else
                    {
                        myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
                    }
                }
            }
            else
            {
                if (!IsFaceRight)
                {
                    myTF.rotation = Quaternion.LookRotation(Vector3.forward);
                    if (isMonster7)
                    {
                        myAnimator.transform.localEulerAngles = initAngle;
                    }
                    else
                    {
                        myAnimator.transform.localScale = initScale;
                    }
                }
            }
        }
        
    }

    public virtual void GetAttackI()
    {
        // With an empty attacks array, the previous index and cooldown are kept.
        if(attacks.Length>0)
        {
            curAttackI = Random.Range(0, attacks.Length);
            attackCD = attacks[curAttackI].skillCd;
        }
    }

    public override bool GetIsCanUpdate()
    {
        // True only in the Attack state while the Animator's layer 0 is in the matching clip, e.g.
        // "Attack2" when curAttackI is 2.
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }

    public virtual bool GetIsCanBeAdsorption(Tornado tornado)
    {
        // Only a live, visible, awake, non-invincible enemy with no debuff and not already caught
        // or bubbled can be pulled; on success it enters Adsorption and stores the tornado.
        if (curHp > 0 && curStateType != StateEnum.Dead && GetBeInCamera() && !BeInvincible && curDebuffType== HurtType.NON && curStateType != StateEnum.Adsorption && curStateType != StateEnum.BubbleDown && curStateType != StateEnum.BubbleControl&&isAwake)
        {
            SetState(StateEnum.Adsorption);
            this.tornado = tornado;
            return true;
        }
        return false;
    }

    public void SetOverAdsorption()
    {
        // Snaps x to the player's x, faces the player along z and mirrors the model if it now
        // faces left. It never unmirrors, then shows Hurt and clears the tornado.
        Vector3 vector3 = myTF.position;
        Vector3 playerPosi = Player.self.myTF.position;
        vector3.x = playerPosi.x;
        myTF.position = vector3;
        myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Player.self.myTF.position.z - myTF.position.z));
        if (!IsFaceRight)
        {
            if (isMonster7)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
            }
        }
        SetState(StateEnum.Hurt);
        tornado = null;
    }

    public virtual bool CreateBubble()
    {
        // bosses are never bubbled; bubble must be assigned, since it is activated without a null
        // check. The enemy becomes invincible and weightless until released.
        if (curHp > 0 && curStateType != StateEnum.Adsorption && curStateType != StateEnum.Dead && GetBeInCamera() && !BeInvincible && curDebuffType == HurtType.NON && !inBubble && curStateType!= StateEnum.BubbleDown && isAwake && !isBoss)
        {
            bubble.SetActive(true);
            BeInvincible = true;
            myRigidbody.useGravity = false;
            FollowC.self.ResetExistEnemy(this);
            SetState(StateEnum.BubbleControl);
            return true;
        }
        return false;
    }

    private void InitAttackDiss()
    {
        attackDiss = new System.Collections.Generic.Dictionary<int, int>();
        // e.g. min 4, max 10, space 3 gives keys 4, 7 and 10, each starting at a count of 0.
        for (int i = canAttackDisMin; i <= canAttackDisMax;i+=space)
        {
            attackDiss.Add(i,0);

        }
    }

    private void  SetAttackDis()
    {
        // Bosses always use the minimum distance; others take the distance that same-type enemies
        // use least.
        if (isBoss)
        {
            canAttackDis = canAttackDisMin;
        }
        else
        {
            sameTypeEnmey.Clear();
            sameTypeEnmey = Data.self.GetEnemyByType(biontType);
            SetAttackDiss();
            canAttackDis = GetMinUsedDis();
        }
    }

    private void SetAttackDiss()
    {
        for (int i = 0; i < sameTypeEnmey.Count;i++ )
        {
            // Each same-type enemy's canAttackDis, cast to int, must be one of the keys, or the
            // dictionary lookup throws.
            attackDiss[(int)sameTypeEnmey[i].canAttackDis]+=1;
        }
    }

    private int GetMinUsedDis()
    {
        int dis = int.MaxValue;
        int disNum = int.MaxValue;

        var keyList = new System.Collections.Generic.List<int>(attackDiss.Keys);
        for (int i = 0; i < keyList.Count;i++)
        {
            // The strict comparison keeps the first key found with the lowest count, e.g. counts
            // {4:2, 7:0, 10:1} give 7. With no keys at all, int.MaxValue is returned.
            if(attackDiss[keyList[i]] < disNum)
            {
                dis = keyList[i];
                disNum = attackDiss[keyList[i]];
            }
        }
        return dis;
    }
}
