/*
 * Fires pooled bullets on a cooldown, optionally in bursts with a pause between them. Each Update
 * counts down the fire cooldown and the burst pause, and it advances the sweeping pitch angle.
 * When both timers are spent, it plays the attack sound and spawns bullets: one per BulletType at
 * that entry's Point when isMoreBulletCreat is set, otherwise a single weighted-random type at
 * FirePoint. creatBullet scatters the spawn position around the source point, pitches the bullet
 * when it lands near the top or bottom edge, adds the sweep angle and limits the pitch before
 * handing the bullet to the object pool. OnEnable resets every timer and the sweep, so each
 * activation starts fresh.
 */
using UnityEngine;
using BRARIRA;

public class PlayerFire : MonoBehaviour
{
    /// <summary>是否有多子弹</summary>
    public bool isMoreBulletCreat;

    /// <summary>子弹类型和Transform</summary>
    public BulletType[] Bullets;

    /// <summary>子弹类型</summary>
    [System.Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        public Transform Point;
        /// <summary>
        /// Weight used by getBulletType, which rolls in 0..1; if the weights add up to less than
        /// the roll, index 0 is chosen.
        /// </summary>
        [Range(0f, 1f)]
        public float creatMutiple;
        /// <summary>
        /// Only tiltable types get the plus or minus titleAngle pitch when they spawn near the top
        /// or bottom edge of the scatter area.
        /// </summary>
        public bool isCanTitle;
        public float titleAngle;
        public TiltType titleType;
    }

    /// <summary>倾斜类型</summary>
    public enum TiltType
    {
        Normal,
        Special
    }

    /// <summary>发射点</summary>
    public Transform FirePoint;
    
    /// <summary>开火特效</summary>
    public Transform FireEffect;

    /// <summary>子弹生成点半径</summary>
    public float bulletCreatRadius;

    /// <summary>子弹发射倾斜时子弹创建点会有落点</summary>
    public float bulletCreatTitleHeigh;

    /// <summary>发射后的等待时间</summary>
    public float delayTm;

    /// <summary>是否为多重发射方式</summary>
    public bool IsSecondShootType;

    /// <summary>多重发射的次数</summary>
    [VisibilityWithBool("IsSecondShootType", true)] 
    public int SecondShootNum;

