/*
 * Boss0_1 is a boss Enemy that cycles through its attacks as attackConfigs sets them, and
 * AttackBoss0_1 is the animator state that runs one attack. GetAttackI picks the next index and
 * cooldown and lights that attack's signs. When Idle hands over to Attack, AttackBoss0_1 activates
 * the matching NormalSkill, turns the signs off and returns to Idle once the skill object is
 * inactive. Damage updates the boss HP display and floating numbers, and empty HP leads to a
 * delayed death with staged effects. In chapter 0 it also opens a try-role panel and a skill
 * tutorial at HP thresholds.
 */
using UnityEngine;
using System.Collections;
using ECST;
using System;

public class AttackBoss0_1 : StateMachineBehaviour
{
    private Boss0_1 target;
    private NormalSkill attack;

    //OnStateEnter 是当状态机开始过渡到状态时调用的.  
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Cached from the parent because the Animator lives on a child object.
        if (target == null) target = animator.transform.parent.GetComponent<Boss0_1>();
		attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);
        // GetAttackI lit the signs for this same curAttackI, so they are switched off here.
        target.SetAttackSign(false);
        // Attack 3 hides BigDaoDanTF while it runs, and OnStateExit shows it again.
        if (target.curAttackI == 3) target.BigDaoDanTF.gameObject.SetActive(false);
        // The Happy reaction plays for attack 0, and for attack 2 once the follower has died.
        if (target.curAttackI == 0 || (target.curAttackI == 2 && target.isFollowCAlreadDead)) target.GuangTouQiangAnimator.Play("Happy");
    }

    //OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (target == null)
            OnStateEnter(animator, stateInfo, layerIndex);
        else
        {
			if (target.curStateType != Enemy.StateEnum.Attack) return;
			// Only the state named after the current index is handled, such as Attack2 for
			// curAttackI 2, so other states in a transition do nothing here.
			if (!stateInfo.IsName("Attack" + target.curAttackI)) return;
            if (animator.speed > 0) animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
			if (!attack.gameObject.activeSelf)
			{
                animator.speed = 1;
				target.SetState(Enemy.StateEnum.Idle);
			}
		}
	}
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Leaving a state that doesn't match the current attack resets the AttackI parameter to
		// -1, and leaving the matching one hides the skill and shows BigDaoDanTF again.
		if (!stateInfo.IsName("Attack" + target.curAttackI)) animator.SetInteger("AttackI", -1);
		else
		{
			if (attack.gameObject.activeSelf) attack.gameObject.SetActive(false);
			target.BigDaoDanTF.gameObject.SetActive(true);
		}
	}
}

public class Boss0_1 : Enemy
{
    [System.Serializable]
    public class AttackSign
    {
        public Transform[] LightSign;
    }
    /// <summary>
    /// Indexed by curAttackI, with one set of lights for each attack.
    /// </summary>
    public AttackSign[] attackSigns;
    #region AttackSigns
    public BossType bossType;
	public Transform MyBodyTF;
    public Transform BigDaoDanTF;

    private bool isCanBeAttack;
    /// <summary>
    /// Taken from the chapter's BossHpConfigues entry for bossType and passed to the boss HP
    /// display.
    /// </summary>
    private int CurChapterBossHpOfOne;
    #endregion
    public AudioClip BigDaoDanTip;
	public AudioClip[] QianggeFaile;
	public Animator GuangTouQiangAnimator;
	public float CameraSetDeepth;
	public float CameraSetWide;
    public float CameraSetHeigh;
	[NonSerialized]
	public int curAttackTimes;
	[NonSerialized]
	public bool isFollowCAlreadDead;
	public AttackConfig[] attackConfigs;
	
	/// <summary>
	/// Cooldown used after the last attack config, before the cycle restarts at index 0.
	/// </summary>
	public float loopAttackInterval;
    private bool IsUseRobotTank;
    private bool IsTeachSkill;
    public float HurtNumY = 2;
    public float HurtNumZ = 2;

