/*
 * A trigger projectile or damage zone. Each time it is activated, it rolls its damage and debuff
 * time from the owner's level, schedules when its BoxCollider is live, and then moves forward
 * every frame. Hits go through SetTriggerOperate, which damages a Biont on the target layer or
 * reacts to scene geometry. The object is deactivated rather than destroyed. Loop mode hits
 * through OnTriggerStay, gated by a cooldown flag that Update toggles. The other modes hit on
 * entry.
 */
using UnityEngine;
using Pb;

[RequireComponent(typeof(BoxCollider))]
public class Bullet0 : Bullet
{
    private BoxCollider myBoxCollider;
    public bool isAutoDestroy;
    [KV.VisibilityWithBool("isAutoDestroy",true)]
    public float autoDestroyDelayTime;
    private float curAutoDestroyDelayTime;

    public bool isCameraShake;
    [KV.VisibilityWithBool("isCameraShake", true)]
    public ShakeType shakeType;
    public AudioClip bornAC;
    public AudioClip hitBiontAC;
    public GameObject hitBiontEffectObj;

    public int AttackBase;
    public int AttackAddWithlevel;
    public float MinDamagePercent;
    public float MaxDamagePercent;
    public HurtType hurtType;
    public float DebuffTm;
    public float DebuffTmAddWithLevel;




