/*
 * A flame attack that deals damage in pulses while its object is active. Each pulse rolls a damage
 * value from the player's attack, scaled by the current character's min and max damage percents.
 * It then hits each Biont found on the enemy layer within AttackDistance of the player's body
 * centre that is on the facing side and not invincible, and waits FireCd before the next pulse.
 * The attack sound restarts whenever its clip length has run out. The object turns itself off once
 * the parent Biont's animator leaves the Attack state, and OnDisable stops the sound.
 */
using UnityEngine;

/// <summary>
/// 喷火子弹
/// </summary>
public class FireBullet : MonoBehaviour
{
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float AttackDistance;

    /// <summary>
    /// 攻击效果类型
    /// </summary>
    public HurtType CurHurtType;

    /// <summary>
    /// 继续伤害效果时间(减速，点燃等DEBUFF效果)
    /// </summary>
    public float debuffTm;

    /// <summary>
    /// 攻击间隔
    /// </summary>
    public float FireCd;

    /// <summary>
    /// 攻击音效
    /// </summary>
    public AudioClip AttackAudio;
    
    /// <summary>
    /// 当前攻击
    /// </summary>
    [System.NonSerialized]
    public int curAttack;

    /// <summary>
    /// 是否接收到火焰攻击
    /// </summary>
    private bool isReceiveFireAttack;

    /// <summary>
    /// 当前火焰攻击时间
    /// </summary>
    private float CurReceiveFireAttackTm;

    /// <summary>
    /// 当前音效时长
    /// </summary>
    private float tempAudioLength;

    /// <summary>
    /// Found in the parent hierarchy in Awake; Update reads its animator state every frame, so the
    /// flame has to sit under a Biont.
    /// </summary>
    private Biont MyBiont;
    void Awake()
    {
        MyBiont = GetComponentInParent<Biont>();
    }

    /// <summary>
    /// Clearing isReceiveFireAttack makes the first Update after enabling fire a pulse immediately,
    /// and tempAudioLength 0 starts the sound on that frame too.
    /// </summary>
    void OnEnable()
    {
        isReceiveFireAttack = false;
        CurReceiveFireAttackTm = 0;
        tempAudioLength = 0;
    }

    void Update()
    {
        if (!isReceiveFireAttack)
        {
            CurReceiveFireAttackTm = FireCd;
            isReceiveFireAttack = true;
            // The float roll is truncated to int; attack 100 with percents 0.8 and 1.2 gives 80 up
            // to 120.
            curAttack = (int)Random.Range(Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            //选中检测
            foreach (var item in Physics.OverlapSphere(Player.self.bodyCenterV3, AttackDistance, Data.self.enemyLayerMask))
            {
                Biont biont = item.GetComponent<Biont>();
                if (biont != null && IsFront(biont.getbodyCenterV3()) && !biont.BeInvincible)
                {
                    // The critical flag is simply whether the rolled damage exceeds the player's
                    // base attack; each target hit also adds anger to the player.
                    biont.SetReceiveAttack(curAttack, Vector3.zero, curAttack > Player.self.curAttack, CurHurtType, debuffTm);
                    Player.self.SetAddAnger();
                }
            }
        }

        if (isReceiveFireAttack)
        {
            if (CurReceiveFireAttackTm > 0)
            {
                // When the countdown reaches zero or below, the flag clears and the next frame
                // fires a new pulse, so pulses land about FireCd apart.
                CurReceiveFireAttackTm -= Tool.deltaTime;
            }
            else
            {
                isReceiveFireAttack = false;
            }
        }

        if (AttackAudio != null)
        {
            PlayAudio();
        }

        if (!MyBiont.curAnimatorStateInfo.IsName("Attack"))
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否在玩家前面
    /// </summary>
    /// <returns><c>true</c>, if front was ised, <c>false</c> otherwise.</returns>
    bool IsFront(Vector3 v3)
    {
        // Front is judged on the z axis only. Facing right, targets at or beyond the player's z
        // count; facing left, targets at or behind it.
        if (Player.self.isLookRight)
        {
            return v3.z >= Player.self.bodyCenterV3.z;
        }
        else
        {
            return v3.z <= Player.self.bodyCenterV3.z;
        }
    }



    /// <summary>
    /// 播放音效
    /// </summary>
    void PlayAudio()
    {
        // The clip is restarted only after its length has been counted down, so it repeats without
        // overlapping while the flame stays on.
        if (tempAudioLength <= 0)
        {
            tempAudioLength = AttackAudio.length;
            SoundEffectMgr.self.SetPlaySpeakAC(AttackAudio);
        }
        else
        {
            tempAudioLength -= Tool.deltaTime;
        }
    }

    void OnDisable()
    {
        SoundEffectMgr.self.SetStopSpeakAC();
    }
}