    #region ObjectBase
    //物体默认启用时执行的方法，有些物体被放入对象池，在被唤醒时执行
    protected override void SubOnEnable()
	{
        // The boss takes no damage during its entrance, and EnterBoss0_1 clears this when the
        // Enter clip ends.
        BeInvincible = true;
        IsUseRobotTank = false;
        IsTeachSkill = false;
        MyBodyTF.gameObject.SetActive(true);
        // The first entry whose bossType matches is used.
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++) {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Uses integer division: curHp 10000 with 100 per unit gives 100, so the message is
        // logged.
        if (curHp / CurChapterBossHpOfOne >= 98) Debug.Log("BossHpConfigues设置的太小了");
        curAttackTimes = 0;
        curAttackI = 0;
        // The camera's z offset is the camera-to-player z distance minus 13.
        CameraMgr.self.SetCameraMove(false, CameraSetDeepth, CameraSetHeigh, CameraMgr.self.myTF.position.z - Player.self.myTF.position.z - 13, 0.5f);
		// The follower and the buttons stay inactive until EnterBoss0_1 finishes the entrance.
		if (FollowC.self) FollowC.self.IsStandBy = true;
        Data.self.beBtnDisable = true;
        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_GTPHW);
    }
	//设置敌人到场状态
	public override void SetComeState()
	{
		// Layer -1 and time 0 restart the Enter clip from its beginning, and EnterBoss0_1 runs the
		// entrance from there.
		myAnimator.Play("Enter", -1, 0);
		curStateType = StateEnum.Enter;
	}

	//接收攻击
	public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
	{
        // Hits are ignored when HP is already gone, when damage is not positive or while
        // invincible. The HP check also keeps a second death from being scheduled.
        if (curHp <= 0 || attack <= 0 || BeInvincible) return;
        curHp -= attack;
        // Hits of 9999 or more still lower HP but show no number.
        if (attack < 9999)
        {
            // The number appears at the body centre, shifted at random by up to HurtNumY
            // vertically and HurtNumZ along z.
            Vector3 HurtNumPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, HurtNumPos).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, HurtNumPos).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }
        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_GTPHW);
        if (curHp <= 0)
        {
            GuangTouQiangAnimator.Play("Angry");
            // Tool.SetCoroutine runs setDead after a delay of 1, once the Angry reaction has
            // started.
            Tool.SetCoroutine(this, delegate { setDead(); }, 1);
            return;
        }
	}
    //血量为0时执行的方法
    protected override void setDead()
    {
		// Keeps the death sequence from running twice.
		if (isDead) return;
		isDead = true;
		SetState(StateEnum.Dead);
		// Plays a random clip from QianggeFaile, if any are set.
		if (QianggeFaile.Length > 0) SoundEffectMgr.self.SetPlayEffectAC(QianggeFaile[UnityEngine.Random.Range(0, QianggeFaile.Length)]);
	}

	//当死亡时执行的方法
	protected override IEnumerator StartDead()
	{
		for (int i = 0; i < _Dead.Length; i++)
		{
			// Each effect spawns at its own point, or at the body centre when none is set.
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position);
			if (_Dead[i].effectAC != null) SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
			if (_Dead[i].isShakeCamera) CameraMgr.self.shakeScreen(ShakeType.shakeType1);
			if (i == _Dead.Length - 1) MyBodyTF.gameObject.SetActive(false);//最后一个特效就让自己消失
			// The wait also follows the last effect, so cleanup comes EffectCD after the body
			// hides.
			yield return new WaitForSeconds(_Dead[i].EffectCD);
		}
		// Cleanup runs after all effects: boss count, ground enemy list, the all-dead check, then
		// the object turns off.
		Data.self.curAttackBossNum--;
		Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
		gameObject.SetActive(false);
	}
    #endregion
    #region Attack
    protected override void SubUpdate()
    {
        // Stays true once the follower is dead, and changes both attack choice and the Happy
        // reaction.
        if (FollowC.self && FollowC.self.isDead && !isFollowCAlreadDead) isFollowCAlreadDead = true;
        SetTeach();
    }
    public override void GetAttackI()
    {
        // Example: with repeatTimes 2 and curAttackTimes 2 at index 1, the index moves to 2 and
        // the cooldown is attacks[2].skillCd. With curAttackTimes 1 it stays at 1 and the cooldown
        // is repeatInternal.
        if (curAttackTimes >= attackConfigs[curAttackI].repeatTimes)
        {
            curAttackI++;
            curAttackTimes = 0;
            // Past the last config the cycle wraps to 0 and waits loopAttackInterval.
            if (curAttackI >= attackConfigs.Length) { curAttackI = 0; attackCD = loopAttackInterval; }
            else attackCD = attacks[curAttackI].skillCd;
        }
        else
        {
            attackCD = attackConfigs[curAttackI].repeatInternal;
        }
        if (isFollowCAlreadDead)
        {
            // Index 0 becomes 2 and index 1 becomes 3, and the next call reads attackConfigs at
            // the shifted index.
            if (curAttackI == 0 || curAttackI == 1)
            {
                curAttackI += 2;
            }
        }
        // Lights follow the final index, because AttackBoss0_1 turns them off using curAttackI.
        SetAttackSign(true);
        // Attack 3 also plays a warning sound.
        if (curAttackI == 3) SoundEffectMgr.self.SetPlayEffectAC(BigDaoDanTip);
    }
    #endregion

    #region BossMode
    public void SetAttackSign(bool isActive)
    {
        for(int i = 0; i < attackSigns[curAttackI].LightSign.Length; i++)
        {
            attackSigns[curAttackI].LightSign[i].gameObject.SetActive(isActive);
        }
    }
    #endregion
    
    #region Teach
    private void SetTeach()
    {
        // Tutorial prompts appear only in chapter 0 and never on a direct start or in endless
        // mode. Their flags reset in SubOnEnable, so each prompt opens once per activation.
        if (Data.self.isDirectStart) return;
        if (Data.self.endlessMode) return;
        if(Data.self.selectChapterI == 0)
        {
            // HP is measured against baseBlood + bloodAdd × chapter level. With 1000, 100 and
            // level 2 the base is 1200, so the try-role panel opens at 1020 HP unless curPlayerI
            // is 5.
            if (Data.self.curPlayerI != 5 && curHp * 1f / (this.baseBlood + this.bloodAdd * Data.self.GetChapterLv()) <= 0.85f && !IsUseRobotTank)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5, false, false, null);
                IsUseRobotTank = true;
            }
            // At 20%, which is 240 HP in the same example, the tank skill tutorial opens at the
            // first skill button.
            if (curHp * 1f / (this.baseBlood + this.bloodAdd * Data.self.GetChapterLv()) <= 0.2f && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Tank1_Skill, GamePanel.self.playerSkillBtn[0].transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }
    #endregion
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        // Tornado pulling never applies to this boss.
        return false;
    }

}
