/*
 * BalloonPig is a flying enemy carried by a balloon. It enters invincible and without gravity,
 * then rises or sinks to a height above the player. After a countdown or its first hit, it drops
 * the balloon, falls to the player's height and lands as a ground enemy. Animator behaviours drive
 * each phase: EnterBalloonPig or EnterBalloonPigDown place it and start the countdown,
 * DownPreBalloonPig bursts the balloon, FlyDownBalloonPig falls, and LandBalloonPig restores
 * gravity and switches to Idle. isLand gates hits, tornado capture and bubbles until it has
 * landed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class BalloonPig : Enemy
{

    public GameObject ball;
    /// <summary>
    /// Set by the first hit that starts the drop; later hits skip the conversion.
    /// </summary>
    bool isAttackDown;
    public Transform ballBomEffect;
    [System.NonSerialized]
    public bool isLand;
    public Transform shootTarPosOnLand;
    public float waitTm=5f;
    float downTm;
    bool isDown;
    public GameObject[] bodys;
    protected override void SubOnEnable()
    {

        // Starts as a flyer, invincible and without gravity, with the balloon shown and the shadow
        // and body parts hidden until an Enter behaviour places it.
        isFlyEnmey = true;
        isAttackDown = false;
        isLand = false;
        isDown = false;
        BeInvincible = true;
        myRigidbody.useGravity = false;
        ball.gameObject.SetActive(true);
        shadowTF.gameObject.SetActive(false);
        SetBodys(false);
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0);
        curStateType = StateEnum.Enter;

    }
    protected override void SubDisable()
    {
        SetBodys(false);
    }

    protected override void SubUpdate()
    {
        if (!isDown)
        {
            return;
        }
        // After downTm, each SubUpdate sends a zero-damage hit with no hurt type while isDown
        // stays true. IsCanReceiveAttack clears isDown when it starts the drop.
        if(Tool.time>=downTm)
        {
            SetReceiveAttack(0, Vector3.zero, false, HurtType.NON);
        }
    }

    protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
    {
        // The first hit after invincibility ends starts the drop instead of dealing damage, and
        // returns false.
        if (!isAttackDown && !BeInvincible)
        {
            isAttackDown = true;
            isFlyEnmey = false;
            isDown = false;
            // If newly added to the ground list, the counter goes +1 then -1 and is unchanged; if
            // already listed, it ends one lower.
            if (!Data.self.curGroundEnemyBionts.Contains(this))
            {
                Data.self.curGroundEnemyBionts.Add(this);
                Data.self.curAttakEnemyNum++;
            }
            Data.self.curAttakEnemyNum--;
            if(Data.self.curSkyEnemyBionts.Contains(this))
            {
                Data.self.curSkyEnemyBionts.Remove(this);
            }
            SetState(StateEnum.DownPre);
            return false;
        }
        // Until landing, every later hit is refused.
        if(!isLand)
        {
            return false;
        }
        return base.IsCanReceiveAttack(attack,  force,  isCrit, hurtType, debuffTm);
    }

    public void SetCountDown()
    {
        // Only the first call starts the countdown; for example, waitTm 5 at time 12 forces the
        // drop at 17.
        if(isDown)
        {
            return;
        }
        isDown = true;
        downTm = Tool.time + waitTm;
    }

    // 是否可以被吸附
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (!isLand)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption(tornado);
    }

    public void SetBodys(bool isShow)
    {

        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].SetActive(isShow);
        }
    }

    public override bool CreateBubble()
    {
        return isLand && base.CreateBubble();
    }
}

/// <summary>
/// 气球猪播放下降准备状态
/// </summary>
public class DownPreBalloonPig : StateMachineBehaviour
{

    BalloonPig target;
    public AudioClip qiqiuBOMAC;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BalloonPig>();
        }
        // Bursts the balloon: plays the sound, hides the balloon and shows the burst effect.
        // FlyDown follows once the clip has played through.
        if (qiqiuBOMAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(qiqiuBOMAC);
        }
        if (target.ball)
        {
            target.ball.SetActive(false);
        }
        if (target.ballBomEffect)
        {
            target.ballBomEffect.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.DownPre) {
			return;
		}
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState (Enemy.StateEnum.FlyDown);
        }
    }
}

/// <summary>
/// 气球猪飞行状态
/// </summary>
public class EnterBalloonPig : StateMachineBehaviour
{

    BalloonPig target;
    public Vector3 adjustPos;
    //逐渐上升位置的时间
    public float upTm;
    public float targetH;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BalloonPig>();
        }
        // Offsets the pig by adjustPos, then tweens it over upTm seconds to the player's x and y +
        // targetH at bornPoint's z. Invincibility ends and the countdown starts only on
        // completion, so with a dead player the pig stays invincible.
        Vector3 pos = target.myTF.position + adjustPos;
        target.myTF.position = pos;

        target.SetBodys(true);
        if (!Player.self.isDead)
        {
            target.myTF.DOMove(new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y + targetH, target.bornPoint.z),
                upTm).OnComplete(delegate ()
                {
                    target.BeInvincible = false;
                    target.SetCountDown();
                });
        }
    }
}

public class EnterBalloonPigDown : StateMachineBehaviour
{

    BalloonPig target;
    public Vector3 adjustPos;
    public float targetH;
    public float moveDownSpeed;

    float speed;
    bool isReachTarget;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BalloonPig>();
        }
        // Snaps to the player's position plus adjustPos while keeping its own z, then sinks at
        // moveDownSpeed.
        Vector3 pos = Player.self.myTF.position + adjustPos;
        pos.z = target.myTF.position.z;
        target.myTF.position = pos;
        speed = moveDownSpeed;
        isReachTarget = false;
        target.SetBodys(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        target.myTF.Translate(Vector3.down * speed * Tool.deltaTime);
        if (!isReachTarget)
        {
            // Stops once it is at most targetH above the player; for example, targetH 3 with the
            // player at y 0 stops at y 3 or below. Invincibility then ends and the countdown
            // starts, only once.
            if (target.myTF.position.y - Player.self.myTF.position.y <= targetH && target.BeInvincible)
            {
                isReachTarget = true;
                target.BeInvincible = false;
                speed = 0;
                target.SetCountDown ();
            }
        }
    }

}

/// <summary>
/// 气球猪飞行状态
/// </summary>
public class FlyDownBalloonPig : StateMachineBehaviour
{
    Enemy target;
    public float fallDownSpeed;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.FlyDown)
        {
            return;
        }
        // Falls at fallDownSpeed until it reaches the player's y, then lands.
        target.myTF.Translate(Vector3.down * fallDownSpeed * Tool.deltaTime);
        if (target.myTF.position.y <= Player.self.myTF.position.y)
        {
            target.SetState(Enemy.StateEnum.Land);
        }
    }
}

public class LandBalloonPig : StateMachineBehaviour
{
    BalloonPig target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BalloonPig>();
        }
        // The shoot target switches to the landing point as soon as Land begins.
        target.shoottarpos = target.shootTarPosOnLand;

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Land)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            // After the Land clip, it counts as landed, can be hit, regains gravity, deactivates
            // the shadow object and goes Idle.
            target.isLand = true;
            target.BeInvincible = false;
            target.myRigidbody.useGravity = true;
            target.shadowTF.gameObject.SetActive(false);
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
