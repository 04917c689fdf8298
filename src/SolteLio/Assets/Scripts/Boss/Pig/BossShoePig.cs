/*
 * Pig boss enemy that works with a ThreePigMgr on the same object. Enabling sets up the fight (HP
 * bar, locked input, invincibility) and, after provocationDelay, passes the entrance to
 * ThreePigMgr. Damage enters through SetReceiveAttack, which updates the bar and then flashes red
 * parts, enters Hurt or starts the death. Special attacks 1 and 2 each loop through a
 * SetSpecialAttackN and SetOverSpecialAttackN pair, which the animator behaviours drive, until a
 * counter reaches its limit and ThreePigMgr is told the run is over. SetOverDead and SetOverEscape
 * close out the fight.
 */
using UnityEngine;
using System.Collections;
using LSDK;
using System;
using System.Collections.Generic;

public class BossShoePig : Enemy
{
    public Animator carAni;//汽车
    public Animator gunAni;//大炮
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;

    public Transform[] RedBodyTF;

    public Transform BossCamera;
    public BossType bossType;
    /// <summary>
    /// HP per bar segment for this boss type in the selected chapter, read on enable; it keeps its
    /// previous value when no config entry matches.
    /// </summary>
    private int CurChapterBossHpOfOne;

    [CNName("特殊攻击1次数")]
    public int specialAttack1Time;
    [CNName("特殊攻击1间隔")]
    public float specialAttack1Interval;
    /// <summary>
    /// Runs of special attack 1 in the current sequence; SpecialStart resets it to 0 and
    /// SetSpecialAttack1 increments it.
    /// </summary>
    [NonSerializedAttribute]
    public int mSpecialAttack1Time;

    [CNName("特殊攻击2次数下限")]
    public int specialAttack2Min;
    [CNName("特殊攻击2次数上限")]
    public int specialAttack2Max;
    [CNName("特殊攻击2间隔")]
    public float specialAttack2Interval;
    [CNName("进场动画延迟")]
    public float provocationDelay;
    /// <summary>
    /// Target run count for special attack 2, drawn by SetSpecialAttack2Times. The int Random.Range
    /// excludes the maximum, so min 2 and max 5 gives 2, 3 or 4.
    /// </summary>
    private int speciaAttack2Time;
    [NonSerializedAttribute]
    public int mSpecialAttack2Time;

    public float escapeSpeed;
    public GameObject deadEffect;
    public GameObject telescopeObj;
    public AudioClip escapeAudio;

    [NonSerializedAttribute]
    public ThreePigMgr threePigMgr;


    /// <summary>
    /// One-time flags for the prompts in SetTeach, reset on each enable.
    /// </summary>
    bool IsUseRobotTank = false;
    bool IsTeachSkill = false;

    protected override void SubOnEnable()
    {
        IsUseRobotTank = false;
        IsTeachSkill = false;

        carAni.gameObject.SetActive(true);
        threePigMgr = GetComponent<ThreePigMgr>();
        // Paired with the decrement in SetOverEscape.
        Data.self.curAttackBossNum++;

        // The first BossHpConfigues entry whose bossType matches this boss is used.
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == this.bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }

        // This is integer division: 5000 HP at 50 per segment gives 100, which logs the warning
        // that the configured segment is too small.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        // The boss starts invincible, and player control, the follower and the buttons are
        // disabled for the entrance.
        BeInvincible = true;
        Player.self.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;