    /// <summary>多重发射的时间间隔</summary>
    [VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;

    /// <summary>
    /// Remaining pause between bursts; it stays 0 when IsSecondShootType is off, so it never blocks
    /// firing in that mode.
    /// </summary>
    private float CurSecondIntervalTm;

    /// <summary>
    /// Shots fired in the current burst; reset to 0 once it reaches SecondShootNum.
    /// </summary>
    private int CurSecondShootNum;

    /// <summary>
    /// 开火的间隔
    /// </summary>
    public float CurFireCD = 0.05f;

    /// <summary>
    /// Countdown to the next shot; it starts at delayTm on enable and is reloaded with CurFireCD
    /// after each shot.
    /// </summary>
    private float tempFireCd;

    /// <summary>射击音效</summary>
    public AudioClip AttackAudioClip;

    /// <summary>是否改变角度</summary>
    public bool beChangeRotate;

    /// <summary>改变的最小角度</summary>
    [VisibilityWithBool("beChangeRotate", true)]
    public float minChangeAngle;
    /// <summary>改变的最大角度</summary>
    [VisibilityWithBool("beChangeRotate", true)]
    public float maxChangeAngle;
    /// <summary>改变的速度</summary>
    [VisibilityWithBool("beChangeRotate", true)]
    public float changeAngleSpeed;

    /// <summary>当前角度</summary>
    private float curChangeAngle;
    /// <summary>角度增加</summary>
    private bool beAngleAdd;

    /// <summary>
    /// Upper pitch limit applied in creatBullet; only pitches between this value and 180 degrees
    /// are clamped.
    /// </summary>
    public float maxAngleX = 45f;
    
    private void OnEnable()
    {
        tempFireCd = delayTm;
        CurSecondIntervalTm = 0;
        CurSecondShootNum = 0;
        curChangeAngle = 0f;
        beAngleAdd = false;
    }
    private void Update()
    {
        //连续发射方式的间隔时间
        if (IsSecondShootType)
        {
            // Example: SecondShootNum 3, CurFireCD 0.05 and SecondShootIntervalTm 1 give three
            // shots 0.05 s apart; the Update after the third shot sets a 1 s pause and resets the
            // count.
            if (CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }

        // The cooldown keeps running during a burst pause, so the first shot after the pause is
        // not delayed any further.
        tempFireCd -= Tool.deltaTime;

        UpdateChangelAngle();

        // Both timers must be spent; tempFireCd is then reloaded outright, so any overshoot below
        // zero is dropped rather than carried over.
        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
            tempFireCd = CurFireCD;
            //是否为多子弹攻击   
            if (isMoreBulletCreat)
            {
                // Each entry fires once from its own Point, so every Bullets[i].Point needs to be
                // assigned.
                for (int i = 0; i < Bullets.Length; i++)
                {
                    creatBullet(i, Bullets[i].Point);
                }
            }
            else
            {
                creatBullet(getBulletType(), FirePoint); 
            }

            // Counted in both modes but only read when IsSecondShootType is on.
            CurSecondShootNum++;
        }
    }

    /// <summary>
    /// 生成子弹
    /// </summary>
    private void creatBullet(int num, Transform oriPos)
    {
        // num indexes Bullets, and oriPos gives the centre and the base rotation; x and y are
        // drawn independently and z is kept, so the scatter area is a square, not a circle.
        Vector3 firePoint;
        float range;
        Vector3 bulletAngle = Vector3.zero;//用于设置子弹倾斜角度的值
        if (!Bullets[num].isCanTitle)//不可倒角
        {
            // Non-tiltable bullets stay inside the inner square of half-size bulletCreatRadius -
            // bulletCreatTitleHeigh, the zone where tiltable bullets stay level.
            range = bulletCreatRadius- bulletCreatTitleHeigh;
            firePoint = new Vector3(Random.Range(oriPos.position.x- range, oriPos.position.x + range),
            Random.Range(oriPos.position.y - range, oriPos.position.y + range), (oriPos.position).z);
        }
        else
        {
            firePoint = new Vector3(Random.Range(oriPos.position.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius),
                Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), (oriPos.position).z);
            // Example: a radius of 1 and a bulletCreatTitleHeigh of 0.3 give a 0.7 threshold; a y
            // offset of +0.8 pitches by +titleAngle, -0.8 by -titleAngle, and 0.5 stays level.
            if (Mathf.Abs(firePoint.y - oriPos.position.y) >= bulletCreatRadius-bulletCreatTitleHeigh)
            {
                if (firePoint.y > oriPos.position.y)
                {
                    bulletAngle = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    bulletAngle = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                bulletAngle = Vector3.zero;
            }
        }

        // The base rotation, the edge tilt and the current sweep angle all add on the X (pitch)
        // axis.
        Vector3 finalRot = oriPos.eulerAngles + bulletAngle
        + new Vector3(curChangeAngle, 0f, 0f);

        // 设置最大角度限制
        if (finalRot.x > maxAngleX && finalRot.x < 180f)
        {
            finalRot.x = maxAngleX;
        }
        Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, firePoint, Quaternion.Euler(finalRot), null);
        if (FireEffect != null && !FireEffect.gameObject.activeSelf)
        {
            FireEffect.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// 获取子弹type
    /// </summary>
    private int getBulletType()
    {
        // Weighted pick: with weights 0.2, 0.5, 0.3 and a roll of 0.6, index 0 fails (the roll
        // drops to 0.4) and index 1 is returned.
        float temp = Random.Range(0f,1f);
        for(int i=0;i< Bullets.Length;i++)
        {
            if(Bullets[i].creatMutiple >= temp)
            {
                return i;
            }
            else
            {
                temp -= Bullets[i].creatMutiple;
            }
        }
        // Reached when the weights add up to less than the roll; index 0 takes that remainder.
        return 0;
    }

    /// <summary>
    /// Moves curChangeAngle back and forth between minChangeAngle and maxChangeAngle at
    /// changeAngleSpeed per second, going down first after OnEnable; each end is clamped before the
    /// direction flips.
    /// </summary>
    private void UpdateChangelAngle()
    {
        if (beChangeRotate)
        {
            if (!beAngleAdd)
            {
                curChangeAngle -= changeAngleSpeed * Tool.deltaTime;
                if (curChangeAngle < minChangeAngle)
                {
                    curChangeAngle = minChangeAngle;
                    beAngleAdd = true;
                }
            }
            else
            {
                curChangeAngle += changeAngleSpeed * Tool.deltaTime;
                if (curChangeAngle > maxChangeAngle)
                {
                    curChangeAngle = maxChangeAngle;
                    beAngleAdd = false;
                }
            }
        }
    }
}
