/*
 * Runs a player skill missile in phases. On enable it locks onto the player's current target and
 * works out a climb angle. It then drops straight down by skilldowndis, pitches gradually toward
 * that angle over part of the z distance, and finally turns to face the target every frame. Its
 * speed grows with time since the drop ended. A hit is registered either by trigger contact with
 * the locked target or by coming within 3 units of the player's current target, and in both cases
 * it spawns an explosion, deals hard damage and recycles itself. When it has no usable target, it
 * just flies forward.
 */
using UnityEngine;

public class FollowCSkillBullet : MonoBehaviour
{
    public int hurtval;                 //伤害值
    public int attacksadd;				//攻击力升级增益
    public float movedownspeed;         //下落速度
    public float skilldowndis;          //技能下降支持

    public GameObject missileParticle;   //导弹粒子特效
    public GameObject missileParticletuowei;   //导弹粒子拖尾
    public GameObject PlaneSkillBomParticle;   //爆炸特效

    public float a;                     //子弹调节速度

    private float speedUpTime;          //加速时间,到达时间

    private GameObject bulletobj;
    private Vector3 missileBornPos;             //出生点
    private Transform thisTF;               //子弹对象

    private Biont tarobj;                       //目标对象

    private bool isfinshdown;                   //判断子弹是否下落完成
    private bool isFixOver;                     //修正是否完成
    private float fixDis;
    /// <summary>
    /// The fraction of the z gap to the target over which the pitch is blended in, set to 0.3 in
    /// Awake.
    /// </summary>
    private float scale;
    private float tarAng;
    public AudioClip AttackAudioClip;
    private Vector3 dir;
    private float leang;
    private bool isNoTarget;
    public HurtType hurttype;
    public bool isSetDeadLine;                  //游戏结束下半屏线
    /// <summary>
    /// hurtval is rebuilt from this base on each enable, so level bonuses do not stack across
    /// pooled reuse.
    /// </summary>
    private int baseHurtval;                    //基础伤害值
    void Awake()
    {
        thisTF = transform;
        baseHurtval = hurtval;
        scale = 0.3f;
    }

    void OnEnable()
    {
        leang = 0;
        speedUpTime = 0;
        fixDis = 0;
        tarAng = 0;

        missileBornPos = thisTF.position;   //记录发射时的初始位置
        isfinshdown = false;
        isFixOver = false;
        isNoTarget = false;
        // 目标为当前主角攻击对象
        if (FollowC.self)
        {
            tarobj = FollowC.self.existShootBiont;
            // A missing or invincible target, or a zero shoot position below, makes the missile
            // fly straight, and the rest of the setup, including the damage update, is skipped.
            if (!tarobj || tarobj.BeInvincible)
            {
                isNoTarget = true;
                return;
            }
            Vector3 tarpos = tarobj.GetShootTarPos();

            if (tarpos == Vector3.zero)
            {
                isNoTarget = true;
                return;
            }

            dir = Vector3.forward;

            // When the player faces left, the missile is turned 180 degrees, and leang keeps that
            // yaw when Missilefix later rewrites the euler angles.
            if (FollowC.self.IsToLeft)
            {
                dir = -dir;
                transform.Rotate(Vector3.up * 180);
                leang = 180;
            }

            if (tarobj && tarobj.isDead == false)
            {
                // For example, a target 20 units away on z gives a blend distance of 6.
                fixDis = Mathf.Abs((tarpos.z - thisTF.position.z) * scale);
                Vector3 tarv3 = (tarpos - thisTF.position);
                tarAng = Vector3.Angle(tarv3, dir);
                // The angle is made negative for a target above, because a negative pitch about x
                // tilts the forward vector upward in Unity.
                if ((tarpos.y - thisTF.position.y) > 0)
                {
                    tarAng = -tarAng;
                }
            }
            else
            {
                isNoTarget = true;
                if (FollowC.self.IsToLeft)
                    tarAng = 180;
            }
            missileParticle.SetActive(false);
            missileParticletuowei.SetActive(false);

            //增加伤害
            int level = GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
            // Level bonus: a base of 100, attacksadd 10 and level 2 give 120.
            hurtval = baseHurtval + level * attacksadd;
        }
    }

