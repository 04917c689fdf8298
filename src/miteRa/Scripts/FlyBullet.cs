/*
 * A base projectile whose damage is rolled on each activation, with an empty virtual Update as its
 * motion hook. OnEnable computes curAttack from the owner's stats, and Start picks an enemy or
 * player layer mask. On trigger entry, the bullet applies its stored damage to a living Biont on
 * the enemy layer and then deactivates itself.
 */
using UnityEngine;
using Pb;

public class FlyBullet : MonoBehaviour
{
    public enum SelfType
    {
        Player,Enemy,FollowT,FollowC,SupportPlane,AutoPlayer,
    }
    public SelfType selfType;

    public bool isAutoDestroy;
    [KV.VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    protected float curAutoDestroyDelayTime;

    public int Damage;
    public int DamageAddWithLevel;
    public float moveSpeed;
    public float acceleration;
    public Transform spriteTF;

    protected Transform myTF;

    protected bool isCirticl;
    protected virtual void OnEnable()
    {
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        curMoveSpeed = moveSpeed;

        if (selfType == SelfType.Player)
        {
            // Player damage is a random spread around Player.self.curAttack. For example,
            // curAttack 50 with percents 0.8 and 1.2 rolls 40..60, truncated to an int, and counts
            // as critical above 50.
            curAttack = (int)UnityEngine.Random.Range(Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            isCirticl = curAttack > Player.self.curAttack;
        }
        else if (selfType == SelfType.SupportPlane)
        {
            // SupportPlane and FollowC scale Damage by a saved level. Neither branch sets
            // isCirticl.
            curAttack = Damage + DamageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Tank, Data.self.curPlayerI);
        }
        else if (selfType == SelfType.FollowC)
        {
            curAttack = Damage + DamageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
        }
        else
        {
            curAttack = Damage + DamageAddWithLevel * Data.self.GetChapterLv();
            isCirticl = false;
        }
        if (bornAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }
    }

    protected float curMoveSpeed;

    void Awake()
    {
        myTF = transform;
    }

    protected LayerMask curLayMask;
    protected Biont HitBiont;
    protected Biont HitTargetBiont;
    protected RaycastHit Hit;

    void Start()
    {
        // FollowT, FollowC and SupportPlane target enemies, as the player does. AutoPlayer matches
        // neither branch.
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.FollowC || selfType == SelfType.SupportPlane)
            curLayMask = Data.self.enemyLayerMask;
        else if (selfType == SelfType.Enemy)
            curLayMask = Data.self.playerLayerMask;


    }

    protected virtual void Update()
    {

    }

    protected int curAttack;

    public virtual void SetHitTargetBiont(Biont biont)
    {
        HitTargetBiont = biont;
    }

    protected virtual bool IsFront()
    {
        if (selfType == SelfType.Player)
        {
            // True when the player's auto-attack target lies within the player's width along z.
            return Mathf.Abs(Player.self.AutoAttackEnemy.bodyCenterV3.z - Player.self.bodyCenterV3.z) <= Player.self.myTFWidth;
        }
        return false;
    }

    public bool isPenetrateTarget;

    public GameObject destroyEffectObj;
    public GameObject hitBiontEffectObj;

    protected virtual void OnDisable()
    {

        // Clears the sprite's rotation, so a reused bullet starts unrotated.
        if (spriteTF) spriteTF.localRotation = Quaternion.Euler(Vector3.zero);
    }

    void OnTriggerEnter(Collider other)
    {
        // Enemy bullets deal no damage here. The collider must be on the enemy layer, whatever
        // curLayMask holds.
        if (selfType == SelfType.Enemy)
            return;

        if (other.gameObject.layer != Data.self.enemyLayer)
            return;

        Biont biont = other.gameObject.GetComponent<Biont>();

        if (biont == null || biont.isDead) return;

        // The hit carries no force, crit or debuff, and the bullet is deactivated after this first
        // hit.
        biont.SetReceiveAttack(curAttack, Vector3.zero, false,HurtType.NON,0,false);

        gameObject.SetActive(false);
    }

    public AudioClip bornAC;
    public AudioClip hitBiontAC;
}
