/*
 * A bullet on a sine-wave path. Each frame GetPos computes the next point from the current z and
 * the coefficients a, b, c and d. The transform moves halfway there with Vector3.Slerp. fixAngle
 * then either faces the bullet along the path or snaps it forward or back along z. Hit checks
 * follow the same three selfType paths as FlyBullet0, and a hit is finished by SetTriggerOperate,
 * which plays the hit sound, spawns the effects and recycles the object.
 */
using UnityEngine;

public class FlyBullet1 : FlyBullet
{
    /// <summary>
    /// 正方向飞
    /// </summary>
    public bool isPositive = true;
    /// <summary>
    /// Y轴移动速度
    /// </summary>
    public float moveSpeedY;
    /// <summary>
    /// Y轴移动速度增量
    /// </summary>
    public float accelerationY;
    /// <summary>
    /// Y轴最大飞行距离
    /// </summary>
    public float maxDisY;
    /// <summary>
    /// 最初位置
    /// </summary>
    private float originY;
    /// <summary>
    /// 方程式各项系数
    /// </summary>
    [CNName("振幅")]
    public float a;
    /// <summary>
    /// b scales z inside the sine, so one full wave spans 2π/b units of z; b = 0.5 gives about
    /// 12.57 units.
    /// </summary>
    [CNName("周期")]
    public float b;
    /// <summary>
    /// c shifts the wave's phase in radians.
    /// </summary>
    [CNName("x开始比0拖后的弧度值")]
    public float c;
    [CNName("Y轴偏移")]
    public float d;
    /// <summary>
    /// When set, Update draws a green line each frame from the bullet to its next point and keeps
    /// it for 10 seconds, to show the path in the Scene view.
    /// </summary>
    [CNName("显示路径")]
    public bool showLine;
    /// <summary>
    /// 是否改变朝向
    /// </summary>
    [CNName("是否改变朝向")]
    public bool isLookAt;

    /// <summary>
    /// originY is taken on enable, so the wave swings around the spawn height plus d; curMoveSpeed
    /// restarts at moveSpeed on each reuse from the pool.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        originY = this.transform.position.y;
        curMoveSpeed = moveSpeed;
    }

    protected override void Update()
    {
        // Lifetime ends the bullet only when isAutoDestroy is set, and leaving the camera view
        // also spawns the destroy effect.
        if ((isAutoDestroy && curAutoDestroyDelayTime <= Tool.time) || !CameraMgr.self.IsInCameraView(myTF.position.z))
        {
            //销毁特效生成
            if (destroyEffectObj != null)
                Data.self.objectPool.SetSpawn(destroyEffectObj, myTF.position);
            //销毁自己
            Pool.SetRecycleOrDestroy(gameObject);
        }

        //锁定
        if (selfType == SelfType.AutoPlayer || selfType == SelfType.SupportPlane)
        {
            if (selfType == SelfType.AutoPlayer)
            {
                HitTargetBiont = Player.self.AutoAttackEnemy;
            }

            if (HitTargetBiont != null)
            {
                // && binds tighter than ||, so this reads as (z gap and y gap both within the
                // capsule radius) or IsFront(); IsFront() alone counts as a hit.
                if (Mathf.Abs(myTF.position.z - HitTargetBiont.bodyCenterV3.z) <= HitTargetBiont.GetCapsuleCollider().radius &&
                    Mathf.Abs(myTF.position.y - HitTargetBiont.bodyCenterV3.y) <= HitTargetBiont.GetCapsuleCollider().radius || IsFront())
                {
                    if (!HitTargetBiont.isDead)
                    {
                        if (!HitTargetBiont.BeInvincible)
                        {
                            //被命中目标做扣血处理
                            HitTargetBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl);
                            //销毁
                            Vector3 effPos = Vector3.zero;
                            if (selfType == SelfType.AutoPlayer)
                            {
                                // Only the player's own bullets add anger; support-plane bullets
                                // deal damage without it.
                                Player.self.SetAddAnger();
                            }
                            effPos = HitTargetBiont.GetShootTarPos();
                            SetTriggerOperate(effPos);
                        }
                    }

                }
            }
        }
        else if (Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Tool.deltaTime, curLayMask))
        {
            HitBiont = Hit.transform.gameObject.GetComponent<Biont>();

            if (HitBiont != null)
            {
                //被命中目标做扣血处理
                HitBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl);
            }

            //销毁
            SetTriggerOperate(myTF.position);
        }

        //变换坐标 正弦轨迹
        var tempV3 = Vector3.Slerp(transform.position, GetPos(), 0.5f);

        // fixAngle runs before the move, so LookAt aims from the old position toward the new one.
        fixAngle(tempV3);

        transform.position = tempV3;

        if (showLine)
            Debug.DrawLine(transform.position, GetPos(), Color.green, 10);
    }

    /// <summary>
    /// 修正角度
    /// </summary>
    /// <param name="pos"></param>
    void fixAngle(Vector3 pos)
    {
        if (isLookAt)
        {
            transform.LookAt(pos);
        }
        else
        {
            // Without isLookAt, a non-zero rotation is reset: to 180° about y when the bullet
            // points toward negative z, otherwise to zero. This keeps the travel direction along
            // z.
            if (transform.localRotation.eulerAngles != Vector3.zero)
            {
                if (transform.forward.z < 0)
                {
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
            }
        }
    }

    /// <summary>
    /// 按公式得出方位
    /// </summary>
    /// <returns></returns>
    Vector3 GetPos()
    {
        // z advances one frame of travel at (curMoveSpeed + acceleration) in the direction of
        // forward.z, and y is a·sin(b·z + c) + originY + d. When isPositive is false the phase
        // gains π/(2b); b = 2 adds π/4.
        Vector3 v3 = new Vector3();
        //按时间获得坐标点
        v3.z = transform.position.z + (curMoveSpeed + acceleration) * transform.forward.z * Time.deltaTime;
        //按z坐标获得Y
        v3.y = a * Mathf.Sin(b * v3.z + c + (isPositive ? 0 : Mathf.PI / (2 * b))) + originY + d;
        // x is pinned to 0, so the bullet stays in the y–z plane.
        v3.x = 0;
        return v3;
    }

    /// <summary>
    /// The hit effect spawns at the given position, and the destroy effect spawns at the bullet
    /// itself.
    /// </summary>
    protected void SetTriggerOperate(Vector3 pos)
    {
        //播放打中Biont的声音
        if (hitBiontAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
        }

        //打中Biont特效
        if (hitBiontEffectObj != null)
        {
            Data.self.objectPool.SetSpawn(hitBiontEffectObj, pos);
        }

        //销毁特效生成
        if (destroyEffectObj != null)
            Data.self.objectPool.SetSpawn(destroyEffectObj, myTF.position);

        Pool.SetRecycleOrDestroy(gameObject);
    }
}