    /// <summary>
    /// Sets the object up in the editor. Trigger events need a Rigidbody on one side, so one is
    /// added here with gravity off, and the bullet moves only through Translate.
    /// </summary>
    void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if (this.GetComponent<Rigidbody>() == null)
        {
            this.gameObject.AddComponent<Rigidbody>();
        }
        this.GetComponent<Rigidbody>().useGravity = false;
    }

    void Awake()
    {
        thisTF = transform;

        myBoxCollider = GetComponent<BoxCollider>();

        SetCheckTargetLayerMask();
    }

    private bool haseShake = false;

    private int attack;
    private float debuffTm;
    void OnEnable()
    {
        // Re-armed on every activation, so each life can shake the camera once.
        haseShake = false;

        // On the first activation Start has not run yet, so SetInit waits for Start. Later
        // re-activations re-roll the damage and timers here.
        if(isStarted) SetInit();
    }
    bool isStarted;
    void Start()
    {
        isStarted = true;

        SetInit();
    }

    void SetInit()
    {
        if (bornAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }

        if (selfType == SelfType.Player)
        {
            // Example: AttackBase 10, AttackAddWithlevel 2 and level 5 give attackM 20. With
            // percents 0.9 and 1.3, the float roll lies in 18..26 and is truncated to an int. Any
            // result above 20 is flagged critical.
            int attackM = AttackBase + AttackAddWithlevel * Player.self.curLevel;
            attack = (int)UnityEngine.Random.Range(attackM * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, attackM * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            IsCriticl = attack > attackM;
            // Only Stun and Forzen get a duration. Otherwise debuffTm keeps whatever value it
            // already held.
            if (hurtType == HurtType.Stun || hurtType == HurtType.Forzen)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * Player.self.curLevel;
            }
        }
        else if (selfType == SelfType.FollowC)
        {
            // Uses the same roll as the player branch, but it scales by FollowC's level and reads
            // the percents at index curFollowCI. Only Stun gets a duration.
            int attackM = AttackBase + AttackAddWithlevel * FollowC.self.level;
            attack = (int)UnityEngine.Random.Range(attackM * Data.self.PlayerPropertys[Data.self.curFollowCI].MinDamagePercent, attackM * Data.self.PlayerPropertys[Data.self.curFollowCI].MaxDamagePercent);
            IsCriticl = attack > attackM;
            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm + DebuffTmAddWithLevel * FollowC.self.level;
            }
        }
        else if (selfType == SelfType.Enemy)
        {
            // Enemy damage has no random spread. It scales only with the chapter level.
            attack = AttackBase + AttackAddWithlevel * Data.self.GetChapterLv();
            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm;
            }
        }

        // A zero delay is raised to 0.1 s, so the immediate branch below runs only for a negative
        // triggerDelayTime. Until the delay passes, the collider stays off.
        if (triggerDelayTime == 0) triggerDelayTime += 0.1f;
        if (triggerDelayTime > 0)
        {
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () => {
                myBoxCollider.enabled = true;

                // Once mode keeps the collider live for just 0.1 s, which gives one window of
                // trigger entries.
                if (attackMode == AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () => {
                        myBoxCollider.enabled = false;
                    }, 0.1f);
                }
            }, triggerDelayTime);
        }
        else
        {
            myBoxCollider.enabled = true;

            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () => {
                    myBoxCollider.enabled = false;
                }, 0);
            }
        }

        // Runs separately from the schedule above. It turns the collider off autoStopTriggerTime
        // after SetInit.
        if (isAutoStopTrigger)
        {
            Tool.SetCoroutine(this, () => {
                myBoxCollider.enabled = false;
            }, autoStopTriggerTime);
        }
        

        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;

        // Loop mode starts paused until Update finds that the cooldown deadline has been reached.
        if (attackMode == AttackMode.Loop)
        {
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }
        // Restores the speed, because SceneAffectMode.Stay may have zeroed curSpeed during an
        // earlier life.
        curSpeed = speed;
    }

    public enum AttackMode
    {
        Once,
        Loop,
        Collider,
    }
    public AttackMode attackMode;
    [KV.VisibilityWithEnum("attackMode",true, new int[] { (int)AttackMode.Loop })]
    public float attackCd;
    public float triggerDelayTime;
    [KV.VisibilityWithEnum("attackMode", false, new int[] { (int)AttackMode.Once })]
    public bool isAutoStopTrigger;
    [KV.VisibilityWithBoolAndEnum("isAutoStopTrigger",true, "attackMode",false, new int[] { (int)AttackMode.Once })]
    public float autoStopTriggerTime;
    private float curAttackCdTime;
    private bool curIsPauseAttack;

    public float speed;
    private float curSpeed;

    private bool IsCriticl;

    public enum ForceType
    {
        RelativeWorld, RelativeSelf, RandomZ
    }
    public ForceType forceType;
    public Vector3 forceV3;

    void Update()
    {
        if (curSpeed != 0)
        {
            // Translate works in local space by default, so the bullet travels along its own
            // forward axis.
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }

        if (attackMode == AttackMode.Loop)
        {
            // Once the deadline passes, one frame clears the pause flag and sets the next
            // deadline. Later frames pause it again, so OnTriggerStay hits overlapping targets
            // about once per attackCd.
            if (curAttackCdTime <= Tool.time)
            {
                curAttackCdTime = attackCd + Tool.time;
                curIsPauseAttack = false;
            }
            else
            {
                curIsPauseAttack = true;
            }
        }

        if (isAutoDestroy)
        {
            if (curAutoDestroyDelayTime <= Tool.time)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                }
                this.gameObject.SetActive(false);
            }
        }

        if (Data.self.isGameWin)
        {
            if (selfType == SelfType.Enemy)
            {
                this.gameObject.SetActive(false);
            }
        }
    }


    public bool isSetDeadLine;
    public bool isPenetrateTarget;

    public enum SceneAffectMode
    {
        Null, Destroy, Stay,
    }
    public SceneAffectMode sceneAffectMode;

    public GameObject destroyEffectObj;


    public bool beColliderGroundDestroy;

    void OnTriggerStay(Collider other)
    {
        // Stay is used only by Loop mode, and only while its cooldown window is open.
        if (attackMode != AttackMode.Loop || curIsPauseAttack) return;

        SetTriggerOperate(other.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        //处理碰撞地面后消失
        if (beColliderGroundDestroy && other.gameObject.layer == Data.self.sceneLayer)
        {
            if (destroyEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
            }
            this.gameObject.SetActive(false);

            if(hitBiontAC!=null)
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);

            return;
        }

        // In Loop mode, entries are ignored because hits come from OnTriggerStay. The ground check
        // above still applies.
        if (attackMode == AttackMode.Loop) return;

        SetTriggerOperate(other.gameObject);
    }

    void SetTriggerOperate(GameObject other)
    {
        // The layer alone decides a hit. An object on that layer without a Biont still plays the
        // sound and the effect and can deactivate the bullet.
        if (other.layer == attackTargetLayer)
        {
            if (other.GetComponent<Biont>() != null)
            {
                other.GetComponent<Biont>().SetReceiveAttack(attack, GetForceV3(), IsCriticl, hurtType, debuffTm, isSetDeadLine);
            }

            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }

            if (hitBiontEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }

            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                }
                this.gameObject.SetActive(false);
            }
        }
        else if (other.layer == Data.self.sceneLayer)
        {
            // Destroy removes the bullet, Stay freezes its movement, and Null lets it fly on. The
            // hit sound plays in each case.
            if (sceneAffectMode != SceneAffectMode.Null)
            {
                if (sceneAffectMode == SceneAffectMode.Destroy)
                {
                    if (destroyEffectObj != null)
                    {
                        Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                    }
                    this.gameObject.SetActive(false);
                }
                else if (sceneAffectMode == SceneAffectMode.Stay)
                {
                    curSpeed = 0;
                }
            }
            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
        }

        // Reached by every collider that calls in here, not only targets. haseShake limits the
        // shake to once per activation.
        if (isCameraShake)
        {
            if (!haseShake)
            {
                haseShake = true;
                CameraMgr.self.shakeScreen(shakeType);
            }
        }
    }
    private Vector3 GetForceV3()
    {
        // RelativeSelf rotates forceV3 into world space using the bullet's orientation. RandomZ
        // keeps x and y and rolls z within [-z, z]; for example, z = 3 gives anything from -3 to
        // 3. RelativeWorld returns forceV3 unchanged.
        switch (forceType)
        {
            case ForceType.RelativeSelf:
                return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                return new Vector3(forceV3.x, forceV3.y, UnityEngine.Random.Range(-forceV3.z, forceV3.z));
            default:
                return forceV3;
        }
    }


}
