/*
 * Shield-carrying enemy, with the animator behaviours for its idle, walk, charge (MoveAttack),
 * shield-break and doubt states. While beShieldIng is set, its HP is the shield's HP and damage
 * only drains the shield. It also cannot be pulled by a tornado or bubbled. When the shield is
 * used up, it plays ShieldBreak, then ShieldDoublt. The shield is dropped after a charge hit lands
 * or when the doubt state ends out of reach. Dropping it selects attack 0 and restores body HP via
 * SetHp. Every behaviour tests reach with the same z-distance rule against attackTargetObj.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using LSDK;
using LSDK.Json;
using UnityEngine;

#region 状态机脚本


/// <summary>
/// Idle: charges when the target is in reach and attackCD is at or below 0; otherwise walks once
/// startTm has passed.
/// </summary>
public class IdleShield : StateMachineBehaviour
{
    private Monster_Shield target;


    public float stopTm;
    private float startTm;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }

        // The animator float ShieldValue is 1 with the shield and 0 without, so the controller can
        // tell the two apart.
        animator.SetFloat("ShieldValue",target.beShieldIng?1:0);
        // Without the shield, startTm is 0, so an out-of-reach target sends the enemy to Walk on
        // the next update.
        startTm = target.beShieldIng?(Tool.time + stopTm):0;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateEnum.Idle || target.attackTargetObj == null)
        {
            return;
        }

        if (target.attackTargetObj != null)
        {
            // Reach rule, with d = |Δz| and w = target width: in reach if d <= w or |d - w| <
            // canAttackDis. For example, with w 2 and canAttackDis 1, d 1.5 and d 2.5 are in
            // reach, while d 3.5 (|1.5| >= 1) is not.
            if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <=
                target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) -
                          target.attackTargetObj.myTFWidth) < target.canAttackDis)
            {
                // In reach but with attackCD still positive, it stays Idle.
                if (target.attackCD <= 0f)
                {
                    target.SetState(Enemy.StateEnum.MoveAttack);
                }
            }
            else
            {
                if (Tool.time >= startTm)
                {
                    target.SetState(Enemy.StateEnum.Walk);
                }
            }
        }
    }
    
}

/// <summary>
/// Walk: moves forward until the target is in reach, then goes Idle. A missing or dead target also
/// sends it to Idle. While shielded, after moveTm seconds it picks the next state at random from
/// moveAttackPercent.
/// </summary>
public class WalkShield : StateMachineBehaviour
{
    private const float MAX_VAL = 10000000f;
    private Monster_Shield target;

    public float moveTm;
    private float moveStopTm;
    public float moveSpeedWithShield;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }

        animator.SetFloat("ShieldValue",target.beShieldIng?1:0);
        // Without the shield, the stop time is pushed MAX_VAL seconds out, so an unshielded walk
        // ends only by reaching or losing the target.
        moveStopTm = target.beShieldIng?(Tool.time + moveTm):Tool.time + MAX_VAL;
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=Enemy.StateEnum.Walk)
        {
            return;
        }
        
        if (target.attackTargetObj == null||target.attackTargetObj.isDead)
        {
            target.SetState(Enemy.StateEnum.Idle);
            return;
        }
        
        // Only an Enemy target moves it; with any other target type it stays in Walk without
        // moving.
        if (target.attackTargetObj is Enemy)
        {
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <=
                    target.attackTargetObj.myTFWidth ||
                    Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) -
                              target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    target.SetState(Enemy.StateEnum.Idle);
                }
                else
                {
                    // Speed is moveSpeedWithShield while shielded, otherwise MoveSpeed, applied
                    // along the local forward axis.
                    target.myTF.Translate(Vector3.forward * (target.beShieldIng?moveSpeedWithShield:target.MoveSpeed) * Tool.deltaTime);
                    if (Tool.time >= moveStopTm)
                    {
                        target.SetState(target.moveAttackPercent.GetRandomValue<Enemy.StateEnum>());
                    }
                }
            }
        }
    }
}

/// <summary>
/// Charge: moves forward at moveAttackSpeed with moveAttackEffect shown. On reaching the target it
/// drops the shield and hits with GetDamage and moveAttackHurtType, then goes Idle.
/// </summary>
public class MoveAttackShield : StateMachineBehaviour
{
    private Monster_Shield target;

    public int moveAttackSpeed;
    public HurtType moveAttackHurtType;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }

        target.moveAttackEffect.gameObject.SetActive(true);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=Enemy.StateEnum.MoveAttack)
        {
            return;
        }
        
        target.myTF.Translate(Vector3.forward * moveAttackSpeed*Tool.deltaTime);
        // The effect is kept active for the whole state; OnStateExit hides it.
        if(!target.moveAttackEffect.activeSelf)
            target.moveAttackEffect.gameObject.SetActive(true);
        
        if (target.attackTargetObj != null)
        {
            if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <=
                target.attackTargetObj.myTFWidth ||
                Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) -
                          target.attackTargetObj.myTFWidth) < target.canAttackDis)
            {
                // The shield flag is cleared before GetAttackI, so attack 0 and its skillCd are
                // chosen; SetHp then replaces shield HP with body HP before the hit is dealt.
                target.beShieldIng = false;
                target.GetAttackI();
                target.SetHp();
                target.attackTargetObj.SetReceiveAttack(target.GetDamage(),Vector3.zero,false,moveAttackHurtType);
                target. SetState(Enemy.StateEnum.Idle);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.moveAttackEffect.gameObject.SetActive(false);
    }

}

/// <summary>
/// Plays shieldBreakEffect in step with the ShieldBreak clip, then moves to ShieldDoublt once the
/// clip has played through.
/// </summary>
public class ShieldBreakShield : StateMachineBehaviour
{
    private Monster_Shield target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.shieldBreakEffect.SetInit();
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    { 
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=Enemy.StateEnum.ShieldBreak)
        {
            return;
        }
        // shieldBreakEffect is fed the state info each frame, so it follows the clip's progress.
        target.shieldBreakEffect.UpdateAnima(stateInfo);
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(Enemy.StateEnum.ShieldDoublt);
        }
    }

}

/// <summary>
/// After the doubt clip, an in-reach target starts a charge while the shield flag is still set.
/// Otherwise it drops the shield, picks attack 0, restores body HP and idles. With no target it
/// stays in this state.
/// </summary>
public class ShieldDoubltShield : StateMachineBehaviour
{
    private Monster_Shield target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.doubtEffect.gameObject.SetActive(true);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        
        if (target.curStateType!=Enemy.StateEnum.ShieldDoublt)
        {
            return;
        }
        
        if (stateInfo.normalizedTime >= 1f)
        {
            if (target.attackTargetObj != null)
            {
                if (Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) <=
                    target.attackTargetObj.myTFWidth ||
                    Mathf.Abs(Mathf.Abs(target.myTF.position.z - target.attackTargetObj.myTF.position.z) -
                              target.attackTargetObj.myTFWidth) < target.canAttackDis)
                {
                    target. SetState(Enemy.StateEnum.MoveAttack);
                }
                else
                {
                    target.beShieldIng = false;
                    target.GetAttackI();
                    target.SetHp();
                    target.SetState(Enemy.StateEnum.Idle);
                }
            }
        }
    }

}


#endregion

/// <summary>
/// Enemy whose damage, hurt effects, aim point, attack choice, tornado pull and bubbles all depend
/// on beShieldIng.
/// </summary>
public class Monster_Shield : Enemy
{
    [CNName("持盾攻击点")]
    public Transform shootShieldTarPos;
    [CNName("盾牌血量")]
    public int ShieldHp;
    [CNName("关卡等级增加血量")]
    public int ShieldAddHpWithLV;
    [CNName("移动攻击特效")]
    public GameObject moveAttackEffect;
    public RandomPercent moveAttackPercent;
    [CNName("盾牌")]
    public GameObject ShieldObj;
    [CNName("面包")]
    public GameObject BreadObj;
    public AnimatorEvent shieldBreakEffect;
    public GameObject doubtEffect;
    public GameObject angryEffect;
    /// <summary>
    /// Set on enable and cleared only by the charge and doubt behaviours.
    /// </summary>
    [NonSerialized]public bool beShieldIng;
    /// <summary>
    /// Shield HP left; it mirrors curHp while shielded and can go below zero on the breaking hit.
    /// </summary>
    private int curShieldHp;
    protected override void SubOnEnable()
    {
        // Example: ShieldHp 100, ShieldAddHpWithLV 20 and chapter level 3 give 160. curHp and
        // maxHp are both set to it, so while shielded HP tracks the shield.
        curShieldHp = ShieldHp+ShieldAddHpWithLV*Data.self.GetChapterLv();
        curHp = curShieldHp;
        maxHp = curShieldHp;
        beShieldIng = true;
        if (ShieldObj)
        {
            ShieldObj.SetActive(true);
        }

        if (BreadObj)
        {
            BreadObj.SetActive(true);
        }
    }
    
    public override void SetComeState()
    {
        // Starts straight in Walk by playing that clip from time 0 and setting the state field
        // directly.
        myAnimator.Play("Walk",-1,0);
        curStateType = StateEnum.Walk;
    }

    /// <summary>
    /// Shows angryEffect only while unshielded and while the animator is in a MoveAttack or Attack
    /// state; it hides the effect otherwise.
    /// </summary>
    private void UpdateExpression()
    {
        if(beShieldIng)
            return;
        
        if (curAnimatorStateInfo.IsName("MoveAttack")||curAnimatorStateInfo.IsName("Attack")) 
        {
            if (!angryEffect.activeSelf)
            {
                angryEffect.SetActive(true);
            }
        }
        else
        {
            if (angryEffect.activeSelf)
            {
                angryEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns false for every hit while shielded and true once the shield is dropped. Example:
    /// with 10 shield HP, an attack of 15 leaves -5 and starts ShieldBreak. Further hits while
    /// still shielded then fail the &gt;= 0 test and change nothing.
    /// </summary>
    protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red,
        float debuffTm = 0)
    {
        if (beShieldIng)
        {
            if (curShieldHp >= 0)
            {
                curHp -= attack;
                curShieldHp -= attack;
                SetTurnRed();
                if (!Data.self.isDirectStart)
                {
                    myShowHpBar.ChangeBloodBar();
                }

                if (curShieldHp <= 0)
                {
                    if (!Data.self.isDirectStart)
                    {
                        myShowHpBar.SetBloodDisappear();
                    }
                    
                    SetState(StateEnum.ShieldBreak);
                }
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Red hits only tint. Other hurt types reach the base handler only during a charge, and then
    /// only FlyAway, Down and HardHurt; all others are dropped.
    /// </summary>
    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        if (hurtType == HurtType.Red)
        {
            SetTurnRed();
        }
        else
        {
            if (curStateType == StateEnum.MoveAttack)
            {
                switch (hurtType)
                {
                    case HurtType.FlyAway:
                    case HurtType.Down:
                    case HurtType.HardHurt:
                        base.SetHurtTypeBuff(hurtType,force,debuffTm);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Aims at the shield point while shield HP is above zero, even after beShieldIng is cleared.
    /// </summary>
    public override Vector3 GetShootTarPos()
    {
        if (curShieldHp > 0)
        {
            return shootShieldTarPos.position;
        }

        return base.GetShootTarPos();
    }

    /// <summary>
    /// Index 1 while shielded and 0 otherwise; attackCD restarts from the chosen skill's skillCd.
    /// </summary>
    public override void GetAttackI()
    {
        if (beShieldIng)
        {
            curAttackI = 1;
        }
        else
        {
            curAttackI = 0;
        }
        
        attackCD = attacks[curAttackI].skillCd;
    }

    /// <summary>
    /// Example: baseBlood 50, bloodAdd 10 and chapter level 2 give 70 for both maxHp and curHp.
    /// </summary>
    public void SetHp()
    {
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;
    }

    /// <summary>
    /// While shielded, it cannot be pulled by a tornado.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (beShieldIng)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption(tornado);
    }

    /// <summary>
    /// While shielded, no bubble is created and false is returned.
    /// </summary>
    public override bool CreateBubble()
    {
        if (beShieldIng)
        {
            return false;
        }

        return base.CreateBubble();
    }
}
