/*
 * Controls the flying boss. It sets up its health bar and pose on init and flies in through
 * SetBossFlyCome. It takes states and sub-indexes from PathControl, applies hits with a throttled
 * hurt reaction, and on death clears the remaining sky enemies. SetVenom copies each state to the
 * child Venom. SetBossFlyCome adds to the shared curAttackBossNum and curSkyEnemyBionts, and
 * OnDispose takes back out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LSDK.LSDictionary;
using LSDK.Sound;

public class Virus : ObjectBase
{
    public GameObject BossCamera;
    public Transform shootTargetPoint;
    public NormalSkill[] attacks;//攻击召唤物
    public float HurtAniDelayTime;
    /// <summary>
    /// Counts down in UpdateLogic only after the fly-in delay; a hurt reaction may play when it is
    /// zero or below.
    /// </summary>
    private float hurtDelayTime;//受伤特效延时播放器，有时候连续受伤会不播放特效
    private Venom venom;
    [NonSerialized]
    public int curChapterBossHpOfOne;
    [NonSerialized]
    public bool BeFlyInSky = false;
    private bool BeCanControl = false;//等boss飞进屏幕后可以控制
    protected override void OnInit()
    {
        BeFlyInSky = false;
        myRigidbody.useGravity = false;
        BeInvincible = true;
        // Health per bar comes from the chapter's first BossHpConfigues entry; the log below fires
        // when health spans 98 or more bars.
        curChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[0].BossHpOfOne;
        if (curHp / curChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        //吸呼病毒的骨骼方向不一样
        myTF.eulerAngles = new Vector3(0, 180, 0);
        myTF.localScale = new Vector3(1, 1, 1);
        BeCanControl = false;
        if (!Data.self.isDirectStart) { GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Virus); }
        venom = GetComponentInChildren<Venom>();
        if (venom == null)
        {
            Debug.Log("kong");
        }
        myTFWidth = 5;
        curAttackI = 0;
        curHappyI = 0;
        curStartI = 0;
    }
    protected override void OnDispose()
    {
        BeFlyInSky = false;
        Data.self.curAttackBossNum--;
        //某些情况下BOSS会隐身，不触发消失
        myTF.DOKill();
        Data.self.curSkyEnemyBionts.Remove(this);
    }
    protected override void UpdateLogic()
    {
        if (!BeCanControl)
        {
            return;
        }
        hurtDelayTime -= Tool.deltaTime;

    }

    public void SetBossFlyCome()
    {
        BeCanControl = false;
        Data.self.beBtnDisable = true;
        BeFlyInSky = true;
        BeInvincible = false;
        myRigidbody.useGravity = false;
        // Path movement stays stopped until FlyMoveInVirus resumes it.
        movePathControl.SetStop(true);
        FollowC.self.SetFlyControl(false);
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.SetFlyBossComeWarn();
        }
        Data.self.curAttackBossNum++;
        if (!Data.self.curSkyEnemyBionts.Contains(this))
        {
            Data.self.curSkyEnemyBionts.Add(this);
        }
        // After a delay of 2 the boss becomes controllable, the sky boss music plays, and
        // FlyMoveIn begins.
        Tool.SetCoroutine(this, () =>
        {
            BeCanControl = true;
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_SkyBoss);
            SetState(StateEnum.FlyMoveIn);
        }, 2);


    }
    public void PathControl(ObjectBase.StateEnum state, int index)
    {
        if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill && state == StateEnum.AttackStart)
        {
            state = StateEnum.Happy;
        }
        // The index is stored before SetState, so SetVenom and the animator behaviours read the
        // new value.
        if (state == StateEnum.AttackStart)
        {
            curStartI = index;
        }
        else if (state == StateEnum.Happy)
        {
            curHappyI = index;
        }
        else if (state == StateEnum.Attack)
        {
            curAttackI = index;
        }
        SetState(state);
    }


    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {//为了处理多伤危害还是单个处理吧，否则会导致无法判断是否死亡
        if (isDead || BeInvincible || curStateType == StateEnum.Provocation)
        {
            return;
        }
        UpdateHpNum(-attack);
        if (!Data.self.isDirectStart) { GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_Virus); }
        // Damage always applies, but Hurt plays only when the delay is spent and the boss is not
        // attacking, happy or hurt. With HurtAniDelayTime 0.5, hits before another 0.5 counts down
        // only lower health.
        if (hurtDelayTime <= 0 && curStateType != StateEnum.Attack && curStateType != StateEnum.AttackStart&& curStateType != StateEnum.AttackEnd && curStateType != StateEnum.Happy && curStateType != StateEnum.Hurt)
        {
            hurtDelayTime = HurtAniDelayTime;
            SetState(StateEnum.Hurt);
            SoundEffectMgr.self.SetPlayEffectAC(HurtAudioClip);
        }
        // Dead comes after any Hurt from the same hit, so a lethal hit ends in Dead.
        if (curHp <= 0)
        {
            isDead = true;
            SetState(StateEnum.Dead);
            Data.self.beBtnDisable = true;
            FollowC.self.SetCanShoot(false);
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
        }
    }
	/// <summary>
	/// Kills each registered sky enemy that is alive and not BeTrackered; the boss skips itself
	/// because SetReceiveAttack already set its isDead.
	/// </summary>
	private void CheckAllEnemyDead(){
		for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++) {
			if(!Data.self.curSkyEnemyBionts[i].isDead&&!Data.self.curSkyEnemyBionts[i].BeTrackered){
				ObjectBase target=Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
				if(target){
					target.SetDead();
				}
			}
		}
	}
    public override void SetDead()
    {
        gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
		CheckAllEnemyDead();
    }

    public override Vector3 GetDamagePosition(Vector3 damagePos)
    {
        // These Z values are heights on y. With center y 3, height 4 and radius 1, a hit at y 8 is
        // clamped to 6 and one at y 0 to 1.
        float bottomZ = bodyCenterV3.y - thisCapsuleCollider.height / 2;//胶囊体碰撞器的底部坐标，位置正中部分
        float topZ = bodyCenterV3.y + thisCapsuleCollider.height / 2;//胶囊体碰撞器的顶部坐标，位置正中部分
        if (damagePos.y > topZ + thisCapsuleCollider.radius)
        {
            damagePos.y = topZ + thisCapsuleCollider.radius;
        }
        else if (damagePos.y < bottomZ)
        {
            damagePos.y = bottomZ;
        }
        // z is pinned half a radius below the center's z, and x is shifted by 5.
        damagePos.z = bodyCenterV3.z - thisCapsuleCollider.radius/2f;
        damagePos.x += 5;

        return damagePos;
    }

    public override bool GetIsCanUpdate()
    {
        return (curStateType == StateEnum.Attack) && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
    protected override void SubSetAnim()
    {
        SetVenom();
    }
    private void SetVenom()
    {
        // Unlisted states, such as AttackEnd or Provocation, send None.
        Venom.StateType venomStateType = Venom.StateType.None;
        switch (curStateType)
        {
            case StateEnum.SkyMove:
                venomStateType = Venom.StateType.SkyMove;
                break;
            case StateEnum.FlyMoveIn:
                venomStateType = Venom.StateType.FlyMoveIn;
                break;
            case StateEnum.Attack:
                venom.curAttackI = curAttackI;
                venomStateType = Venom.StateType.Attack;
                break;
            case StateEnum.AttackStart:
                venom.curStartI = curStartI;
                venomStateType = Venom.StateType.AttackStart;
                break;
            case StateEnum.Happy:
                venom.curHappyI = curHappyI;
                venomStateType = Venom.StateType.Happy;
                break;
            case StateEnum.Hurt:
                venomStateType = Venom.StateType.Hurt;
                break;
            case StateEnum.Dead:
                venomStateType = Venom.StateType.Dead;
                break;
        }
        venom.SetStateType(venomStateType);
    }

}
