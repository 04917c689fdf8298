/*
 * Flies a skill missile straight ahead and explodes it once. The trigger is touching an enemy or
 * scene layer, reaching its stop delay, or reaching maxFlyTm. The explosion spawns an effect,
 * plays a sound, damages enemies inside bomRadius and returns the missile to the pool. OnEnable
 * resets the delay to 0, so SetStopDelayTM has to be called after the missile is enabled.
 */
using UnityEngine;

/// <summary>
/// 三号坦克技能导弹(SpawnBullet 发射)：沿发射方向飞，碰到敌人或场景、或飞满 stopDelayTM 秒后爆炸，
/// 爆炸范围内的敌人受主角攻击力 × attackPercent 的伤害
/// </summary>
public class T3Missile : MonoBehaviour
{
    public float moveSpeed = 20f;       //飞行速度
    public float bomRadius = 3f;        //爆炸半径
    public float attackPercent = 1f;    //伤害 = 主角攻击力 × attackPercent
    public HurtType hurtType = HurtType.HardHurt;
    public float debuffTm;
    public float maxFlyTm = 5f;         //没有设置停止时间时最长飞行时间
    public GameObject bomEffect;        //爆炸特效
    public AudioClip bomAudioClip;

    private Transform myTF;
    private float stopDelayTm;
    private float flyTm;
    private bool isBom;

    void Awake()
    {
        myTF = transform;
    }

    void OnEnable()
    {
        stopDelayTm = 0f;
        flyTm = 0f;
        isBom = false;
    }

    /// <summary>
    /// 飞行多久后停下爆炸，&lt;=0 则碰到东西才爆炸
    /// </summary>
    public void SetStopDelayTM(float tm)
    {
        stopDelayTm = tm;
    }

    void Update()
    {
        if (isBom)
        {
            return;
        }
        myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
        flyTm += Tool.deltaTime;
        // Example: with stopDelayTm 2 and maxFlyTm 5 it explodes at 2 s. With stopDelayTm 0 it
        // explodes at 5 s unless it hits something first.
        if ((stopDelayTm > 0 && flyTm >= stopDelayTm) || flyTm >= maxFlyTm)
        {
            SetBom();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isBom)
        {
            return;
        }
        if (other.gameObject.layer == Data.self.enemyLayer || other.gameObject.layer == Data.self.sceneLayer)
        {
            SetBom();
        }
    }

    void SetBom()
    {
        // The flag is set first, so Update and later triggers return and the explosion runs only
        // once per activation.
        isBom = true;
        if (bomEffect)
        {
            Data.self.objectPool.SetSpawn(bomEffect, myTF.position, Quaternion.identity, null, true);
        }
        if (bomAudioClip)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bomAudioClip);
        }
        if (Player.self)
        {
            // Damage is truncated, for example attack 150 × 1.5 gives 225.
            int attack = (int)(Player.self.curAttack * attackPercent);
            foreach (Collider item in Physics.OverlapSphere(myTF.position, bomRadius, Data.self.enemyLayerMask))
            {
                Biont biont = item.GetComponent<Biont>();
                // Dead or invincible enemies inside the sphere take no damage.
                if (biont != null && !biont.isDead && !biont.BeInvincible)
                {
                    biont.SetReceiveAttack(attack, Vector3.zero, false, hurtType, debuffTm);
                }
            }
        }
        Pool.SetRecycleOrDestroy(gameObject);
    }
}
