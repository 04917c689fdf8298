/*
 * Runs the player character each frame. Update reads keyboard input, then in order: polls the
 * Animator to advance curStateType, counts down shield and stun timers, fires the special attack
 * when anger is full, handles the tank/robot transformation and aims the gun. Every requested
 * state passes through SetState, which checks it against the current state. SetAnimParam then
 * applies the new state's side effects and writes its number to the Animator, and
 * SetCheckAnimState later returns most states to Move once their clip's normalizedTime reaches 1.
 * Hit points and attack come from Data.self.PlayerPropertys for this id and its saved level, and
 * damage arrives through SetReceiveAttack. Flags on Data.self (beBtnDisable, IsPlayerInSkill,
 * isAttackMode, isGameWin, isDirectStart) and the static self reference link this component to the
 * managers and UI around it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using KV;
using DG.Tweening.Plugins.Options;
using LSDK;

/// <summary>
/// Members used here but not declared here, such as myTF, myAnimator, thisCapsuleCollider,
/// shadowTF, bodyCenterV3, curHp, maxHp and isDead, come from Biont. Awake fills the
/// collider-derived sizes that Start and SetInit rely on, so Awake must run first.
/// </summary>
public class Player : Biont
{
    #region 变量

    /// <summary>
    /// SetAnimParam writes these integer values to the Animator's "StateI" parameter, so
    /// renumbering an entry changes what the Animator receives for that state.
    /// </summary>
    public enum StateEnum
    {
        Move = 0,
        Dead =1,
        Attack = 2,
        SpecialHurt = 3,
        HardHurt = 4,
        Skill = 5,
        Up = 6,
        Revive = 7,
        Stun = 8,
        Win = 9, //胜利
        SpecialAttack = 10, //角色的必杀技技
        ShowTankCome = 11,  //坦克登场动画
        SkillPre = 12, //技能预播动画，一旦点击技能图标立刻播动画，技能动画到一定时间才被触发
        SkillEnd = 13, //技能结束播的动画，启动状态角色跳回原位复原等
        PaQi = 14, //传送门 抽奖
        ShouBiCircle = 15, //火箭炮手臂技能卡牌
        Transform = 16, // 角色变形
        SpecialPose = 17, // 角色变形后的mmp动作
        TransformCar = 18, // 角色变形回去
        UIPose = 19, // 角色在播放UI动画
        RushReady = 20,  //大卡车让开冲锋准备动作（从准备快冲到开冲的衔接）
        Rushing = 21,    // 大卡车冲锋
        RushEnd = 22,    // 大卡车冲锋完毕
        FlyAway = 23,    // 角色被击退的飞
    }

    /// <summary>
    /// SetControlSkill reads this flag. When true, a skill runs through the SkillPre/Skill
    /// animation states; when false, it just enables MySkill[i].SkillTF after that skill's delay.
    /// </summary>
    public bool IsHaveSkillAnima; //是否有技能动画
    /// <summary>
    /// Besides showing the gun fields in the inspector, this changes where SetShowSkillMove sends
    /// the body during a skill. It moves to the middle of the camera's z area, raised by skillHigh
    /// and tilted, instead of to the camera edge.
    /// </summary>
    public bool isGoldJiJia;  //金击甲是否允许使用射击技能
    [VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillPre;  //技能准备动画
    [VisibilityWithBool("IsHaveSkillAnima", true)]
    public Skill GoldSkillEnd;  //技能后跳回原位动画
    [VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunRAnimator;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Animator GunLAnimator;
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform EffectAnima;  //肩部发射动画
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform ShouBiCircle;  //手臂旋转动画
    [VisibilityWithBool("isGoldJiJia", true)]
    public Transform ZhuaiZiEffectTF;  //枪拿出的发射动画

    public GameObject DeadEffect;

    /// <summary>
    /// Spawned in Start only when Data.self.isDirectStart is false, so every use is guarded by a
    /// null check.
    /// </summary>
    private GameObject MyHPTF; //血量区域的PrefabGO

    public AudioClip[] reviveAC;        //复活声音
    public AudioClip[] DeadAudio;       //死亡声音
    public AudioClip[] HardHurtAudio;   //受击音效

    /// <summary>
    /// Seconds after a played hurt sound during which further HardHurt entries skip both the sound
    /// and the CarBear Hurt reaction.
    /// </summary>
    public float hurtAcCD;  //受击音效CD
    bool isCanPlayHurtAC; 

    public AudioClip BeChangeAudio;     //变身到paqi音效

    [NonSerialized]
    public Tween moveTween;

    public Transform MyTFBody;
    public Transform SpawnParentTF;  //特效生成父级tf
    public Transform shieldBuffEffectTF;
    public Transform stunEffectTF;
    public Transform HardHurtEffectTF;
    public Transform NormalAttackTF;

    /// <summary>
    /// Indexed by skill number in SetControlSkill. A robot-form character also uses entry 0 in
    /// Monster attack mode and entry 1 otherwise, so it needs at least two entries.
    /// </summary>
    public TSkill[] MySkill;  //技能触发区域特效设置

    public Transform ReviveEffectTF;  // 复活特效
    public Transform[] redBody;
    public Transform GunTF;
    public Transform Gun2TF;

    [NonSerialized]
    public Vector3 lastPositonV3;  //上一次位置信息
    [NonSerialized]
    public Vector3 curMoveV3;   //现在方向信息
    /// <summary>
    /// Compared with CurStayTm in SetCheckData. Once the character has not advanced in +z for this
    /// many seconds in a non-attack level, the go-right arrow is shown.
    /// </summary>
    public float MaxStayTm;  //最大等待时间，及等待时间超过该值，则是向右箭头提示
    /// <summary>
    /// Any positive value blocks all damage in SetReceiveAttack. SetCheckData counts it down by
    /// Tool.deltaTime and hides the shield effect when it reaches zero.
    /// </summary>
    [NonSerialized]
    public float curShieldBuffTime; //启动buff时间信息
    [NonSerialized]
    public float curShieldDamageDef; //启动buff减免伤害数值
    /// <summary>
    /// Loaded from debuffTm when the Stun state is entered, and counted down only while
    /// curStateType is still Stun. When it runs out, control is returned.
    /// </summary>
    [NonSerialized]
    public float curStunTime;  //击晕时间
    [NonSerialized]
    public float bodyRadius;  // 身体半径
    public float BiontHpAddHeigh;  // 角色血量UItf高度偏移
    /// <summary>
    /// Used only when the saved Hp for this id is zero or less. For example, maxHp 500 with 0.4
    /// starts the character at 200 instead.
    /// </summary>
    [Range(0, 1)]
    public float temporaryHpMutiple;  // 临时血量比例（回关卡后的血量）
    public float WalkSpeed; //角色行走速度
    public float RunSpeed; //角色跑动速度
    public float CurStayTm; //已等待时间
    public float curMoveSpeed; //角色现移动速度
    [NonSerialized]
    public Vector3 FirePoint; // 激光发射位置

    public Vector3 DialogueDis;

    /// <summary>
    /// The collider center scaled by localScale.x. Update adds it to the position each frame to get
    /// bodyCenterV3.
    /// </summary>
    private Vector3 capsuleColliderCenterV3;
    /// <summary>
    /// Normally assigned at the end of SetAnimParam. SetState compares each request against this
    /// value, and SetCheckAnimState switches on it.
    /// </summary>
    public StateEnum curStateType = StateEnum.Move ; //当前状态
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened Player.
    /// </summary>
    public static Player self;
    #region 控制量
    [NonSerialized]
    public bool isKeyBoardControl; //是否是键盘控制
    [NonSerialized]
    public bool isRun; //是否在跑
    [NonSerialized]
    public bool isMoveRight; //是否向右跑
    [NonSerialized]
    public bool isInSkill; //是否在技能中
    //是否能发生移动
    bool isDisControl = false;
    /// <summary>
    /// While true, SetControlMove does not move, SetControlAttack forces isAttack false and
    /// SetControlSkill refuses. Stun, FlyAway, the tank entrance, skill delays and the win sequence
    /// set it.
    /// </summary>
    public bool IsDisControl //是否能发生移动
    {
        get { return isDisControl; }
        set { isDisControl = value; }
    }
    [NonSerialized]
    public bool isMove; //是否正在移动
    public bool isLookRight; //是否朝右
    bool isAttackFire; //SpecialAttack是否已激发
    [NonSerialized]
    public bool isAttack; //是否正在攻击
    bool isAttackSky; //是都能攻击空中怪物
    /// <summary>
    /// True from SetShowTankCome until the entrance slide finishes. While true, damage is ignored
    /// and neither the special attack nor automatic transformation starts.
    /// </summary>
    public bool isShowTank; //是否正在坦克展示进程
    bool isShowGameStart;  //显示游戏开始TF
    /// <summary>
    /// In the Move state, the first time this is true the dialogue is shown and the flag is
    /// cleared. The game-start step then runs only after it is raised again while
    /// isShowDialogueOver is true.
    /// </summary>
    public bool isCanShowDialogue;  // 是否可以显示对话
    bool isShowDialogueOver;  //显示对话是否结束
    /// <summary>
    /// 没章节出现的时候赠送角色抢先试用
    /// </summary>
    public bool IsShiYong;  // 是否是限时试用模式
    #endregion
    #region XML
    public bool IsHaveSpecialAttack;  //是否有必杀技
    [VisibilityWithBool("IsHaveSpecialAttack", true)]
    public SpecialAttack MySpecialAttack; //必杀技设置

    /// <summary>
    /// Computed in SetInitAttribute from base damage plus a per-level bonus.
    /// </summary>
    [NonSerialized]
    public int curAttack; // 现攻击力 怒气上限 残血比
    [NonSerialized]
    public int curSkillI; //现在使用的技能是第几个
    [NonSerialized]
    public int curAngry; // 现怒气值
    /// <summary>
    /// Raised by SetAddAnger. Reaching the character's MaxAngry triggers SpecialAttack in
    /// SetControlSpecialAttack, and entering SpecialAttack resets it to zero.
    /// </summary>
    [NonSerialized]
    public int curLevel;  //等级信息
    /// <summary>
    /// Sent as "AttackI" when an attack starts while standing still. A moving attack sends 2 for
    /// right and 1 for left instead.
    /// </summary>
    [NonSerialized]
    public int curAttackI; //现攻击动作第几个
    [NonSerialized]
    public int curCombo; //现攻击连击数
    public int id;
    [NonSerialized]
    public Rigidbody thisRigidbody;

    /// <summary>
    /// Gun2TF's starting local rotation, restored by SetGunRotation() whenever GunTFRotate reports
    /// no rotation update.
    /// </summary>
    Quaternion initGun2Quate;

    /// <summary>
    /// Set by SetChangeRoleInGameRun. When true, SetShowTank skips the drive-in entrance even if
    /// isKaiChe is true, and falls through to the id-based choice.
    /// </summary>
    bool beChangeRoleInGameRun;

    #endregion
    #region parameter
    [NonSerialized]
    public CarBear carBear;
    public GameObject rushEffect;
    /// <summary>
    /// Nearest enemy or cage on the facing side, set by checkAttackSkyEnemy. CheckFrontEnemy reads
    /// it to decide whether moving right is blocked.
    /// </summary>
    [NonSerialized]
    public Biont autoAttackBiont;
    Biont minDistanceEnemyBiont;
    Biont minDistanceCanAttackEnemy;
    Biont minDistanceSkyBiont;
    /// <summary>
    /// Nearest attackable target on the facing side and inside the camera, or a cage in SmashCage
    /// chapters. getAttackI aims the gun at it.
    /// </summary>
    public Biont AutoAttackEnemy;
    Vector3 LookTargetPosition;
    Vector3 AutoAttackV3;
    bool beIniRotate;
    public Transform shootPoint;
    SetGunTFRotate GunTFRotate;
    public float skillHigh;
    Vector3 skillGoalPosV3;
    Vector3 skillGoalRotateV3;
    public GameObject CoinEffectObj;
    float debuffTm;
    /// <summary>
    /// Countdown for the trial-mode auto-transform in Update. It is reset to 0.8 seconds in Start
    /// and fires once, when it drops below zero.
    /// </summary>
    float tryRobotTM = 0.8f;
    #endregion
 
    /// <summary>
    /// Animator parameter name that receives (int)StateEnum in SetAnimParam.
    /// </summary>
    static string stateI_Str = "StateI";

    public float rotateSpeed = 10;        //Look方向速度
    public float flyAwaySpeed = 20;       //击退速度
    #endregion
    #region 生命周期
    /// <summary>
    /// Caches components and derives body size from the capsule collider. Unity's direction value 1
    /// means the capsule's long axis is Y; values 0 (X) and 2 (Z) both take the else branch.
    /// </summary>
    void Awake() //初始化UI Transform移动 Rigidbody获取等
    {
        self = this;
        myTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        carBear = GetComponentInChildren<CarBear>();
         
        // A transformable character that starts in car form begins at the car scale.
        if (BePlayerTransform && !BeTransformRobot)
        {
            MyTFBody.localScale = initScale_Car;
        }

        if (thisCapsuleCollider.direction == 1) //Y axis
        {
            // Upright capsule example: radius 0.5 and localScale.z 2 give bodyRadius 1 and
            // myTFWidth 2. MyTFHeigh uses the unscaled height.
            bodyRadius = thisCapsuleCollider.radius * myTF.localScale.z;
            MyTFHeigh = thisCapsuleCollider.height;
            myTFWidth = bodyRadius * 2;
        }
        else //x axis
        {
            // Lying capsule example: height 4 at scale 1 gives bodyRadius 2 and myTFWidth 2, and
            // the height becomes the diameter.
            bodyRadius = thisCapsuleCollider.height * myTF.localScale.z * 0.5F;
            MyTFHeigh = thisCapsuleCollider.radius * 2;
            myTFWidth = bodyRadius;
        }
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        if (Gun2TF)
        {
            initGun2Quate = Gun2TF.localRotation;
        }
        isLookRight = true;
        if (TransformRobotAni)
        {
            TransformRobotAni.gameObject.SetActive(false);
        }
        if (GunTFRotate == null)
        {
            // Looks for SetGunTFRotate on GunTF or its parents. GunTF must be assigned, since it
            // is dereferenced here.
            GunTFRotate = GunTF.GetComponentInParent<SetGunTFRotate>();
        }
        beChangeRoleInGameRun = false;
    }
    void Start() //unibiont成得属性 UI添加 Teach获取等
    {
        if (!Data.self.isDirectStart)
        {
            // The HP bar comes from the UI pool only in normal play. In direct-start mode MyHPTF
            // stays null.
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
        }
        isShowGameStart = false;
        isCanShowDialogue = false;
        tryRobotTM = 0.8f;
        isSetFrozen = false;
        isOnPlane = false;

        isCanPlayHurtAC = true;

        // SetInit puts the character in Move with fresh stats before SetShowTank may switch to the
        // entrance or PaQi state. Trial mode passes false, so it takes the id-based branch.
        SetInit();
        SetShowTank(!IsShiYong);

        // Lets enemies pick up this player as their target once it exists.
        Data.self.SetEnemyTarget();
    }
    /// <summary>
    /// Clears both transform-animation flags on enable, because while either is true SetState
    /// rejects every request.
    /// </summary>
    void OnEnable() // 角色初始变身关闭
    {
        BeTransformCarAni = false;
        BeTransformRobotAni = false;
    }
    public void SetChangeRoleInGameRun()  // 变身角色在游戏中生效
    {
        beChangeRoleInGameRun = true;
    }
    /// <summary>
    /// A robot-form character returns in both branches and keeps the Move state from SetInit.
    /// Otherwise a normal start drives in with ShowTankCome. Trial mode or an in-run role change
    /// drives in only for id 3 and uses PaQi for every other id.
    /// </summary>
    void SetShowTank(bool isKaiChe) // 坦克登场
    {
        if(isKaiChe && !beChangeRoleInGameRun)
        {
            if (BeTransformRobot)
            {
                return;
            }
            SetShowTankCome();
        }
        else
        {
            if (BeTransformRobot)
            {
                return;
            }
            if (id == 3)
            {
                SetShowTankCome();
            }
            else
            {
                SetState(StateEnum.PaQi);
            }
        }
    }
    /// <summary>
    /// Shared by Start and SetRevive. It restores control, asks for Move, recomputes stats and
    /// hides every attack effect object.
    /// </summary>
    void SetInit()  // 设置页面需要初始化的状态
    {
        IsDisControl = false;
        isDead = false;
        // Goes through the SetState filter. For example, it is accepted from Dead, Revive and Win
        // because those states allow Move.
        SetState(StateEnum.Move);
        lastPositonV3 = myTF.position;
        SetInitAttribute(); // 角色血量及攻击力
        CurStayTm = 0;
        if (MyHPTF)
        {
            // Tells the HP bar whom to follow, how high above the body to sit (MyTFHeigh +
            // BiontHpAddHeigh), the maximum and the warning ratio.
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
        GunTF.gameObject.SetActive(true);
        carBear.gameObject.SetActive(true);
        if (IsHaveSpecialAttack)
        {
            MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
        }
        if (EffectAnima)
        {
            EffectAnima.gameObject.SetActive(false);
        }
        if (ZhuaiZiEffectTF)
        {
            ZhuaiZiEffectTF.gameObject.SetActive(false);
        }
        if (ShouBiCircle)
        {
            ShouBiCircle.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Re-sends the same HP bar setup as SetInit. Call it after maxHp or the height offset changes.
    /// </summary>
    public void SetHpInit()
    {
        if (MyHPTF)
        {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
    }
    /// <summary>
    /// Example: BaseHp 300, HpAddWithLevel 20 and level 5 give maxHp 400. Each term is cast to int
    /// before adding, so 300.7 counts as 300.
    /// </summary>
    void SetInitAttribute()  // 设置血量及攻击力
    {
        curLevel = GameDataSave.GetLevel(RoleType.T_Tank, id);
        maxHp = (int)Data.self.PlayerPropertys[id].BaseHp + (int)Data.self.PlayerPropertys[id].HpAddWithLevel * curLevel;
        if (IsShiYong)
        {
            curHp = maxHp;
        }
        else
        {
            // Outside trial mode, HP carries over from the save for this id. A saved value of zero
            // or less is replaced by maxHp * temporaryHpMutiple.
            curHp = (int)Data.self._savePlayers[id].Hp;
            curHp = curHp <= 0 ? (int)(maxHp * temporaryHpMutiple) : curHp;
        }
        curAttack = (int)Data.self.PlayerPropertys[id].BaseDamage + (int)Data.self.PlayerPropertys[id].DamageAddWithLevel * curLevel;
    }
    #endregion
    #region 功能函数
    /// <summary>
    /// 外部设置状态
    /// </summary>
    /// <param name="stateEnum"></param>
    public void SetState(StateEnum stateEnum)  //切换状态处理
    {
        // After a win, only Win is accepted. While either transform animation flag is set, nothing
        // gets through, including Move.
        if((Data.self.isGameWin && stateEnum != StateEnum.Win) || BeTransformRobotAni || BeTransformCarAni)
        {
            return;
        }
        // A transition table keyed on the current state: break lets the request through to
        // SetAnimParam and return drops it. For example, from Skill only Move or SkillEnd pass, so
        // a hit reaction cannot interrupt a skill.
        switch (curStateType)
        {
            /* 角色总状态设置：
             * move 的时候设置什么动画状态
             * skill 的时候设置什么动画状态
             * dead 的时候设置什么动画状态
             * 等等等等
             *      这是根据字面意思配合持续时间来干的事情，不需要状态机，何需状态机？
             * 技能动画： 分为 SkillPre 和 Skill两种状态
             *      SkillPre 出现状态倍速播放，玩家出现info图片信息动画
             *      Skill 一般状态容易会被打断，move/skillEnd
             *      SkillEnd 技能动画播到1后，状态自动转回正常状态 move
             */
            case StateEnum.Skill:
                if (stateEnum == StateEnum.Move || stateEnum == StateEnum.SkillEnd)
                {
                    break;
                }
                else
                {
                    return;
                }
            //        状态信息没有直接归为另外的状态信息只是dt到了，强制转变为下一个状态 skill
            case StateEnum.SkillPre:
                if (stateEnum == StateEnum.Move || stateEnum == StateEnum.Skill)
                {
                    break;
                }
                else
                {
                    return;
                }
            //        状态信息没有直接归为另外的状态信息只是dt到了，强制转变为下一个状态 move
            case StateEnum.SkillEnd:
                if (stateEnum == StateEnum.Move)
                {
                    break;
                }
                else
                {
                    return;
                }
            // From SpecialHurt, a repeat SpecialHurt or an Attack is refused, and any other
            // request passes.
            case StateEnum.SpecialHurt:
                if (stateEnum == StateEnum.SpecialHurt ||
                    stateEnum == StateEnum.Attack)
                {
                    return;
                }
                else
                {
                    break;
                }
            case StateEnum.Dead:
                if (stateEnum == StateEnum.Move)
                {
                    break;
                }
                else
                {
                    return;
                }
            case StateEnum.Revive:
                if (stateEnum == StateEnum.Move)
                {
                    break;
                }
                else
                {
                    return;
                }
            case StateEnum.Win:
                if (stateEnum == StateEnum.Move)
                {
                    break;
                }
                else
                {
                    return;
                }
            case StateEnum.SpecialAttack:
                // A transformable character ending its special attack while still holding attack
                // goes straight into Attack. curStateType is forced to Move first so the Move
                // rules and SetAnimParam's "entering Attack" setup both apply.
                if (BePlayerTransform)
                {
                    if(stateEnum == StateEnum.Move)
                    {
                        if (isAttack)
                        {
                            curStateType = StateEnum.Move;
                            SetState(StateEnum.Attack);
                            return;
                        }
                    }
                }
                // During the Teach_Tank1_Skill tutorial step, a skill may interrupt the special
                // attack, so the gun animators and effects are reset to idle first.
                if (((PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill) &&
                (stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre)))
                {
                    NormalAttackTF.gameObject.SetActive(false);
                    if (GunRAnimator)
                    {
                        GunRAnimator.Play("Idle", -1);
                    }
                    if (GunLAnimator)
                    {
                        GunLAnimator.Play("Idle", -1);
                    }
                    if (EffectAnima){EffectAnima.gameObject.SetActive(false);}
                    if (ZhuaiZiEffectTF){ZhuaiZiEffectTF.gameObject.SetActive(false);}
                    if (ShouBiCircle){ShouBiCircle.gameObject.SetActive(false);}
                    break;
                }
                else if (stateEnum == StateEnum.Dead || stateEnum == StateEnum.Move)
                {
                    break;

                }
                else
                {
                    return;

                }
            case StateEnum.HardHurt:
                // From HardHurt, Dead, Move and both transform states pass, and skills pass only
                // during the skill tutorial step.
                if ((PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill) &&
                (stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre))
                {
                    break;
                }
                else if (stateEnum == StateEnum.Dead ||
                    stateEnum == StateEnum.Move ||
                    stateEnum == StateEnum.Transform || 
                    stateEnum == StateEnum.TransformCar)
                {
                    break;
                }
                else
                {
                    return;
                }
            // Every request from Attack passes, and the attack effects are switched off first.
            // SetAnimParam switches them back on only when the new state is Attack and the current
            // one is not.
            case StateEnum.Attack:
                {
                    NormalAttackTF.gameObject.SetActive(false);
                    if (GunRAnimator)
                    {
                        GunRAnimator.Play("Idle", -1);
                    }
                    if (GunLAnimator)
                    {
                        GunLAnimator.Play("Idle", -1);
                    }
                    if (EffectAnima) { EffectAnima.gameObject.SetActive(false); }
                    if (ZhuaiZiEffectTF) { ZhuaiZiEffectTF.gameObject.SetActive(false); }
                    if (ShouBiCircle) { ShouBiCircle.gameObject.SetActive(false); }
                }
                break;
            case StateEnum.FlyAway:
                if(stateEnum == StateEnum.Move)
                    break;
                else
                {
                    return;
                }
            // Leaving Rushing stops the looping rush sound before the next state starts.
            case StateEnum.Rushing:
                {
                    SoundEffectMgr.self.SetPlayloopAC(false);
                }break;
            default:
                break;
        }
        SetAnimParam(stateEnum);
        // Restarts the idle timer that CheckTransform uses to trigger SpecialPose.
        curSpecialPoseDelayTM = 0;
    }

    /// <summary>
    /// Called by SetState after filtering, and directly from SetCheckAnimState when the attack must
    /// be dropped without the filter. It writes StateI before updating curStateType, so the switch
    /// below still sees the previous state.
    /// </summary>
    private void SetAnimParam(StateEnum stateEnum) //播放动画状态设定
    {
        switch (stateEnum)
        {
            /* 播放动画的时候，需要注意动画参数影响的表现
             */
            case StateEnum.Attack:
                {
                    // Runs only on entry, so holding attack does not restart the gun animations
                    // every frame.
                    if (curStateType != StateEnum.Attack)
                    {
                        if (isMove)
                        {
                            if (isMoveRight)
                            {
                                myAnimator.SetInteger("AttackI", 2);
                            }
                            else
                            {
                                myAnimator.SetInteger("AttackI", 1);
                            }
                            
                        }
                        else
                        {
                            myAnimator.SetInteger("AttackI", curAttackI);
                        }

                        if (GunRAnimator != null)
                        {
                            GunRAnimator.Play("Attack", -1);
                        }
                        if (GunLAnimator != null)
                        {
                            GunLAnimator.Play("Attack", -1);
                        }
                        if (EffectAnima)
                        {
                            EffectAnima.gameObject.SetActive(true);
                        }
                        if (ZhuaiZiEffectTF)
                        {
                            ZhuaiZiEffectTF.gameObject.SetActive(true);
                        }
                        if (ShouBiCircle){ShouBiCircle.gameObject.SetActive(true);}
                    }
                }
                break;
            // A robot in a Monster attack-mode level shows MySkill[0] and otherwise shows
            // MySkill[1]. Non-robot characters show MySkill[0].
            case StateEnum.Skill:   //技能播放设置
                myAnimator.SetInteger("SkillI", curSkillI);
                if (BeTransformRobot)
                {
                    if (Data.self.isAttackMode&&ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Monster)
                    {
                        MySkill[0].SkillTF.gameObject.SetActive(true);
                    }
                    else
                    {
                        MySkill[1].SkillTF.gameObject.SetActive(true);
                    }
                    if (shadowTF)
                    {
                        shadowTF.gameObject.SetActive(true);
                    }
                }
                else
                {
                    MySkill[0].SkillTF.gameObject.SetActive(true);
                }
                break;
            case StateEnum.SkillPre:
                // Hides the HP bar by scaling it to zero. SetCheckAnimState restores scale one
                // when SkillEnd finishes.
                if (MyHPTF)
                {
                    MyHPTF.transform.localScale = Vector3.zero;
                }
                if (!BeTransformRobot)
                {
                    if(GoldSkillPre)
                    GoldSkillPre.gameObject.SetActive(true);
                    SetShowSkillMove(true);
                }
                else
                {
                    // In robot form, SkillPre disables the buttons and hides the shadow. SkillEnd
                    // re-enables the buttons.
                    Data.self.beBtnDisable = true;
                    if (FollowC.self)
                    {
                        FollowC.self.SetPlayerInSkill(true);
                    }
                    if (shadowTF)
                    {
                        shadowTF.gameObject.SetActive(false);
                    }
                }
                break;
            case StateEnum.SkillEnd:  //技能结束
                if (GoldSkillEnd)
                {
                    GoldSkillEnd.gameObject.SetActive(true);
                }
                Data.self.beBtnDisable = false;
                break;
            case StateEnum.Stun: //击晕
                // The duration comes from debuffTm, which SetDebuff stores before asking for Stun.
                curStunTime = debuffTm;
                IsDisControl = true;
                carBear.SetStateType(CarBear.StateType.Stun);
                stunEffectTF.gameObject.SetActive(true);
                break;
            case StateEnum.SpecialAttack: //坦克特殊技能
                // Arms the one-shot effect fired partway through the clip in SetCheckAnimState,
                // spends all anger, and starts the Animator at normal speed before the curve takes
                // over.
                isAttackFire = true;
                curAngry = 0;
                 myAnimator.speed = 1;   
                break;
            case StateEnum.PaQi: //炮齐技能
                if(id == 4)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(BeChangeAudio);
                }
                break;
            case StateEnum.HardHurt:
                // Cooldown gate: once a hurt sound plays, the next one waits hurtAcCD seconds.
                // Random.Range with ints excludes the upper bound, so three clips give indexes 0
                // to 2, and an empty HardHurtAudio array throws here.
                if (isCanPlayHurtAC)
                {
                    carBear.SetStateType(CarBear.StateType.Hurt);
                    SoundEffectMgr.self.SetPlayEffectAC(HardHurtAudio[UnityEngine.Random.Range(0, HardHurtAudio.Length)]);

                    isCanPlayHurtAC = false;
                    Tool.SetCoroutine(this, () => { isCanPlayHurtAC = true; }, hurtAcCD, false);
                }    
                break;
            case StateEnum.Transform: // 坦克变形
                 // Setting this flag makes SetState refuse everything until it is cleared.
                 BeTransformRobotAni = true;
                break;
            case StateEnum.TransformCar: //机甲变形
                BeTransformCarAni = true;
                break;
            case StateEnum.RushReady:
                if (rushReadyAC != null)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(rushReadyAC);
                }
                if (shadowTF)
                {
                    shadowTF.gameObject.SetActive(false);
                }
                break;
            case StateEnum.Rushing:
                if (rushingAC != null)
                {
                    SoundEffectMgr.self.SetPlayloopAC(rushingAC);
                }
                if (rushEffect)
                {
                    rushEffect.SetActive(true);
                }
                break;
            case StateEnum.RushEnd:
                if (rushEndAC != null)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(rushEndAC);
                }
                if (shadowTF)
                {
                    shadowTF.gameObject.SetActive(true);
                }
                if (rushEffect)
                {
                    rushEffect.SetActive(false);
                }
                break;
            case StateEnum.Win:
                carBear.SetStateType(CarBear.StateType.Win);
                break;
            case StateEnum.ShowTankCome:
                carBear.SetStateType(CarBear.StateType.Pose);
                break;
            case StateEnum.FlyAway:
                IsDisControl = true;
                break;
            default:
                break;

        }
        myAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateType = stateEnum;
    }

    /// <summary>
    /// Polls Animator layer 0 every frame to move each state on. Each case first checks the current
    /// clip name, so nothing advances while the Animator is still in the previous clip.
    /// normalizedTime counts loops, so 1.0 means one full play.
    /// </summary>
    void SetCheckAnimState()  // 角色动作状态控制
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType) //检测状态处理
        {
            case StateEnum.Move:  // 状态切换
                // Holding attack in Move starts Attack, unless control is off, a player skill is
                // running or a transformation is playing.
                if (isAttack && !IsDisControl && !Data.self.IsPlayerInSkill && !BeTransformRobotAni && !BeTransformCarAni)
                {
                    SetState(StateEnum.Attack);
                }
                if (isCanShowDialogue && !isShowDialogueOver)
                {
                    ChapterMgr.self.ShowDialogue(RoleType.T_Tank, bodyCenterV3 + DialogueDis);
                    isCanShowDialogue = false;
                    isShowDialogueOver = true;
                }
                if(!isShowGameStart)
                {
                    if(isCanShowDialogue && isShowDialogueOver)
                    {
                        SetTeach();
                        ChapterMgr.self.GameStart = true;
                        isShowGameStart = true;
                        IsDisControl = false;
                        Data.self.beBtnDisable = false;
                        // At game start, the last character id, if transformable and still in car
                        // form, transforms straight away.
                        if (id == Data.MaxPlayer - 1 && BePlayerTransform&&!BeTransformRobot)
                        {
                            SetTransformRobot(true);
                        }
                    }
                }
                break;
            case StateEnum.SkillPre:
                if (curAnimatorStateInfo.IsName("SkillPre"))
                {
                    // A finished SkillPre clip moves non-robot characters to Skill; robot
                    // characters are not advanced here.
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)//技能动画播放完毕,弹出技能区域
                    {
                        if(!BeTransformRobot)
                            SetState(StateEnum.Skill);
                    }
                }
                break;
            case StateEnum.Skill:
                if (curAnimatorStateInfo.IsName("Skill"))
                {
                    // With a special attack, the skill ends as soon as isInSkill goes false,
                    // whatever the clip time, and the body tweens back. Without one, it ends when
                    // the clip completes.
                    if (IsHaveSpecialAttack) //状态切换
                    {
                        if (!isInSkill) //技能结束
                        {
                                SetState(StateEnum.SkillEnd);
                                if (!BeTransformRobot)
                                    SetShowSkillMove(false);
                        }
                    }
                    else if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.SkillEnd:  //技能动画播放到1后，角色归位
                if (curAnimatorStateInfo.IsName("SkillEnd"))
                {
                    if(curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        if (MyHPTF)
                        {
                            MyHPTF.transform.localScale = Vector3.one;
                        }
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Attack:  //状态切换
                // Robot form also accepts its three directional attack clips as the Attack state.
                if (curAnimatorStateInfo.IsName("Attack") || 
                    (BeTransformRobot && 
                    (curAnimatorStateInfo.IsName("MoveAttackBack") || curAnimatorStateInfo.IsName("IdleAttack") || curAnimatorStateInfo.IsName("MoveAttackForward"))))
                {
                    if (!NormalAttackTF.gameObject.activeSelf)
                    {
                        NormalAttackTF.gameObject.SetActive(true);
                    }
                    if (isAttack) //坦克攻击方向设置
                    {
                        getAttackI();
                        // If control is lost or a player skill starts mid-attack, the Animator is
                        // sent to Move directly, bypassing SetState, and every attack visual is
                        // cleared.
                        if (IsDisControl || Data.self.IsPlayerInSkill )
                        {
                            if (curStateType != StateEnum.Move)
                            {
                                SetAnimParam(StateEnum.Move);
                                if(GunRAnimator != null)
                                    {
                                        GunRAnimator.Play("Idle", -1);
                                    }
                                    if(GunLAnimator != null)
                                    {
                                        GunLAnimator.Play("Idle", -1);
                                    }
                                    if (EffectAnima)
                                    {
                                        EffectAnima.gameObject.SetActive(false);
                                    }
                                    if (ZhuaiZiEffectTF)
                                    {
                                        ZhuaiZiEffectTF.gameObject.SetActive(false);
                                    }
                                    if (ShouBiCircle) { ShouBiCircle.gameObject.SetActive(false); }
                                    SetGunRotation(Vector3.forward, false);
                                    NormalAttackTF.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Leaving Attack needs both a released button and a finished clip. A short tap
                    // therefore still plays the whole attack.
                    if (!isAttack && curAnimatorStateInfo.normalizedTime >= 1.0f)  //状态切换，退出攻击状态
                    {
                        SetState(StateEnum.Move);
                        if (GunRAnimator != null)
                        {
                            GunRAnimator.Play("Idle", -1);
                        }
                        if (GunLAnimator != null)
                        {
                            GunLAnimator.Play("Idle", -1);
                        }
                        if (EffectAnima) { EffectAnima.gameObject.SetActive(false); }
                        if (ZhuaiZiEffectTF) { ZhuaiZiEffectTF.gameObject.SetActive(false); }
                        if (ShouBiCircle) { ShouBiCircle.gameObject.SetActive(false); }
                        SetGunRotation(Vector3.forward, false);
                        NormalAttackTF.gameObject.SetActive(false);
                    }
                }
                break;
            case StateEnum.SpecialHurt: // 检查动画播放完再切换状态
                if (curAnimatorStateInfo.IsName("SpecialHurt"))
                {
                    if(curAnimatorStateInfo.normalizedTime >= 1.0f)
                        SetState(StateEnum.Move);
                }
                break;
            case StateEnum.Stun: //眩晕状态切换
                if (curAnimatorStateInfo.IsName("Stun"))
                {
                    if(!IsDisControl)
                        SetState(StateEnum.Move);
                }
                break;
            case StateEnum.HardHurt:
                if (curAnimatorStateInfo.IsName("HardHurt"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                        SetState(StateEnum.Move);
                }
                break;
            case StateEnum.SpecialAttack:
                if (curAnimatorStateInfo.IsName("SpecialAttack"))
                {
                    // The curve maps clip progress to Animator speed. For example, a curve value
                    // of 0.5 at 30% progress plays that part at half speed.
                    myAnimator.speed = MySpecialAttack.curve.Evaluate(curAnimatorStateInfo.normalizedTime);
                    if (BePlayerTransform && BeTransformRobot)
                    {
                        if (isAttack) //坦克攻击方向设置
                        {
                            if (!NormalAttackTF.gameObject.activeSelf)
                            {
                                NormalAttackTF.gameObject.SetActive(true);
                            }
                            getAttackI();
                        }
                        else
                        {
                            NormalAttackTF.gameObject.SetActive(false);
                        }
                    }
                    // Fires the special attack effect once. With SpecialAttackAnima 0.4 it appears
                    // at 40% of the clip, and isAttackFire stops it from firing again in later
                    // frames.
                    if (curAnimatorStateInfo.normalizedTime >= MySpecialAttack.SpecialAttackAnima&&
                        isAttackFire)
                    {
                        isAttackFire = false;
                        MySpecialAttack.SpecialAttackTF.gameObject.SetActive(true);
                    }
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
                        SetState(StateEnum.Move);
                        NormalAttackTF.gameObject.SetActive(false);
                    }
                }
                break;
            case StateEnum.ShowTankCome:
                if(curAnimatorStateInfo.IsName("ShowTankCome"))
                {
                    // Slides the body forward in its own space at RunSpeed per second from
                    // comePosZ. Once local z reaches 0 it snaps to zero and the camera, HP bar and
                    // shadow come back.
                    Vector3 curPosV3 = MyTFBody.localPosition;
                    if(curPosV3.z >= 0)
                    {
                        SetState(StateEnum.Move);
                        CameraMgr.self.isCanMove = true;
                        MyTFBody.localPosition = Vector3.zero;
                        Data.self.isNonShowHpTF = false;
                        shadowTF.gameObject.SetActive(true);
                        isShowTank = false;
                        // Control comes back here only in direct-start mode or in a trial with id
                        // 3. Otherwise it stays off until the Move state's game-start step clears
                        // it.
                        if (Data.self.isDirectStart)
                        {
                            IsDisControl = false;
                        }
                        if (IsShiYong)
                        {
                            if (id == 3)
                            {
                                IsDisControl = false;
                            }
                        }
                        if(Data.self.endlessMode)
                        {
                            EndLessModeMgr.Instance.SetPlayerComeIn();
                        }
                    }
                    else
                    {
                        MyTFBody.Translate(Vector3.forward * RunSpeed * Tool.deltaTime);
                    }
                }
                break;
            case StateEnum.PaQi:
                if(curAnimatorStateInfo.IsName("PaQi"))
                {
                    if(curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        if(id == 4)
                        {
                            GamePanel.self.setStartTaskAni();
                        }
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Transform:
                if(curAnimatorStateInfo.IsName("Transform"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                       // The finished transform clip hands over to Player_CarAndRobot.self to
                       // complete the switch to robot form.
                       Player_CarAndRobot.self.SetTransformRobot();
                    }
                }
                break;
            case StateEnum.TransformCar:
                if (curAnimatorStateInfo.IsName("TransformCar"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        Player_CarAndRobot.self.SetTransformCar();
                    }
                }
                break;
            case StateEnum.SpecialPose:
                if (curAnimatorStateInfo.IsName("SpecialPose"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.RushReady:
                if (curAnimatorStateInfo.IsName("RushReady"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        // Invoked on every frame after the RushReady clip finishes, until some
                        // other code changes the state.
                        if(readyComplete != null)
                        {
                            readyComplete();
                        }
                    }
                }
                break;
            case StateEnum.RushEnd:
                if (curAnimatorStateInfo.IsName("RushEnd"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Rushing:
                if (curAnimatorStateInfo.IsName("Rushing"))
                {
                    // Turns toward lookQua by a fraction of rotateSpeed * Tool.deltaTime each
                    // frame. With rotateSpeed 10 and a 0.02 s frame, that is 20% of the remaining
                    // angle.
                    myTF.rotation = Quaternion.Slerp(myTF.rotation, lookQua, rotateSpeed * Tool.deltaTime);
                }
                break;
            case StateEnum.FlyAway:
                awaySpeed = flyAwaySpeed;
                // Knock-back stops at the camera's start door. For example, with the door at z 0,
                // width 2 and position z 2, 0 >= 0 stops it. The move uses the local back
                // direction, so it is relative to facing.
                if(CameraMgr.self.CurDoorSPos.z >= (myTF.position.z - myTFWidth))
                {
                    awaySpeed = 0;
                }
                myTF.Translate(Vector3.back * awaySpeed * Tool.deltaTime);
                if (curAnimatorStateInfo.IsName("FlyAway"))
                {
                    if (curAnimatorStateInfo.normalizedTime >= 1.0f)
                    {
                        IsDisControl = false;
                        SetState(StateEnum.Move);
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Editor and keyboard controls. A is checked before D, so holding both moves left. With
    /// neither key held, SetControlMove is not called from here, so other inputs such as the
    /// joystick keep their own setting.
    /// </summary>
    void SetCheckKeyboard() //坦克控制区域代码简化
    {
        if(Data.self.beBtnDisable)
        {
            return;
        }
        if (Input.GetKey(KeyCode.A))
        {
            isKeyBoardControl = true;
            SetControlMove(true, false);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            isKeyBoardControl = true;
            SetControlMove(true, true);
        }
        else
        {
            isKeyBoardControl = false;
        }
        if (Input.GetKey(KeyCode.J))
        {
            SetControlAttack(true);
        }
        else if(Data.self.isDirectStart)
        {
            SetControlAttack(false);
        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            SetControlSkill(0);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space requests SpecialAttack straight away without checking anger.
            SetState(StateEnum.SpecialAttack);
        }
    }

    /// <summary>
    /// Starts the drive-in entrance. The body is placed at local z comePosZ, control, camera
    /// movement, HP bar and shadow are suspended, and SetCheckAnimState slides it back to zero.
    /// </summary>
    public void SetShowTankCome() // 坦克出场
    {
        isShowTank = true;
        IsDisControl = true;
        Tool.SetLocalPositionZ(MyTFBody, comePosZ);
        Data.self.isNonShowHpTF = true;
        shadowTF.gameObject.SetActive(false);
        CameraMgr.self.isCanMove = false;
        SetState(StateEnum.ShowTankCome);
    }

    /// <summary>
    /// Per-frame timers and tracking: shield and stun countdowns, last-frame displacement, the idle
    /// arrow hint and the attack-mode target search.
    /// </summary>
    void SetCheckData() //Data数据检验处理
    {
        if (curShieldBuffTime > 0) //是否有shieldBuff
        {
            curShieldBuffTime -= Tool.deltaTime;
            if (curShieldBuffTime <= 0)
            {
                curShieldDamageDef = 0;
                shieldBuffEffectTF.gameObject.SetActive(false);
            }
        }
        // Stun ends here only by clearing visuals and returning control. SetCheckAnimState then
        // sees IsDisControl false and requests Move.
        if (curStunTime > 0 && curStateType == Player.StateEnum.Stun) //是否能被击晕
        {
            curStunTime -= Tool.deltaTime;
            if (curStunTime <= 0)
            {
                stunEffectTF.gameObject.SetActive(false);
                carBear.SetStateType(CarBear.StateType.Idle);
                IsDisControl = false;
            }
        }
        curMoveV3 = myTF.position - lastPositonV3;
        lastPositonV3 = myTF.position;
        if(!Data.self.isAttackMode && ChapterMgr.self.GameStart)
        {
            // A z change of zero or less, including standing still, counts as waiting. The check
            // comes before the increment, so the arrow appears the frame after CurStayTm reaches
            // MaxStayTm.
            if(curMoveV3.z <= 0)  // 角色在移动
            {
                if(CurStayTm >= MaxStayTm)
                {
                    GamePanel.self.showGoRightAni(true);
                }
                CurStayTm += Tool.deltaTime;
            }
            else
            {
                // Any forward progress hides the arrow and resets the timer, but only when the
                // timer had started.
                if(CurStayTm != 0)
                {
                    GamePanel.self.showGoRightAni(false);
                    CurStayTm = 0;
                }
            }
        }
        if (Data.self.isAttackMode)
        {
             checkAttackSkyEnemy();
             FrozenPlayerPos();
        }
        else if(isSetFrozen)
        {
            isSetFrozen = false;
        }
    }
    void Update() //击晕处理
    {
        // On a moving platform or in attack mode, physics velocity is cancelled every frame so
        // only scripted Translate calls move the character.
        if(isOnPlane ||Data.self.isAttackMode)
        {
            if(thisRigidbody.velocity != Vector3.zero)
            {
                thisRigidbody.velocity = Vector3.zero;
            }
        }
        // Stops the move loop when input is locked or the character is not moving. beMoveIng is
        // set by SetControlMove.
        if(Data.self.beBtnDisable || IsDisControl || !beMoveIng)
        {
            if (SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
            {
                SoundEffectMgr.self.SetPlayloopAC(false);
            }
        }
        // In fly mode, none of the per-frame control below runs.
        if (Data.self.beFlyModel)
        {
            return;
        }
        // The order matters: input first, then the state machine, then timers and target search.
        // Checks for special attack and transformation then see the state as updated this frame.
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckKeyboard();
        SetCheckAnimState();
        SetCheckData();
        SetControlSpecialAttack();
        CheckTransform();
        SetAttackGunRotation();

        // A trial of the last, transformable character in car form turns into the robot 0.8
        // seconds after Start. The strict < 0 check with no reset makes it fire once.
        if (tryRobotTM > 0 && id == Data.MaxPlayer - 1 && BePlayerTransform && !BeTransformRobot && IsShiYong)
        {
            tryRobotTM -= Tool.deltaTime;
            if(tryRobotTM < 0)
            {
                SetTransformRobot(true);
            }
        }

        // Alpha9 starts the robot-to-car transformation.
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            SetTransformCar(true);
        }
    }

    /// <summary>
    /// 设置机械轮转动方向
    /// </summary>
    /// <param name="IsRight"></param>
    public void SetRotation(bool IsRight)//模型方向切换
    {
        // Acts only when the facing actually changes. It turns the root 180° about Y and negates
        // the body's x scale, and repeated calls with the same direction do nothing.
        if(isLookRight)
        {
            if (!IsRight)
            {
                myTF.eulerAngles = new Vector3(0, 180, 0);
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = false;
            }
        }
        else
        {
            if (IsRight)
            {
                myTF.eulerAngles = Vector3.zero;
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
                isLookRight = true;
            }
        }
    }

    /// <summary>
    /// Movement is handled only in Move or Attack states before game over. isMove and isMoveRight
    /// are recorded even when this frame's movement is then refused.
    /// </summary>
    public void SetControlMove(bool isDown, bool isRight) // 角色移动控制
    {
        if ((curStateType == StateEnum.Move || curStateType == StateEnum.Attack) && !Data.self.isGameOver)
        {
            isMove = isDown;
            isMoveRight = isRight;
            if (isMove && !IsDisControl && CheckCanMove() && !Data.self.IsPlayerInSkill)
            {
                // In Monster attack mode, the character turns to face its movement, so speed stays
                // positive and local forward is the travel direction. In parkour mode the facing
                // is kept, and a negative speed backs the character up.
                if (Data.self.isAttackMode&&ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Monster) //攻击模式移动控制
                {
                    SetRotation(isMoveRight);
                    if (curStateType == StateEnum.Attack)
                    {
                        isRun = false;
                        // "Forward" encodes gait and direction: ±1 walks while attacking at
                        // WalkSpeed, ±2 runs at RunSpeed. Robot form also sets AttackI to 2 for
                        // forward and 1 for backward.
                        myAnimator.SetFloat("Forward", 1);
                        curMoveSpeed = WalkSpeed;
                        if (BeTransformRobot)
                        {
                            myAnimator.SetInteger("AttackI", 2);
                        }
                    }
                    else
                    {
                        isRun = true;
                        myAnimator.SetFloat("Forward", 2);
                        curMoveSpeed = RunSpeed;
                    }
                }
                else // 跑酷模式移动控制
                {
                    if (!isRight)
                    {
                        if (curStateType == StateEnum.Attack)
                        {
                            isRun = false;
                            myAnimator.SetFloat("Forward", -1);
                            curMoveSpeed = -WalkSpeed;
                            if (BeTransformRobot)
                            {
                                myAnimator.SetInteger("AttackI", 1);
                            }
                        }
                        else
                        {
                            isRun = true;
                            myAnimator.SetFloat("Forward", -2);
                            curMoveSpeed = -RunSpeed;
                        }
                    }
                    else
                    {
                        if (curStateType == StateEnum.Attack)
                        {
                            isRun = false;
                            myAnimator.SetFloat("Forward", 1);
                            curMoveSpeed = WalkSpeed;
                            if (BeTransformRobot)
                            {
                                myAnimator.SetInteger("AttackI", 2);
                            }
                        }
                        else
                        {
                            isRun = true;
                            myAnimator.SetFloat("Forward", 2);
                            curMoveSpeed = RunSpeed;
                        }
                    }
                }
                // Moves along local forward. With RunSpeed 6 and a 0.02 s frame, that is 0.12
                // units this frame.
                myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
                beMoveIng = true;
                if (!SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
                {
                    SoundEffectMgr.self.SetPlayloopAC(moveAC);
                }
            }
            else
            {
                isRun = false;
                beMoveIng = false;
                curMoveSpeed = 0;
                // Animator parameters are written only while its object is active in the
                // hierarchy.
                if (myAnimator.gameObject.activeInHierarchy)
                {
                    myAnimator.SetFloat("Forward", 0);
                }
                if (myAnimator.gameObject.activeInHierarchy && BeTransformRobot)
                {
                    myAnimator.SetInteger("AttackI", 0);
                }
            }
            SetAttackGunRotation();
        }
        else
        {
            SetAttackGunRotation();
        }
    }
    public void SetIdle()
    {
        if (myAnimator.gameObject.activeInHierarchy)
        {
            myAnimator.SetFloat("Forward", 0);
        }
        if (myAnimator.gameObject.activeInHierarchy && BeTransformRobot)
        {
            myAnimator.SetInteger("AttackI", 0);
        }
    }
    public float GetCurMoveSpeed()
    {
        return curMoveSpeed;
    }
    /// <summary>
    /// In parkour mode, the camera doors bound movement by half-width. For example, with the end
    /// door at z 50, position 48 and width 2, 50 &lt;= 50 blocks moving right. Monster attack-mode
    /// levels skip these limits.
    /// </summary>
    bool CheckCanMove() //检查是否能移动
    {
        if(Data.self.isAttackMode &&ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Monster)
        {
            return true;
        }
        if (isMoveRight)
        {
            if (CheckFrontEnemy() ||  CameraMgr.self.CurDoorEPos.z <= myTF.position.z + myTFWidth)
            {
                return false;
            }
        }
        else
        {
            if (CameraMgr.self.CurDoorSPos.z >= myTF.position.z - myTFWidth)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// True means an enemy on the ground blocks forward movement. Dead targets, cages and a
    /// BOSS_lpz in the sky never block. When the ground target is out of reach, the nearest sky
    /// enemy decides instead.
    /// </summary>
    bool CheckFrontEnemy() // 检查前方是否有空中怪
    {
        if (autoAttackBiont == null ||autoAttackBiont.isDead||autoAttackBiont.GetComponent<Cage>()!= null)
        {
            return false;
        }
        if (autoAttackBiont.GetComponent<BOSS_lpz>()!= null)
        {
             if (autoAttackBiont.GetComponent<BOSS_lpz>().isInSky)
            {
                return false;
            }
        }
        if (minDistanceSkyBiont != null)
        {
            // Contact test on z only. For example, a gap of 3 with half-widths summing to 2 means
            // 3 > 2, so the two are apart.
            if(autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z > myTFWidth + autoAttackBiont.myTFWidth)
            {
                if(minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z <= myTFWidth + minDistanceSkyBiont.myTFWidth)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else if(autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z > myTFWidth + autoAttackBiont.myTFWidth)
        {
            return false;
        }    
        return true;
    }
    /// <summary>
    /// Input may request attack, but lost control, a win or game over force it off on every call.
    /// </summary>
    public void SetControlAttack(bool isDown) // 设置角色是否在攻击中
    {
        isAttack = isDown;
        if (IsDisControl)
        {
            isAttack = false;
        }
        if(Data.self.isGameWin || Data.self.isGameOver)
        {
            isAttack = false;
        }
    }

    /// <summary>
    /// Fires the special attack automatically when anger is full. Dying, skills, any skill state
    /// and the tank entrance hold it back until they end.
    /// </summary>
    void SetControlSpecialAttack()//当为C3-1的时候随着怒气值的增加达到上限技能爆发
    {
        if (!IsHaveSpecialAttack
            || isDead
            || isInSkill
            || isShowTank
            || curStateType == StateEnum.SkillPre
            || curStateType == StateEnum.SkillEnd
            || curStateType == StateEnum.Skill
            || Data.self.IsPlayerInSkill)
        {
            return;
        }
        if(curAngry >= (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            SetState(StateEnum.SpecialAttack);
        }
    }
    /// <summary>
    /// Reused each frame and cleared at the start of checkAttackSkyEnemy, so the target search does
    /// not allocate new lists.
    /// </summary>
    List<Biont> enemyList = new List<Biont>();
    List<Biont> allEnemys = new List<Biont>();
    /// <summary>
    /// Three nearest-target passes, each limited to the facing side. The first takes ground, sky
    /// and cages for autoAttackBiont, and the second takes sky only for minDistanceSkyBiont. The
    /// third takes on-camera ground and sky enemies for AutoAttackEnemy, skipping invincible ones
    /// unless they are Monster3 or BossFly.
    /// </summary>
    void checkAttackSkyEnemy()
    {
        enemyList.Clear();
        allEnemys.Clear();
        enemyList.AddRange(Data.self.curGroundEnemyBionts);
        enemyList.AddRange(Data.self.curSkyEnemyBionts);
        allEnemys.AddRange(enemyList);
        allEnemys.AddRange(Data.self.curCages);
        // Starts the search at Int32.MaxValue, so any real distance replaces it. An empty list
        // leaves the result null.
        float closeD = Int32.MaxValue;
        minDistanceEnemyBiont = null;
        minDistanceCanAttackEnemy = null;
        minDistanceSkyBiont = null;
        for (int i = 0; i < allEnemys.Count; i++)
        {
            Biont sky = allEnemys[i];
            float closeD2 = Vector3.Distance(sky.myTF.position, myTF.position);
            if (closeD2 < closeD && Vector3.Distance(sky.myTF.position, myTF.position) <= closeD2)
            {
                // A target behind the character is skipped without touching closeD, so it cannot
                // hide a farther one in front.
                if (!CheckMonsterIsFront(sky))
                {
                    continue;
                }
                closeD = closeD2;
                minDistanceEnemyBiont = sky;
            }
        }
        closeD = Int32.MaxValue;
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            Biont sky = Data.self.curSkyEnemyBionts[i];
            float closeD2 = Vector3.Distance(sky.myTF.position, myTF.position);
            if (closeD2 < closeD && Vector3.Distance(sky.myTF.position, myTF.position) <= closeD2)
            {
                if (!CheckMonsterIsFront(sky))
                {
                    continue;
                }
                closeD = closeD2;
                minDistanceSkyBiont = sky;
            }
        }
        closeD = Int32.MaxValue;
        for (int i = 0; i < enemyList.Count; i++)
        {
            Biont sky = enemyList[i];
            float closeD2 = Vector3.Distance(sky.myTF.position, myTF.position);
            if (closeD2 < closeD && Vector3.Distance(sky.myTF.position, myTF.position) <= closeD2)
            {
                if (!CheckMonsterIsFront(sky))
                {
                    continue;
                }
                if (!sky.GetBeInCamera())
                {
                    continue;
                }
                if (sky.BeInvincible)
                {
                    if (sky.GetComponent<Monster3>() == null && sky.GetComponent<BossFly>() == null)
                    {
                        continue;
                    }
                }
                closeD = closeD2;
                minDistanceCanAttackEnemy = sky;
            }
        }
        // In SmashCage chapters with no other attackable target, the nearest live, visible cage in
        // front by z distance alone becomes the auto-attack target.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage && minDistanceCanAttackEnemy == null)
        {
            closeD = Int32.MaxValue;
            List<Biont> cages = Data.self.curCages;
            for (int i = 0; i < cages.Count; i++)
            {
                if (cages[i] == null)
                {
                    continue;
                }
                if (!cages[i].GetBeInCamera())
                {
                    continue;
                }
                if (cages[i].isDead)
                {
                    continue;
                }
                if (!CheckMonsterIsFront(cages[i]))
                {
                    continue;
                }
                float dZ = cages[i].myTF.position.z - myTF.position.z;
                if (Mathf.Abs(dZ) < closeD)
                {
                    closeD = Mathf.Abs(dZ);
                    minDistanceCanAttackEnemy = cages[i];
                }
            }
        }
        autoAttackBiont = minDistanceEnemyBiont;
        AutoAttackEnemy = minDistanceCanAttackEnemy;
    }
    /// <summary>
    /// Aims at AutoAttackEnemy's shot point when it is attackable and in camera view, otherwise
    /// straight ahead. Using the absolute z gap keeps the aim pointing forward. For example, a gap
    /// of (y 2, z 6) pitches the gun up about 18°.
    /// </summary>
    private void getAttackI()//机械攻击方向
    {
        if (AutoAttackEnemy != null)
        {
            if (!AutoAttackEnemy.BeInvincible)
            {
                if (CameraMgr.self.IsInCameraView(AutoAttackEnemy.myTF.position.z))
                {
                    AutoAttackV3.y = (AutoAttackEnemy.GetShootTarPos().y - GunTF.position.y);
                    AutoAttackV3.z = Mathf.Abs(AutoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                    SetGunRotation(AutoAttackV3, true);
                }
                else
                {
                    SetGunRotation(Vector3.forward, true);
                }
            }
            else
            {
                SetGunRotation(Vector3.forward, true);
            }
        }
        else
        {
            SetGunRotation(Vector3.forward, true);
        }
    }

    /// <summary>
    /// Robot form passes only the attack flag; the aim comes from the gun animation rather than a
    /// direction.
    /// </summary>
    public void SetAttackGunRotation()
    {
        if(BeTransformRobot)
        {
            SetGunRotation(Vector3.forward, isAttack);
        }
    }

    /// <summary>
    /// In robot form this defers to the parameterless overload. Otherwise it turns GunTF locally
    /// toward the direction by 10 * Tool.deltaTime of the remaining angle each frame, about 17% at
    /// 60 fps.
    /// </summary>
    void SetGunRotation(Vector3 dircetion, bool beattack) //机械手枪角度设置

    {
        if (BeTransformRobot)
        {
            if (GunTFRotate)
            {
                SetGunRotation();
            }
        }
        else
        {
            GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(dircetion), 10 * Tool.deltaTime);
        }
    }
    /// <summary>
    /// 根据所选的动画名称设置手枪位置，无需传参数
    /// </summary>
    public void SetGunRotation()
    {
        // While GunTFRotate updates the main gun, Gun2TF copies GunTF's world rotation with its
        // local z-roll cleared. Otherwise it returns to its initial local rotation.
        if (GunTFRotate&&GunTFRotate.UpdateRotate(isAttack))
        {
            if (Gun2TF)
            {
                Gun2TF.eulerAngles = new Vector3(GunTF.eulerAngles.x, GunTF.eulerAngles.y, GunTF.eulerAngles.z);
                Gun2TF.localEulerAngles = new Vector3(Gun2TF.localEulerAngles.x, Gun2TF.localEulerAngles.y, 0f);
            }
        }
        else if (Gun2TF)
        {
            Gun2TF.localRotation = initGun2Quate;
        }
    }

    /// <summary>
    /// Compares the target's pivot z with this body's center z. An equal z counts as in front
    /// whichever way the character faces.
    /// </summary>
    bool CheckMonsterIsFront(Biont biont)
    {
        if (isLookRight)
        {
            return biont.myTF.position.z >= bodyCenterV3.z;
        }
        else
        {
            return biont.myTF.position.z <= bodyCenterV3.z;
        }
    }

    /// <summary>
    /// 触发技能，有技能动画的坦克混合模式攻击
    /// </summary>
    /// <param name="i"></param>
    public bool SetControlSkill(int i) // 角色技能控制
    {
        // Returns false when blocked and true once a skill starts. During the Teach_Tank1_Skill
        // tutorial, a skill may also start from SpecialAttack or HardHurt.
        if (Data.self.IsPlayerInSkill || IsDisControl || curStateType == StateEnum.Skill || curStateType == StateEnum.Dead || Data.self.isGameWin || Data.self.isGameOver)
        {
            return false;
        }
        if (curStateType == StateEnum.SpecialAttack||
            curStateType == StateEnum.HardHurt)
        {
            if (!PanelTeach.bePanelActive() || (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum != TeachEnum.Teach_Tank1_Skill))
            {
                return false;
            }
        }
        // Three paths. With a special attack, SkillPre starts now and SetCheckAnimState carries it
        // on. With a skill animation only, control is locked for MySkill[i].delay seconds before
        // Skill. With neither, the skill's effect object is enabled after the delay.
        if (IsHaveSkillAnima)
        {
            if(IsHaveSpecialAttack)
                SetState(StateEnum.SkillPre);
            else
            {
                IsDisControl = true;
                Tool.SetCoroutine(this, () =>
                {
                    IsDisControl = false;
                    SetState(StateEnum.Skill);
                }, MySkill[i].delay, false);
            }
        }
        else
        {
            IsDisControl = true;
            Tool.SetCoroutine(this, () => 
            { 
                IsDisControl = false;
                MySkill[i].SkillTF.gameObject.SetActive(true);
            }, MySkill[i].delay, false);
        }
        // The CarBear reaction and the skill sound play even when SetState refused SkillPre.
        // SkillPropertys must contain index i.
        carBear.SetStateType(CarBear.StateType.Skill);
        SoundEffectMgr.self.SetPlayEffectAC(Data.self.PlayerPropertys[id].SkillPropertys[i].SkillAudioClip);
        return true;
    }

    /// <summary>
    /// 控制技能区域移动
    /// </summary>
    /// <param name="IsUp"></param>
    void SetShowSkillMove(bool IsUp)
    {
        // Lifts the body toward the camera during a skill. In gold form, looking right with
        // TheCameraZArea 20, AreaLeftPos[1] 0 and z 4, the offset is 10 - 4 = 6. Going up takes
        // 0.1 s; the return takes 0.05 s and then kills the body's tweens.
        float Offset = 0;
        if(IsUp)
        {
            if(!isGoldJiJia)
            {
                if(isLookRight)
                {
                    Offset = CameraMgr.self.AreaLeftPos[1] - myTF.position.z + myTFWidth;
                }
                else
                {
                    Offset = myTF.position.z - CameraMgr.self.getCornersPos()[1].z + myTFWidth;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * 0.1f, Offset);
                skillGoalRotateV3 = MyTFBody.localEulerAngles;
            }
            else
            {
                if(isLookRight)
                {
                    Offset = 0.5f * CameraMgr.self.TheCameraZArea - (myTF.position.z - CameraMgr.self.AreaLeftPos[1]);
                }
                else
                {
                    Offset = myTF.position.z - CameraMgr.self.AreaLeftPos[1] - 0.5f * CameraMgr.self.TheCameraZArea;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * skillHigh, Offset);
                if(isLookRight)
                {
                    skillGoalRotateV3 = new Vector3(30, 90, 0);
                }
                else
                {
                    skillGoalRotateV3 = new Vector3(30, -90, 0);
                }
            }
            MyTFBody.DOLocalMove(skillGoalPosV3, 0.1f);
            MyTFBody.DOLocalRotate(skillGoalRotateV3, 0.1f);
        }
        else
        {
            MyTFBody.DOLocalMove(Vector3.zero, 0.05f);
            MyTFBody.DOLocalRotate(Vector3.zero, 0.05f).OnComplete(() => {
                MyTFBody.DOKill();
            });
        }
    }

    /// <summary>
    /// Adds num to item 2 through LItemManager and spawns the coin effect at the body center under
    /// SpawnParentTF.
    /// </summary>
    public void SetAddCoin(int num)
    {
        LItemManager.Instance.AddItem(2, num);

        if (CoinEffectObj) //生成特效
        {
            Data.self.objectPool.SetSpawn(CoinEffectObj, bodyCenterV3, Quaternion.identity, SpawnParentTF);
        }
    }

    /// <summary>
    /// The cap applies only on the call after the limit is passed. For example, MaxAngry 100, a
    /// step of 30 and curAngry 90 give 120, and the next call sets 100. Each call also counts one
    /// step toward MaxTransformCD.
    /// </summary>
    public void SetAddAnger() //角色连击后怒气增加
    {
        if (curAngry < (int)Data.self.PlayerPropertys[id].MaxAngry)
        {
            curAngry += (int)Data.self.PlayerPropertys[id].AngleAddWithCombo;
        }
        else
        {
            curAngry = (int)Data.self.PlayerPropertys[id].MaxAngry;
        }
        curTransformCD++;
    }

    /// <summary>
    /// Ignored during skills, knock-back, the entrance, trial mode, an active shield, a
    /// transformation, the boss camera, after a win, with zero or less damage, or once already at
    /// zero HP. That last guard also stops death from being processed twice.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red,float debuffTm = 0, bool isSetDeadLine = false) //接受攻击处理
    {
        if (curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillEnd || curStateType == StateEnum.Skill || curStateType == StateEnum.FlyAway 
            || curHp <= 0 || attack <= 0 || Data.self.isGameWin || isShowTank || isInSkill||IsShiYong || curShieldBuffTime > 0) //是否允许被攻击
        {
            return;
        }
        if(BeTransformRobotAni || BeTransformCarAni)
        {
            return;
        }
        if(Data.self.BeBossComeCamera)
        {
            return;
        }
        if(GameDataSave.GetPassChapterI() < 0)
        {
            // Before any chapter is passed, damage stops at 80% HP. For example, with maxHp 500,
            // hits at 400 HP or lower deal 0 but still trigger their reactions below.
            if((float)curHp * 1.0f /maxHp <= 0.8f)
            {
                attack = 0;
            }
        }
        // Direct-start mode takes no HP loss, so with positive HP the character reacts to hits but
        // never dies.
        if(!Data.self.isDirectStart)
        {
            curHp -= attack;  
        }

        if (curHp > 0)
        {
            switch (hurtType)
            {
                case HurtType.Stun: //击晕削弱
                    {
                        SetDebuff(HurtType.Stun, debuffTm);
                    }
                    break;
                case HurtType.Forzen:  // 减速
                    {
                        SetDebuff(HurtType.Forzen, debuffTm);
                    }
                    break;
                case HurtType.SpecialHurt: // 必杀技
                    {
                        SetDebuff(HurtType.SpecialHurt,0);
                    }
                    break;
                case HurtType.HardHurt:
                    {
                        SetDebuff(HurtType.HardHurt, 0);
                    }
                    break;
                case HurtType.Red: //变红
                    {
                        // The red overlay objects are switched on here and are not switched off by
                        // this class.
                        for (int i = 0; i < redBody.Length; i++)
                        {
                            redBody[i].gameObject.SetActive(true);
                        }
                    }
                    break;
                case HurtType.Immobilize: //动作减速
                    {
                        SetDebuff(HurtType.Immobilize, debuffTm);
                    }
                    break;
                case HurtType.FlyAway:
                    {
                        SetState(StateEnum.FlyAway);
                    }
                    break;
                default:
                    {
                        break;
                    }
            }
        }
        else // 角色死亡
        {
            SetDead();
        }
    }

    /// <summary>
    /// Locks the buttons, hides the attack effect, spawns the death effect and lets enemies
    /// retarget. SetDeadState then waits 0.1 s before hiding the body.
    /// </summary>
    void SetDead()
    {
        isDead = true;
        Data.self.SetEnemyTarget();
        if (NormalAttackTF.gameObject.activeSelf)
        {
            NormalAttackTF.gameObject.SetActive(false);
        }
        Data.self.objectPool.SetSpawn(DeadEffect, myTF.position, Quaternion.identity, null);
        Data.self.beBtnDisable = true;
        StartCoroutine(SetDeadState());
    }
    /// <summary>
    /// After 0.1 s, buttons are re-enabled, the body is hidden and the relive panel opens, except
    /// in direct start. An empty DeadAudio array throws on the index.
    /// </summary>
    IEnumerator SetDeadState() // 等待角色死亡
    {
        yield return new WaitForSeconds(0.1f);
        Data.self.beBtnDisable = false;
        MyTFBody.gameObject.SetActive(false);
        if (Data.self.isDirectStart)
        {
            Debug.Log("主角死了，重新开始吧！");
        }
        else
        {
            PanelGameRelive.OpenPanel();
        }
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudio[UnityEngine.Random.Range(0, DeadAudio.Length)]);
    }

    public void SetWinState() // 角色胜利状态
    {
        StartCoroutine(StartWinState());
    }

    /// <summary>
    /// Polls every 0.1 s until the Skill state ends, so a running skill is not cut off, then locks
    /// control and requests Move.
    /// </summary>
    IEnumerator StartWinState()
    {
        WaitForSeconds tempWFS = new WaitForSeconds(0.1f);
        while (curStateType == StateEnum.Skill)
        {
            yield return tempWFS;
        }
        IsDisControl = true;
        SetState(StateEnum.Move);
    }

    /// <summary>
    /// 角色复活控制
    /// </summary>
    public void SetRevive() //复活
    {
        // Shows the body again, reruns SetInit for HP, state and effects, and grants 5 seconds of
        // shield. It also counts the revive and clears any leftover stun visuals.
        ReviveEffectTF.gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(reviveAC[UnityEngine.Random.Range(0, reviveAC.Length)]);
        MyTFBody.gameObject.SetActive(true);
        SetInit();
        SetShieldBuff(5);
        Data.self.curReviveNum++;
        Data.self.SetEnemyTarget();
        stunEffectTF.gameObject.SetActive(false);
        carBear.SetStateType(CarBear.StateType.Idle);
    }

    /// <summary>
    /// Damage is ignored while this timer is positive. SetCheckData hides the effect when it
    /// expires.
    /// </summary>
    public void SetShieldBuff(float shieldBuffTime) // 角色无敌时间设置
    {
        curShieldBuffTime = shieldBuffTime;
        shieldBuffEffectTF.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns a hurt type into a state. Stun stores its duration first. SpecialHurt and HardHurt end
    /// an active stun before playing their reaction, and Forzen, like any type not listed, changes
    /// nothing here.
    /// </summary>
    private void SetDebuff(HurtType hurtType, float DebuffTm) // buff设置
    {
        switch (hurtType)
        {
            case HurtType.Stun:
                debuffTm = DebuffTm;
                SetState(StateEnum.Stun);
                break;
            case HurtType.Forzen:
                break;
            case HurtType.SpecialHurt:
                if (curStunTime > 0 && curStateType == Player.StateEnum.Stun) //是否能被击晕
                {
                    carBear.SetStateType(CarBear.StateType.Idle);
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                SetState(StateEnum.SpecialHurt);
                break;
            case HurtType.HardHurt:
                if (curStunTime > 0 && curStateType == Player.StateEnum.Stun) //是否能被击晕
                {
                    carBear.SetStateType(CarBear.StateType.Idle);
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                HardHurtEffectTF.gameObject.SetActive(true);
                SetState(StateEnum.HardHurt);
                break;
        }
    }

    /// <summary>
    /// Hides the pooled HP bar with the character. Start or SetHpInit sets it up again.
    /// </summary>
    void OnDisable()
    {
        if (MyHPTF)
        {
            MyHPTF.SetActive(false);
        }
    }
    /// <summary>
    /// Chooses what runs at game start. Chapter 0 opens the move tutorial, chapter 1 offers a trial
    /// of tank 4 if it is not owned, and other chapters or endless mode start the task animation
    /// straight away. It also falls back to the task animation if the tutorial does not open.
    /// </summary>
    void SetTeach()
    {
        if(Data.self.endlessMode)
        {
            GamePanel.self.setStartTaskAni();
            return;
        }
        switch (Data.self.selectChapterI)
        {
            case 0:
                if (!PanelTeach.OpenPanel(TeachEnum.Teach_Move, GamePanel.self.joystick.transform, Data.self.selectChapterI))
                {
                    GamePanel.self.setStartTaskAni();
                }
                break;
            case 4:
                GamePanel.self.setStartTaskAni();
                break;
            case 1:
                if (!GameDataSave.BeHas(RoleType.T_Tank, 4))
                {
                    PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, false, false);
                }
                else
                {
                    GamePanel.self.setStartTaskAni();
                }
                break;
            default:
                GamePanel.self.setStartTaskAni();
                break;
        }
    }

    /// <summary>
    /// Cleared by SetCheckData when not in attack mode.
    /// </summary>
    bool isSetFrozen; // 是否是设置冰冻状态
    float PlayerPosY; // 人物Y轴的偏移量记录
    void FrozenPlayerPos()
    {
    }
     #region 机械手臂控制 
    /// <summary>
    /// A skill's effect object and the seconds SetControlSkill waits before enabling it.
    /// </summary>
    [Serializable]
    public class TSkill //坦克技能设置参数
    {
        public Transform SkillTF;
        public float delay;
    }

    /// <summary>
    /// SpecialAttackAnima is the clip progress (0 to 1) at which SpecialAttackTF turns on. The
    /// curve maps that progress to Animator speed.
    /// </summary>
    [Serializable]
    public class SpecialAttack // 坦克必杀技特效设置
    {
        public Transform SpecialAttackTF;
        [Range(0, 1)]
        public float SpecialAttackAnima;
        public AnimationCurve curve;
    }

    /// <summary>
    /// In robot form, standing still in Move for MaxSpecialPoseDelayTM seconds triggers
    /// SpecialPose. SetState resets the timer, so any state change restarts it. In car form,
    /// transformation starts once curTransformCD reaches MaxTransformCD, unless death, skills or
    /// the entrance are in progress.
    /// </summary>
    void CheckTransform()  // 角色变身实现
    {
        if (TransformRobotAni!=null&&TransformRobotAni.gameObject.activeSelf)
        {
            TransformRobotAni.UpdateLogic();
        }

        if (BePlayerTransform && BeTransformRobot)
        {
            if (curStateType == StateEnum.Move)
            {
                if (!isMove)
                {
                    curSpecialPoseDelayTM += Tool.deltaTime;
                    if(curSpecialPoseDelayTM >= MaxSpecialPoseDelayTM)
                    {
                        SetState(StateEnum.SpecialPose);
                    }
                }
            }
        }
        else if (BePlayerTransform && !BeTransformRobot)
        {
            if (isDead || isInSkill || isShowTank || curStateType == StateEnum.SkillPre || curStateType == StateEnum.SkillPre
                || curStateType == StateEnum.SkillEnd || Data.self.IsPlayerInSkill)
            {
                return;
            }
            if (curTransformCD >= MaxTransformCD&& !BeTransformRobotAni)
            {
                
                SetTransformRobot(true);
            }
        }
    }

    /// <summary>
    /// true starts the car-to-robot animation. The HP bar hides, car pieces show now and robot
    /// pieces 0.1 s later, and the body scales to robot size over 0.5 s, keeping the sign of its
    /// facing. false settles on the robot pieces and Move.
    /// </summary>
    public void SetTransformRobot(bool beStart)  // 坦克变身动画驱动
    {
        if(beStart)
        {
            if (MyHPTF)
            {
                MyHPTF.SetActive(false);
            }
            SetState(StateEnum.Transform);
            for (int i = 0; i < aniCarTFs.Length; i++) //角色变身设置
            {
                aniCarTFs[i].gameObject.SetActive(true);
            }
            StartCoroutine(ShowRobot());
            if(TransformRobotAni)
            {
                TransformRobotAni.gameObject.SetActive(true);
            }
            MyTFBody.DOScale(new Vector3((isLookRight ? initScale_Robot.x : -initScale_Robot.x), initScale_Robot.y, initScale_Robot.z), 0.5f);
            if(SoundEffectMgr.self.E_TransformRobot)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
            }
            if (shadowTF)
            {
                shadowTF.gameObject.SetActive(false);
            }
            if (bianShenCamera)
            {
                bianShenCamera.SetActive(true);
            }
        }
        else
        {
            SetState(StateEnum.Move);
            for (int i = 0; i < aniCarTFs.Length; i++) //角色变身设置
            {
                aniCarTFs[i].gameObject.SetActive(beStart);
            } 
            for (int i = 0; i < aniRobotTFs.Length; i++) //角色变身设置
            {
                aniRobotTFs[i].gameObject.SetActive(!beStart);
            }
            if (bianShenCamera)
            {
                bianShenCamera.SetActive(false);
            }
        }
        // Either way, enemies retarget because the player's form changed.
        Data.self.SetEnemyTarget();
    }
    /// <summary>
    /// Mirror of SetTransformRobot for robot to car: robot pieces show first, car pieces follow 0.1
    /// s later, and the body scales back to initScale_Car.
    /// </summary>
    public void SetTransformCar(bool beStart)  //机甲变回坦克驱动
    {
        if (beStart)
        {
            if (MyHPTF)
            {
                MyHPTF.SetActive(false);
            }
            SetState(StateEnum.TransformCar);
            for (int i = 0; i < aniRobotTFs.Length; i++) //角色变身设置
            {
                aniRobotTFs[i].gameObject.SetActive(true);
            }
            StartCoroutine(ShowCar());
            if (TransformRobotAni)
            {
                TransformRobotAni.gameObject.SetActive(true);
            }
            MyTFBody.DOScale(new Vector3((isLookRight ? initScale_Car.x : -initScale_Car.x), initScale_Car.y, initScale_Car.z), 0.5f);
            if (SoundEffectMgr.self.E_TransformRobot)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);
            }
            if (shadowTF)
            {
                shadowTF.gameObject.SetActive(false);
            }
        }
        else
        {
            SetState(StateEnum.Move);
            for (int i = 0; i < aniRobotTFs.Length; i++) //角色变身设置
            {
                aniRobotTFs[i].gameObject.SetActive(beStart);
            }
            for (int i = 0; i < aniCarTFs.Length; i++) //角色变身设置
            {
                aniCarTFs[i].gameObject.SetActive(!beStart);
            }
        }
        Data.self.SetEnemyTarget();
    }
    /// <summary>
    /// Delays the robot pieces by 0.1 s so they appear after the transform state and car pieces are
    /// set.
    /// </summary>
    IEnumerator ShowRobot()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < aniRobotTFs.Length; i++) //角色变身设置
        {
            aniRobotTFs[i].gameObject.SetActive(true);
        }
    }
    IEnumerator ShowCar()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < aniCarTFs.Length; i++) //角色变身设置
        {
            aniCarTFs[i].gameObject.SetActive(true);
        }
    }
    public void SetBodyScale(Vector3 scale)
    {
        MyTFBody.localScale = scale;
    }
    /// <summary>
    /// Stores the current z as the endless-mode start point. GetPlayerMoveDis measures from it, so
    /// a start at 10 and a current z of 35 give 25.
    /// </summary>
    public void StartEndlessModePosCalculation()
    {
        EndLessModeMgr.Instance.curPlayerDis = transform.position.z;
    }
    public float GetPlayerMoveDis()
    {
        return transform.position.z - EndLessModeMgr.Instance.curPlayerDis;
    }
    /// <summary>
    /// Plays three voice clips for player index 4 at 0, 1.4 and 2.5 seconds.
    /// </summary>
    public void SetTryAudioClip()
    {
        if (Data.self.curPlayerI == 4)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Try);
            Tool.SetCoroutine(this, () => { SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Hand); }, 1.4f, false);
            Tool.SetCoroutine(this, () => { SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Foot); }, 2.5f, false);
        }
    }
    /// <summary>
    /// Car-form and robot-form model pieces, switched in opposite directions by the two transform
    /// methods.
    /// </summary>
    public GameObject[] aniCarTFs;
    public GameObject[] aniRobotTFs;
    public SkillData[] skillPreData;


    [Serializable]
    public class SkillData
    {
        public float aniTM;
        public AnimaPointEffect aniObjEffect;
        public MoveEvent moveEvent;

    }
    #endregion
    #region 角色变形参数设置

    /// <summary>
    /// When false, CheckTransform and the transformation branches of SetState and Update do
    /// nothing.
    /// </summary>
    public bool BePlayerTransform;   // 人物是否能变形
    /// <summary>
    /// Compared with curTransformCD, which SetAddAnger raises by one per call, so it counts combo
    /// hits rather than seconds.
    /// </summary>
    [VisibilityWithBool("BePlayerTransform", true)]
    public int MaxTransformCD;      // 变形冷却时间
    /// <summary>
    /// Current form. It selects robot behaviour in skills, aiming, movement animation and the idle
    /// SpecialPose.
    /// </summary>
    [VisibilityWithBool("BePlayerTransform", true)]
    public bool BeTransformRobot;   // 是否变身为机甲
    [VisibilityWithBool("BePlayerTransform", true)]
    public Vector3 initScale_Car;
    [VisibilityWithBool("BePlayerTransform", true)]
    public Vector3 initScale_Robot;
    [VisibilityWithBool("BePlayerTransform", true)]
    public CarTransformRobotAni TransformRobotAni;

    /// <summary>
    /// 变形控制
    /// </summary>
    [NonSerialized]
    public bool BeTransformRobotAni;
    /// <summary>
    /// Together with BeTransformRobotAni, set by SetAnimParam on entering a transform state and
    /// cleared in OnEnable. While either is true, SetState, SetReceiveAttack and the attack start
    /// are blocked.
    /// </summary>
    [NonSerialized]
    public bool BeTransformCarAni;
    /// <summary>
    /// 变形进行中的一些参数
    /// </summary>
    [NonSerialized]
    public int curTransformCD;
    /// <summary>
    /// Whole seconds of idling in robot form before SpecialPose plays. It is compared with a float
    /// timer, so 3 triggers once 3.0 s have passed.
    /// </summary>
    public int MaxSpecialPoseDelayTM;

    float curSpecialPoseDelayTM;

    public GameObject bianShenCamera;
    #endregion

    #region 进入行动

    /// <summary>
    /// 程序动画控制
    /// </summary>
    [NonSerialized]
    public System.Action readyComplete;
    #endregion

    #region 跳入世界
    /// <summary>
    /// Target rotation that the Rushing state turns toward each frame.
    /// </summary>
    [NonSerialized]
    public Quaternion lookQua;
    #endregion

    #region 与平台相关
    /// <summary>
    /// While true, Update zeroes rigidbody velocity every frame so the elevator parent carries the
    /// character.
    /// </summary>
    [NonSerialized]
    public bool isOnPlane;
    [NonSerialized]
    public ElevatorMove elevatorMove;

    /// <summary>
    /// Entering parents the character to the elevator with gravity off, keeping its world pose.
    /// Leaving clears velocity, restores gravity and unparents.
    /// </summary>
    public void SetAboutPlane(bool isEnter, ElevatorMove move)
    {
        if (isEnter)
        {
            isOnPlane = true;
            thisRigidbody.useGravity = false;
            myTF.SetParent(move.myTF, true);
            elevatorMove = move;
        }
        else
        {
            thisRigidbody.velocity = Vector3.zero;
            isOnPlane = false;
            thisRigidbody.useGravity = true;
            myTF.SetParent(null, true);
        }
    }
    #endregion

    /// <summary>
    /// Knock-back speed for the current frame: flyAwaySpeed, or zero at the camera's start door.
    /// </summary>
    float awaySpeed;
    #region 摄像机拉远到相应位置
    /// <summary>
    /// Local z the body starts from for the drive-in. SetCheckAnimState slides it forward until
    /// local z reaches 0.
    /// </summary>
    public float comePosZ;


    /// <summary>
    /// 冲锋角色动画相关
    /// </summary>
    public AudioClip rushReadyAC;
    public AudioClip rushingAC;
    public AudioClip rushEndAC;
    /// <summary>
    /// Passed to the HP bar as its warning ratio. For example, 0.2 with maxHp 500 marks 100 HP.
    /// </summary>
    [Range(0, 1)]
    public float HpWarningNum = 0.2f;
    public AudioClip moveAC;
    /// <summary>
    /// Set and cleared by SetControlMove. Update stops the move loop sound when it is false.
    /// </summary>
    [NonSerialized]
    public bool beMoveIng; //移动中
    #endregion
    #endregion
}
