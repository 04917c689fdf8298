/*
 * The base class for living units. It holds shared HP, animator, collider, target and state
 * fields, plus virtual hooks that subclasses override. The defaults ignore attacks, report damage
 * 1, allow updating and target the player while it lives. Animator and collider are looked up
 * lazily and cached. GetShootTarPos takes a shoot point from whichever known component is present,
 * and GetDamagePosition clamps a hit point into the body capsule.
 */
using UnityEngine;

public class Biont : MonoBehaviour {



    #region 公有
    [System.NonSerialized]
    public Transform myTF;

    [System.NonSerialized]
    public int maxHp;
    [System.NonSerialized]
    public float MyTFHeigh;
    [System.NonSerialized]
    public float myTFWidth;
    //现有hp
    public int curHp;
    //是否为boss类
    public bool isBoss;
    /// <summary>
    /// 动态控制
    /// </summary>
    [System.NonSerialized]
    public Animator myAnimator;
    //动态播放属性
    public AnimatorStateInfo curAnimatorStateInfo;
    [System.NonSerialized]
    public bool BeInvincible;

    [System.NonSerialized]
    public CapsuleCollider thisCapsuleCollider;

    [System.NonSerialized]
    public bool BeTrackered = false;

    /// <summary>
    /// Current target; SetAttackTarget refreshes it.
    /// </summary>
    [System.NonSerialized]
    public Biont attackTargetObj;

    /// <summary>
    /// 模型中心坐标世界坐标系
    /// </summary>
    [System.NonSerialized]
    public Vector3 bodyCenterV3;

    public Transform shadowTF;

    [System.NonSerialized]
    public bool isDead;

    [System.NonSerialized]
    public bool isAwake;

    [System.NonSerialized]
    public HurtType curDebuffType;

    public BiontType biontType;

    /// <summary>
    /// The creator that spawned this unit, set through InitParent.
    /// </summary>
    protected EnemyCreat parentCreate;

    #endregion

    #region 保护


    /// <summary>
    /// Lazy lookup of the first Animator on this object or its children, cached in myAnimator.
    /// </summary>
    public Animator GetAnimator() {
        if (myAnimator == null) {
            myAnimator = GetComponentInChildren<Animator> ();
        }
        return myAnimator;
    }

    public CapsuleCollider GetCapsuleCollider() {
        if (thisCapsuleCollider == null) {
            thisCapsuleCollider = GetComponent<CapsuleCollider>();
        }
        return thisCapsuleCollider;
    }

    #endregion

    #region 公有

    public virtual Vector3 getbodyCenterV3() {
        return bodyCenterV3;
    }

    public bool GetBeInCamera() {
        // Only the z position is tested against the camera view.
        return CameraMgr.self.IsInCameraView(transform.position.z);
    }

    // 遭受攻击
    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0.0f, bool isSetDeadLine = false) {
    }

    // 伤害
    public virtual int GetDamage() {
        return 1;
    }


    public virtual int GetCurStateType() {
        return 0;
    }

    // 普攻发射目标位置
    public virtual Vector3 GetShootTarPos() {
        // 根据怪物类型判断，妖怪的情况
        if (GetComponent<Enemy>()) {
            // Enemies are checked first; an Enemy without shoottarpos yields Vector3.zero, not
            // bodyCenterV3.
            if (((Enemy)this).shoottarpos == null) {
                return Vector3.zero;
            }
            return ((Enemy)this).shoottarpos.position;
        }
        else if (GetComponent<BossFly>() && GetComponent<BossFly>().shootTargetPoint) {
            return GetComponent<BossFly>().shootTargetPoint.position;
        }
        else if (GetComponent<Virus>() && GetComponent<Virus>().shootTargetPoint) {
            return GetComponent<Virus>().shootTargetPoint.position;
        }
        else if (GetComponent<Cage>() && GetComponent<Cage>().shootTargetPoint) {
            return GetComponent<Cage>().shootTargetPoint.position;
        }
        // Fallback when no known component supplies a shoot point.
        return bodyCenterV3;
    }

    /// <summary>
    /// 控制敌人受伤的位置
    /// </summary>
    /// <returns>The damage position.位置在碰撞体之内</returns>
    public virtual Vector3 GetDamagePosition(Vector3 damagePos) {

        // Reads thisCapsuleCollider directly, so it must already be set. Example: center y 1,
        // height 2 and radius 0.5 clamp y into -0.5..2.5 and z into the center ±0.5.
        float topY = bodyCenterV3.y - thisCapsuleCollider.height / 2;
        float bottomY = bodyCenterV3.y + thisCapsuleCollider.height / 2;

        float rightZ = bodyCenterV3.z - thisCapsuleCollider.radius;
        float leftZ = bodyCenterV3.z + thisCapsuleCollider.radius;

        if (damagePos.y > bottomY + thisCapsuleCollider.radius) {
            damagePos.y = bottomY + thisCapsuleCollider.radius;
        }
        else if (damagePos.y < topY - thisCapsuleCollider.radius) {
            damagePos.y = topY - thisCapsuleCollider.radius;
        }
        if (damagePos.z < rightZ) {
            damagePos.z = rightZ;
        }
        else if (damagePos.z > leftZ) {
            damagePos.z = leftZ;
        }
        return damagePos;
    }

    // 消失
    public virtual void SetDisappear() {
        gameObject.SetActive(false);
    }

    // 设置可更新状态
    public virtual bool GetIsCanUpdate() {
        return true;
    }

    // 设置攻击目标
    public virtual void SetAttackTarget() {
        // attackTargetObj becomes null when there is no living player.
        if (Player.self && !Player.self.isDead) {
            attackTargetObj = Player.self;
        }
        else {
            attackTargetObj = null;
        }

    }

    public virtual void SetDoubleSpeed (float speedAdd) {}

    public void InitParent(EnemyCreat parent) {
        // parent must be non-null; the creator is told about this unit.
        parentCreate = parent;
        parentCreate.AddBiontCreated(this);
    }


    #endregion


}