        if (!Data.self.isDirectStart)
        {
            // The first bar uses a tenth of maxHp per segment, while later updates in
            // SetReceiveAttack use CurChapterBossHpOfOne.
            GamePanel.self.showBossHp(curHp, maxHp / 10, maxHp, ChapterBossEnum.Boss_DDZ);
        }
        Tool.SetCoroutine(this, ()=> {
            threePigMgr.SetComeProvocation();
        }, provocationDelay);
    }

    public override void SetComeState()
    {
        // Restarts the Walk clip from normalized time 0 and sets the state to match.
        myAnimator.Play("Walk", -1, 0);
        curStateType = StateEnum.Walk;
    }

    protected override void setDead()
    {
        // isDead turns repeat calls into no-ops, so the death coroutine starts once.
        if (isDead)
        {
            return;
        }

        isDead = true;
        StartCoroutine(StartDead());
    }

    protected override IEnumerator StartDead()
    {
        threePigMgr.SetDead();
        threePigMgr.SetDown();
        BeInvincible = true;
        Player.self.IsDisControl = true;

        // ThreePigMgr is told first, and the Dead state and the global enemy kill follow at the
        // end of the frame.
        yield return new WaitForEndOfFrame();
        SetState(StateEnum.Dead);
        Data.self.setAllEnemyDead();
    }

    protected override void SubUpdate()
    {
        SetTeach();
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0.0f, bool isSetDeadLine = false)
    {
        // Hits on a boss with no HP left, hits of 0 or less, and all hits while invincible are
        // ignored.
        if (curHp <= 0 || attack <= 0)
        {
            return;
        }
        if (BeInvincible)
        {
            return;
        }

        curHp -= attack;
        // Hits of 9999 or more lower HP but show no floating number.
        if (attack < 9999)
        {
            // The number appears at the body centre, moved by up to HurtNumY vertically and
            // HurtNumZ in depth.
            Vector3 hurtNumBark = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));

            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {
                    GameObject hurt = Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, hurtNumBark, Quaternion.identity, null);
                    hurt.GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    GameObject hurt = Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, hurtNumBark, Quaternion.identity, null);
                    hurt.GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_DDZ);
        }

        // A hit the boss survives reacts by type: Red lights the RedBodyTF parts, NonHurt does
        // nothing and every other type enters Hurt. A hit that takes HP to 0 or below starts the
        // death.
        if (curHp > 0)
        {
            switch (hurtType)
            {
                case HurtType.Red:
                    for (int i = 0; i < RedBodyTF.Length; i++)
                    {
                        RedBodyTF[i].gameObject.SetActive(true);
                    }
                    break;
                default: 
                    if (hurtType != HurtType.NonHurt)
                    {
                        SetState(StateEnum.Hurt);
                    }
                    break;
            }
        }
        else
        {
            setDead();
        }
    }

    /// <summary>
    /// Starts one run of special attack 1: it notifies ThreePigMgr, counts the run and enters
    /// Attack with skill index 1, which AttackBossShoePig picks up.
    /// </summary>
    public void SetSpecialAttack1()
    {
        threePigMgr.SetSpecialAttack(0);
        mSpecialAttack1Time++;
        curAttackI = 1;
        SetState(StateEnum.Attack);
    }

    public void SetSpecialAttack2()
    {
        threePigMgr.SetSpecialAttack(1);
        mSpecialAttack2Time++;
        curAttackI = 2;
        SetState(StateEnum.Attack);
    }

    /// <summary>
    /// If this is not called, the earlier draw is used; that is 0 at first, which ends the sequence
    /// after one run.
    /// </summary>
    public void SetSpecialAttack2Times()
    {
        speciaAttack2Time = UnityEngine.Random.Range(specialAttack2Min, specialAttack2Max);
    }
    
    /// <summary>
    /// Called by AttackBossShoePig when a run of special attack 1 finishes. While fewer than
    /// specialAttack1Time runs are done, it schedules the next run after specialAttack1Interval.
    /// With a limit of 3, runs 1 and 2 each schedule another, and run 3 ends the sequence through
    /// ThreePigMgr.
    /// </summary>
    public void SetOverSpecialAttack1()
    {
        SetState(StateEnum.Idle);
        if(mSpecialAttack1Time < specialAttack1Time)
        {
            Tool.SetCoroutine(this, ()=> {
                SetSpecialAttack1();
            }, specialAttack1Interval);
        }
        else
        {
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    /// <summary>
    /// Same loop for special attack 2, bounded by the drawn speciaAttack2Time.
    /// </summary>
    public void SetOverSpecialAttack2()
    {
        SetState(StateEnum.Idle);
        if (mSpecialAttack2Time < speciaAttack2Time)
        {
            Tool.SetCoroutine(this, ()=> {
                SetSpecialAttack2();
            }, specialAttack2Interval);
        }
        else
        {
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    
    /// <summary>
    /// DeadBossShoePig calls this on every frame after the death clip ends. The car's active flag
    /// makes the body run only once: it hides the car, shows the death effect and plays the escape
    /// sound 2 seconds later.
    /// </summary>
    public void SetOverDead()
    {
        if (carAni.gameObject.activeSelf)
        {
            carAni.gameObject.SetActive(false);
            if (deadEffect)
            {
                deadEffect.SetActive(true);
            }
            Tool.SetCoroutine(this, ()=> {
                SoundEffectMgr.self.SetPlayEffectAC(escapeAudio);
            }, 2);
        }
    }

    /// <summary>
    /// Called by LandEscape when its timer runs out; it takes the boss out of play and undoes the
    /// boss count added on enable.
    /// </summary>
    public void SetOverEscape()
    {
        gameObject.SetActive(false);
        Data.self.curAttackBossNum--;

        Data.self.curGroundEnemyBionts.Remove(this);
        // In endless mode or chapter index 24, the camera is released and player control is given
        // back here.
        if (Data.self.endlessMode || Data.self.selectChapterI == 24)
        {
            CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
            Player.self.IsDisControl = false;
        }
    }

    public override void GetAttackI()
    {

    }
    /// <summary>
    /// Shows prompts only for chapter index 0, and not in endless or direct-start mode. Below 90%
    /// HP a tank trial panel opens unless the player already uses role index 5, and at 30% or below
    /// the skill tutorial opens. Each prompt fires once per enable; with maxHp 1000 they trigger at
    /// 900 and 300 HP.
    /// </summary>
    private void SetTeach()
    {
        if(Data.self.endlessMode || Data.self.isDirectStart)
        {
            return;
        }

        if (Data.self.selectChapterI == 0)
        {
            if(Data.self.curPlayerI != 5 && curHp * 1.0f / maxHp <= 0.9f && !IsUseRobotTank)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5);
                IsUseRobotTank = true;
            }
            if(curHp * 1.0f / maxHp <= 0.3f && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Tank1_Skill, GamePanel.self.playerSkillBtn[0].transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }

    /// <summary>
    /// Tornadoes never pull this boss in.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}
