/*
 * Drives a collectible coin that the player picks up by touch. In normal mode the coin is a solid
 * body with gravity. Once the player comes within attractDis along z, Update moves it toward the
 * player's body centre. A collision or trigger contact adds 1 (silver) or 3 (gold) coins, plays a
 * sound and disables the coin. In fly mode the coin is a gravity-free trigger registered in Data's
 * attract list; it waits for SetBeAttract and then flies toward FollowC's body centre. CoinExplode
 * tosses it up and sideways and blocks attraction for MoveTm seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour, IAttract
{
    public enum CoinEnum
    {
        GoldCoin,
        SilverCoin,
    }

    public CoinEnum _coinEnum;
    Transform thisTF;
    public AudioClip coinAC;
    bool IsCanCoinMove = false;//是否可以使用移动
    public float MoveTm = 1;//Coin向上爆炸速度
    public float speed = 30;
    public float attractDis = 5;//吸附检测距离

    public float ExplodeRadiusMin;//爆炸时Coin向左或向右移动最小距离
    public float ExplodeRadiusMax;//爆炸时Coin向左或向右移动最大距离

    public float ExplodeHighMin;//爆炸时Coin向上移动最小距离
    public float ExplodeHighMax;//爆炸时Coin向上移动最大距离

    Rigidbody thisRigidbody;
    BoxCollider boxCollider;

    float tempWaitTm;
    bool stayForMove;

    void Awake()
    {
        thisTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        boxCollider = GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
        // Both flags reset on every enable, so a re-enabled coin starts idle instead of still
        // homing from its last use.
        IsCanCoinMove = false;
        stayForMove = false;

        if (Data.self.beFlyModel)
        {
            boxCollider.isTrigger = true;
            thisRigidbody.useGravity = false;
            // Registration happens only in fly mode, and OnDisable removes the coin only if fly
            // mode is still on.
            Data.self.AddToAttract(this);
            thisRigidbody.velocity = Vector3.zero;
        }
        else
        {
            boxCollider.isTrigger = false;
            thisRigidbody.useGravity = true;
        }
    }

    void Update()
    {
        if (Player.self == null)
            return;

        if (IsCanCoinMove)
        {
            thisTF.position = Vector3.MoveTowards(thisTF.position, Data.self.beFlyModel ? FollowC.self.bodyCenterV3 : Player.self.bodyCenterV3, speed * Tool.deltaTime);
        }
        else
        {
            // In fly mode the distance check is skipped, so only SetBeAttract can start the
            // flight.
            if (Data.self.beFlyModel) return;
            if (stayForMove)
            {
                tempWaitTm += Tool.deltaTime;
                if (tempWaitTm >= MoveTm)
                    stayForMove = false;
            }
            else
            {
                Vector3 PlayePos = Player.self.myTF.position;
                //计算距离玩家的距离
                if (Mathf.Abs(PlayePos.z - thisTF.position.z) <= attractDis)
                {
                    IsCanCoinMove = true;
                }
            }
        }
    }

    void OnDisable()
    {
        if (Data.self.beFlyModel)
            Data.self.RemoveFromAttract(this);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != Data.self.playerLayer) return;
        ColliderPlayer();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer) return;
        ColliderPlayer();
    }

    void ColliderPlayer()
    {
        if (_coinEnum == CoinEnum.SilverCoin)
        {
            Player.self.SetAddCoin(1);
        }
        else
        {
            Player.self.SetAddCoin(3);
        }
        SoundEffectMgr.self.SetPlayEffectAC(coinAC, 0.8f);
        gameObject.SetActive(false);
    }

    public void CoinExplode()
    {
        // The integer overload returns 0 to 99, so the >= 50 branch is taken half the time and
        // picks the positive z side.
        float seed = Random.Range(0, 100);
        float Move_Z;
        if (seed >= 50)
        {
            Move_Z = Random.Range(thisTF.position.z + ExplodeRadiusMin, thisTF.position.z + ExplodeRadiusMax);
        }
        else
        {
            Move_Z = Random.Range(thisTF.position.z - ExplodeRadiusMin, thisTF.position.z - ExplodeRadiusMax);
        }
        // stayForMove holds the coin out of attraction until tempWaitTm reaches MoveTm, the same
        // length as the toss tweens, so homing does not fight the tween.
        stayForMove = true;
        tempWaitTm = 0;
        thisTF.DOMoveY(thisTF.position.y + Random.Range(ExplodeHighMin, ExplodeHighMax), MoveTm, false);
        thisTF.DOMoveZ(Move_Z, MoveTm, false);
    }

    public void SetBeAttract()
    {
		// This refuses while the coin is being tossed or already flying, and leaving the attract
		// list stops further requests for it.
		if (stayForMove || IsCanCoinMove)
		{
			return;
		}
        IsCanCoinMove = true;
        if (Data.self.beFlyModel)
        {
            Data.self.RemoveFromAttract(this);
        }
    }


    public Vector3 GetPos()
    {
        return thisTF.position;
    }

    public void SetDouble(float speedAdd)
    {
    }
}
