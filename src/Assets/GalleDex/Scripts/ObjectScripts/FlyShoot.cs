/*
 * Fires volleys of pooled bullets from every FirePoint on a cooldown timer. Each volley picks one
 * bullet type by weighted roll and places it at a random spot around its fire point, optionally
 * tilted. When IsSecondShootType is on, Update counts volleys and, after SecondShootNum of them,
 * holds fire for SecondShootIntervalTm before the count restarts. OnEnable resets the timers, so
 * each time the object is re-enabled it waits delayTm before its first volley.
 */
using MissileCode;
using GalleDex;
using UnityEngine;
using LS;

public class FlyShoot : MonoBehaviour 
{
    [System.Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        /// <summary>
        /// Weight of this entry in getBulletType; the entries are meant to add up to at most 1.
        /// </summary>
        [Range(0f, 1f)]
        public float creatMutiple;
        /// <summary>
        /// When true, a bullet spawned near the top or bottom edge of the spawn square is tilted
        /// about X by titleAngle.
        /// </summary>
        public bool isCanTitle;
        public float titleAngle;

        public TiltType titleType;
    }

    public enum TiltType
    {
        Normal,
        Special,
    }

    public BulletType[] Bullets;
    public Transform[] FirePoint;
    public float bulletCreatRadius;//子弹射击的半径范围
    public float bulletCreatTitleHeigh;//子弹射击倾斜的范围,离中心点
    [System.NonSerialized]
    public int CurBulletNumber;

    public float delayTm;
    public float CurFireCD = 0.05f;

    public bool IsSecondShootType;
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    /// <summary>
    /// Burst-mode state: pause time still to wait, and volleys fired since the last pause.
    /// </summary>
    float CurSecondIntervalTm;
    int CurSecondShootNum;
    /// <summary>
    /// Time left before the next volley; starts at delayTm and is reset to CurFireCD after each
    /// volley.
    /// </summary>
    float tempFireCd;

    public AudioClip AttackAudioClip;

    void OnEnable()
    {
        tempFireCd = delayTm;
        CurSecondIntervalTm = 0;
        CurSecondShootNum = 0;
    }

    void Update()
    {
        if (IsSecondShootType)
        {
            // With SecondShootNum 3 and interval 1, three volleys go out CurFireCD apart, then
            // firing pauses for 1 second.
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
        
        tempFireCd -= Tool.deltaTime;
        // The fire timer keeps running during a burst pause, so the first volley after the pause
        // fires on that same frame.
        if (tempFireCd <= 0 && CurSecondIntervalTm <=0)
        {
           SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
            tempFireCd = CurFireCD;
            for (int i = 0; i < FirePoint.Length; i++)
            {
                creatBullet(getBulletType(), FirePoint[i]);
            }
            CurSecondShootNum++;
        }
    }

    /// <summary>
    /// Non-tilting bullets spawn in a square shrunk by bulletCreatTitleHeigh. Tilting bullets spawn
    /// in the full square and are tilted only when they land in the outer band. With radius 2 and
    /// heigh 0.5, a tilting bullet with |dy| &gt;= 1.5 gets +titleAngle above the centre or
    /// -titleAngle below it.
    /// </summary>
    void creatBullet(int num, Transform oriPos)
    {
        Vector3 bulletPos;
        Vector3 bulletTitle = Vector3.zero;
        if (!Bullets[num].isCanTitle)
        {
            float radius = bulletCreatRadius - bulletCreatTitleHeigh;//可以产生子弹的半径 
            var v = oriPos.position;
            bulletPos = new Vector3(Random.Range(v.x - radius, oriPos.position.x + radius)
                , Random.Range(oriPos.position.y - radius,
                    oriPos.position.y + radius), oriPos.position.z);
        }
        else
        {
            var v = oriPos.position;
            bulletPos = new Vector3(Random.Range(v.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius)
                , Random.Range(oriPos.position.y - bulletCreatRadius,
                    oriPos.position.y + bulletCreatRadius), oriPos.position.z);
            if (Mathf.Abs(bulletPos.y - oriPos.position.y) >= bulletCreatRadius - bulletCreatTitleHeigh)
            {
                if (bulletPos.y > oriPos.position.y)
                {
                    bulletTitle = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    bulletTitle = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                bulletTitle = Vector3.zero;
            }

        }

        // z stays at the fire point's z, so bullets are spread only in x and y.
        Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, bulletPos,
            Quaternion.Euler(bulletTitle), null, true);
    }

    /// <summary>
    /// Roulette selection: the roll is reduced by each weight until one covers it. With weights 0.3
    /// and 0.7 and a roll of 0.5, index 0 fails (0.5 &gt; 0.3), the roll becomes 0.2, and index 1
    /// is chosen. If the weights add up to less than the roll, index 0 is returned.
    /// </summary>
    int getBulletType()
    {
        float randomNum = Random.Range(0f, 1f);
        for (int i = 0; i < Bullets.Length; i++)
        {
            if (Bullets[i].creatMutiple >= randomNum)
            {
                return i;
            }
            else
            {
                randomNum -= Bullets[i].creatMutiple;
            }
        }
        return 0;
    }

    void OnDisable()
    {
    }
}