    void Update()
    {
        // 目标丢失,子弹发射即思安失亡
        if (isNoTarget)
        {
            // speedUpTime is reset to 0 in OnEnable, so a missile with no target from the start
            // measures its speed from the game clock rather than from a drop.
            thisTF.Translate(thisTF.forward * a * 100 * (Time.time - speedUpTime) * Tool.deltaTime, Space.World);
        }
        else
        {
            if (!isfinshdown)
            {
                MoveDown();
            }
            else
            {
                // 下落过程中到达目标位置则爆炸
                AtShoot();
                MoveFoward();
            }

        }
    }
    /// <summary>
    /// 二次技能对象下落
    /// </summary>
    void MoveDown()
    {
        // The integer parts of the heights are compared. With a spawn y of 20.7 and skilldowndis
        // 3, the drop ends once the truncated y is 17 or lower. Ending the drop starts the
        // acceleration clock and shows the trail.
        if (!isfinshdown)
        {
            //移动下落
            thisTF.Translate(Vector3.down * movedownspeed * Tool.deltaTime);

            //子弹飞行达到下落指定高度时
            int ypos = (int)(thisTF.position.y);
            if (ypos <= (int)missileBornPos.y - skilldowndis)
            {
                speedUpTime = Time.time;

                missileParticle.SetActive(true);
                missileParticletuowei.SetActive(true);

                isfinshdown = true;
            }
        }
    }

    /// <summary>
    /// 向目标对象移动
    /// </summary>
    void MoveFoward()
    {
        // The missile pitches until the blend is done, then homes. If homing fails, it falls back
        // to straight flight from the next frame on.
        if (!isFixOver)
        {
            Missilefix();
        }
        else
        {
            if (!MoveTotar())
            {
                isNoTarget = true;
                return;
            }
        }

        // Speed is a times 100 times the seconds since the drop ended. For example, a of 0.05
        // gives 5 units/s after 1 s and 10 units/s after 2 s.
        thisTF.Translate(Vector3.forward * a * 100 * (Time.time - speedUpTime) * Tool.deltaTime);
    }

    /// <summary>
    /// 修正方向
    /// </summary>
    private void Missilefix()
    {
        // A zero blend distance returns before the division, and isFixOver then stays false.
        if (fixDis == 0)
            return;
        float z = thisTF.position.z;
        // The pitch grows in line with the z travelled from the spawn point. With tarAng -30 and
        // fixDis 6, 3 units of travel give -15.
        thisTF.localEulerAngles = new Vector3(tarAng * Mathf.Abs(z - missileBornPos.z) / fixDis, leang, 0);
        if (Mathf.Abs(z - missileBornPos.z) >= Mathf.Abs(fixDis))
        {
            isFixOver = true;
        }
    }

    /// <summary>
    /// 移动到目标
    /// </summary>
    bool MoveTotar()
    {
        // Returns false when the target is gone, invincible, dead or has a zero shoot position.
        // Otherwise it points the missile straight at the target's shoot point.
        if (tarobj == null || tarobj.BeInvincible)
            return false;
        Vector3 tarpos = tarobj.GetShootTarPos();
        if (tarpos == Vector3.zero)
            return false;
        if (tarobj && tarobj.isDead == false)
        {
            thisTF.rotation = Quaternion.LookRotation(tarpos - thisTF.position);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 进入碰撞器
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter(Collider other)
    {
        // Contact counts only for the locked target, on the enemy layer, while that target is
        // alive.
        if (other.gameObject.layer == Data.self.enemyLayer && tarobj && other.GetComponent<Biont>() == tarobj && !tarobj.isDead)
        {
            bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null, true);
            if (bulletobj)
            {
                bulletobj.transform.position = transform.position;
                bulletobj.SetActive(true);

                if (AttackAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                }
            }
            if (other.gameObject.GetComponent<Biont>() != null)
            {
                other.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, new Vector3(0, 0, 10), false, HurtType.HardHurt, 5, isSetDeadLine);
            }
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }
    /// <summary>
    /// 检查碰撞
    /// </summary>
    void AtShoot()
    {
        // This proximity test uses the player's current shoot target, which may differ from the
        // target locked at enable, and allows 3 units on both y and z.
        if (FollowC.self && FollowC.self.existShootBiont)
        {
            Biont biont = FollowC.self.existShootBiont;

            if (biont == null)
                return;

            Vector3 tararpos = biont.GetShootTarPos();
            if (tararpos == Vector3.zero)
                return;

            Vector3 curpos = thisTF.position;
            if (Mathf.Abs(curpos.z - tararpos.z) <= 3)
            {
                if (Mathf.Abs(thisTF.position.y - tararpos.y) <= 3)
                {
                    bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null, true);
                    if (bulletobj)
                    {
                        bulletobj.transform.position = transform.position;
                        bulletobj.SetActive(true);

                        if (AttackAudioClip)
                        {
                            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                        }
                    }

                    if (hurttype == HurtType.None)
                    {
                        hurttype = HurtType.HardHurt;
                    }

                    biont.SetReceiveAttack(hurtval, new Vector3(0, 0, 10), false, hurttype, 5, isSetDeadLine);

                    Pool.SetRecycleOrDestroy(gameObject);
                }
            }

        }
    }
}
