/*
 * A boss enemy that, when enabled, registers itself as an attacking boss and shows the boss
 * camera. It looks up its per-segment HP for the selected chapter, reveals all body parts and
 * locks player, follower and button input while it enters invincible. Hits lower curHp, spawn
 * floating damage numbers and refresh the boss HP bar. At zero HP a timed death-effect sequence
 * hides the body, then either hands over to ShowRobotPre or deactivates the object. IdleBoss0_0
 * starts an attack whenever attackCD runs out and counts it in curAttackTimes, and GetAttackI uses
 * that count to cycle through attackConfigs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss0_0 : Enemy {


    /// <summary>
    /// Half-width of the random Y offset for floating damage numbers around bodyCenterV3; with 2,
    /// numbers land between y-2 and y+2. HurtNumZ does the same along Z.
    /// </summary>
    public float HurtNumY = 2;
    public float HurtNumZ = 2;
    

    public BossType bossType;

    public Transform BossCamera;

    public AttackConfig[] attackConfigs;

    //active或deactive全部身体部位
    public Transform[] BodyTF;

    //动画控制
    public Animator GuangTouQiangAnimator;
    /// <summary>
    /// HP of one segment of the boss bar for this bossType in the selected chapter; it keeps its
    /// previous value when no BossHpConfigues entry matches.
    /// </summary>
    int CurChapterBossHpOfOne;
    /// <summary>
    /// Attacks made with the current attack config; IdleBoss0_0 increments it before each Attack
    /// state, and GetAttackI resets it when the config changes.
    /// </summary>
    [System.NonSerialized]
    public int curAttackTimes;
    /// <summary>
    /// When set, death keeps the object active, leaves curAttackBossNum unchanged and moves to
    /// ShowRobotPre with player control locked.
    /// </summary>
    public bool IsHaveBigBoss;
	public AudioClip WalkAudioClip;
    protected override void SubOnEnable()
    {
        Data.self.curAttackBossNum++;
        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Integer division gives the number of bar segments; for example, 10000 HP with 100 per
        // segment gives 100 and logs the warning.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        //恢复全部boss部位的显示
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(true);
        }

        
        // SetReceiveAttack ignores every hit while this is set.
        BeInvincible = true;
        curAttackTimes = 0;
        Player.self.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;

        if(!Data.self.isDirectStart)
        {
            
        GamePanel.self.showBossHp(curHp,CurChapterBossHpOfOne,maxHp,ChapterBossEnum.Boss_GTPHW);
        }
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0);
        curStateType = StateEnum.Enter;

    }

    // 遭受攻击
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0.0f, bool isSetDeadLine = false) {
        if (curHp <= 0 || attack<= 0 || BeInvincible) {
            return;
        }

        curHp -= attack;

        // Hits of 9999 or more still lower HP and refresh the bar, but spawn no floating number.
        if (attack < 9999) {
            // 显示伤害数值
            Vector3 targetPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
            if(!Data.self.isDirectStart){
            if (isCrit) {

                Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, targetPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            }
            else {
                Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, targetPos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            }

            }
        }




        if(!Data.self.isDirectStart){
        GamePanel.self.showBossHp(curHp,CurChapterBossHpOfOne,maxHp,ChapterBossEnum.Boss_GTPHW);
        }
        if (curHp <= 0) {
            setDead();
        }



    }

    protected override void setDead() {
		if (isDead) {
			return;
		}
        if(!IsHaveBigBoss)
        {
        Data.self.curAttackBossNum--;

        }

        SetState(StateEnum.Idle);
        Data.self.curGroundEnemyBionts.Remove(this);
        StartCoroutine(StartDead());
    }

    protected override IEnumerator StartDead () {



		// Effects play one after another, each waiting its EffectCD, so the body hides only after
		// the sum of all delays. An entry without effectPointTF spawns at bodyCenterV3.
		for (int i = 0; i < _Dead.Length; i++) {
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF==null?bodyCenterV3:_Dead[i].effectPointTF.position, Quaternion.identity);
			if (_Dead[i].effectAC != null) {
				SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
			}


            yield return new WaitForSeconds(_Dead[i].EffectCD);
            
        }

        //隐藏掉身体部分
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(false);
        }
        if (IsHaveBigBoss)
        {
            SetState(StateEnum.ShowRobotPre);
            Player.self.IsDisControl = true;
        }
        else
        {
            gameObject.SetActive(false);
        }
        isDead= true;

    }

    public override void GetAttackI()
    {
        // Example: with repeatTimes 3, the third attack advances curAttackI, wrapping to 0 past
        // the last config, and then waits the new skill's skillCd. Earlier repeats wait
        // repeatInternal. attacks and attackConfigs share the curAttackI index.
        if (curAttackTimes>=attackConfigs[curAttackI].repeatTimes)
        {
            curAttackI++;
            if (curAttackI>= attackConfigs.Length)
            {
                curAttackI = 0;
            }
            curAttackTimes = 0;
            attackCD = attacks[curAttackI].skillCd;
        }
        else
        {
            attackCD = attackConfigs[curAttackI].repeatInternal;
        }
    }

    // 是否可以被吸附
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}

public class EnterBoss0_0 : StateMachineBehaviour
{
    Boss0_0 target;
    
    public AudioClip QianggeCome;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // The Boss0_0 sits on the animator's parent; it is cached after the first lookup.
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }
        target.GuangTouQiangAnimator.Play("Start");
        SoundEffectMgr.self.SetPlayEffectAC(QianggeCome);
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

        // normalizedTime reaches 1 once the Enter clip has played through a single time.
        if (stateInfo.normalizedTime >= 1)
        {

            target.SetState(Enemy.StateEnum.Walk); 
        }
    }
}

public class IdleBoss0_0 : StateMachineBehaviour
{
    Boss0_0 target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss0_0>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle)
        {
            return;
        }

        if (target.curHp <= 0)
        {
            return;
        }

        if (target.attackCD<=0)
        {
            // The attack is counted before switching to Attack, so the count already includes the
            // attack now starting.
            target.curAttackTimes++;
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
