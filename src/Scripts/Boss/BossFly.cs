/*
 * Runs a two-phase boss. It starts grounded and invincible with its wheels out, walks in, and
 * takes hits until its health fraction drops below MoveToSkyOnHp. It then taunts and passes
 * through the gas and lift-off states, and comes back through SetBossFlyInSky(true) as a flying
 * target. Every change goes through SetState, and each animator StateMachineBehaviour reads this
 * component's public fields (curStateType, curHappyI, BeFlyInSky, DeadReadyLoops and others) to
 * decide when its clip ends and which state comes next. At zero health the boss enters DeadReady,
 * whose behaviour finally calls SetDead. Flags and lists on Data.self record whether the boss
 * counts as a ground or a sky enemy.
 */
using System;
using UnityEngine;
using DG.Tweening;
using AttributeTool;

public class BossFly : ObjectBase
{
    public GameObject BossCamera;
    public Transform shootTargetPoint;
    public float HurtAniDelayTime = 0f;
    public GameObject SkyGasAniObj;
    public Transform SkyGasAniPos;
    public float GasAniLoops;
    /// <summary>
    /// Compared with curHp / maxHp as a float: with 0.5 and maxHp 1000, a hit that leaves 499 hp
    /// starts the taunt and sky phase, while 500 does not.
    /// </summary>
    [Range(0f, 1f)]
    public float MoveToSkyOnHp = 0.5f;      //飞到血量还剩百分之多少飞入天空
    public GameObject bossEscapeCamera;
    /// <summary>
    /// The escape behaviour reads this to time its clip and sets it to null when that clip
    /// finishes; OnInit also hides and clears it.
    /// </summary>
    [NonSerialized]public Animator bossEscapeCameraAni;
    /// <summary>
    /// OnInit hides the arms and legs and shows the wheels, and SetBossFlyInSky(true) does the
    /// reverse; HideArmAndLeg skips null entries.
    /// </summary>
    public GameObject[] ArmTFs;
    public GameObject[] LegTFs;
    public GameObject[] WheelTFs;
    public AudioClip GasAudioClip;
    public Renderer faceRenderer;
    /// <summary>
    /// SetFace indexes this array by the integer value of FaceType, so its order must follow that
    /// enum's order.
    /// </summary>
    public Texture[] FaceTextures;
    public AnimatorEvent gasEvent;
    /// <summary>
    /// 死亡移动
    /// </summary>
    public Vector3 DeadMoveDistance;
    public float DeadMoveTime;
    /// <summary>
    /// Used as the normalized-time threshold for the DeadReady2 clip, so 3 lets that clip play
    /// three times before DeadReady3.
    /// </summary>
    public int DeadReadyLoops = 1;
    public Transform EscapeEffectTF;
    public GameObject EscapeEffectAni;
    [NonSerialized]
    public int curChapterBossHpOfOne;
    [NonSerialized]
    public bool BeFlyInSky;
    /// <summary>
    /// Counts down in UpdateLogic. A new Hurt clip can start only once it reaches zero, and
    /// starting one reloads it from HurtAniDelayTime.
    /// </summary>
    private float hurtDelayTime;
    public GameObject AttackBackThrowAni;
    /// <summary>
    /// Gates UpdateLogic. It is false from OnInit until SetBossFlyInSky enables it, and false again
    /// during the delay before the sky entry.
    /// </summary>
    private bool BeCanControl;
    public NormalSkill[] attacks;
    [NonSerialized]
    public bool beProvacation = false;
    [CNName("试用飞机")]
    public float tryPlanePercent = 0.8f;
    [CNName("试用技能")]
    public float trySkillPercent = 0.5f;
    /// <summary>
    /// One-shot flags for the two prompts; OnInit resets them, so each prompt can open once per
    /// initialisation.
    /// </summary>
    private bool isUseRobotPlane;
    private bool IsTeachSkill = false;

    /// <summary>
    /// Resets every flag and counter that the phases and behaviours read, and sets the grounded,
    /// invincible, wheels-out pose facing 180 degrees, so an initialised boss always starts from
    /// the ground phase.
    /// </summary>
    protected override void OnInit()
    {
        BeFlyInSky = false;
        myRigidbody.useGravity = true;
        BeInvincible = true;
        curChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[0].BossHpOfOne;
        // Logs when curHp divided by the per-bar value reaches 98, meaning the configured bar size
        // is small for this boss's health.
        if (curHp / curChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        HideArmAndLeg(true);
        myTF.eulerAngles = new Vector3(0, 180, 0);
        myTF.localScale = new Vector3(1, 1, 1);
        BeCanControl = false;
        isUseRobotPlane = false;
        IsTeachSkill = false;
        if (bossEscapeCameraAni != null)
            bossEscapeCameraAni.gameObject.SetActive(false);
        bossEscapeCameraAni = null;
        beProvacation = false;
        SkyGasAniObj.SetActive(false);
        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_LJT);
        if (AttackBackThrowAni)
        {
            AttackBackThrowAni.SetActive(false);
        }
        myTFWidth = 5;
        curAttackI = 0;
        curHappyI = 0;
        curStartI = 0;
    }
    protected override void OnDispose()
    {
        BeFlyInSky = false;

        // The boss count drops by one, then is restored if the boss is still in the ground list,
        // from which it is removed. The net effect is no change for a grounded boss and one less
        // otherwise.
        Data.self.curAttackBossNum--;
        if (Data.self.curGroundEnemyBionts.Contains(this))
        {
            Data.self.curAttackBossNum++;
            Data.self.curGroundEnemyBionts.Remove(this);
        }
        parentCreate.RemoveBiontCreated(this);
        // Kills running transform tweens, including the endless spin that SetDead starts.
        myTF.DOKill();
        Data.self.curSkyEnemyBionts.Remove(this);
    }
    /// <summary>
    /// 隐藏胳膊和腿
    /// </summary>
    /// <param name="behide"></param>
    public void HideArmAndLeg(bool behide)
    {
        for (int i = 0; i < ArmTFs.Length; i++)
        {
            if (ArmTFs[i])
                ArmTFs[i].SetActive(!behide);
        } 
        for (int i = 0; i < LegTFs.Length; i++)
        {
            if (LegTFs[i])
                LegTFs[i].SetActive(!behide);
        } 
        for (int i = 0; i < WheelTFs.Length; i++)
        {
            if (WheelTFs[i])
                WheelTFs[i].SetActive(behide);
        }
    }

    protected override void UpdateLogic()
    {
        // While control is off, the hurt cooldown stays frozen.
        if (!BeCanControl)
            return;
        hurtDelayTime -= Tool.deltaTime;
    }
    /// <summary>
    /// 设置是否在空中
    /// </summary>
    /// <param name="beInSky"></param>
    public void SetBossFlyInSky(bool beInSky)
    {
        // Sky entry: buttons and the fly control are locked, the path stops, and the boss becomes
        // damageable without gravity. Control, the sky music and FlyMoveIn wait for the callback
        // passed to Tool.SetCoroutine with delay argument 2.
        if (beInSky)
        {
            BeCanControl = false;
            Data.self.beBtnDisable = true;
            BeFlyInSky = true;
            BeInvincible = false;
            myRigidbody.useGravity = false;
            movePathControl.SetStop(true);
            FollowC.self.SetFlyControl(false);
            HideArmAndLeg(false);
            if (!Data.self.isDirectStart)
                GamePanel.self.SetFlyBossComeWarn();
            // The Contains check keeps repeated calls from adding the boss to the sky list twice.
            if (!Data.self.curSkyEnemyBionts.Contains(this))
                Data.self.curSkyEnemyBionts.Add(this);
            Tool.SetCoroutine(this, () => {
                BeCanControl = true;
                SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_SkyBoss);
                SetState(StateEnum.FlyMoveIn);
            }, 2);
        }
        else
        {
            // The grounded branch counts the boss as a ground enemy and starts the walk-in Move
            // state at once.
            Data.self.curAttackBossNum++;
            Data.self.curGroundEnemyBionts.Add(this);
            BeFlyInSky = false;
            SetState(StateEnum.Move);
            BeCanControl = true;
        }
    }

    #region 动画状态

    protected override void SubSetAnim()
    {
        SetFace();
    }
    /// <summary>
    /// Entry point for path events. It stores index in the counter that matches the state, so the
    /// behaviours pick the matching clip or sound; for example, Happy with index 1 makes
    /// HappyBossFly play happyACs[1].
    /// </summary>
    public void PathControl(StateEnum state, int index)
    {
        // While the fly-skill tutorial is showing, AttackStart is turned into Happy, so the boss
        // only celebrates and does not attack.
        if (!Data.self.isDirectStart && GamePanel.self.beTeachFlySkill)
        {
            if (state == StateEnum.AttackStart)
                state = StateEnum.Happy;
        }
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
    #endregion

    #region 接受伤害
    /// <summary>
    /// 接受伤害
    /// </summary>
    /// <param name="attack">伤害</param>
    /// <param name="force">方向</param>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits are dropped while the boss is dead, invincible or taunting; OnInit sets it
        // invincible, so grounded hits count only after something clears that flag.
        if (isDead || BeInvincible || curStateType == StateEnum.Provocation)
            return;
        UpdateHpNum(-attack);
        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, curChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_LJT);
        // This check comes first and returns, so on the hit that crosses the threshold the hurt
        // and death steps below do not run, even if health reached zero.
        if (curHp * 1f / maxHp < MoveToSkyOnHp && !BeFlyInSky)
        {
            Data.self.beBtnDisable = true;
            FollowC.self.IsStandBy = true;
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJProvocation);
            beProvacation = true;
            BeInvincible = true;
            FollowC.self.existShootBiont = null;
            FollowC.self.SetState(FollowC.StateEnum.Stand);
            SetState(StateEnum.Provocation);
            return;
        }
        // The hurt clip restarts only after the cooldown ends and never over an attack, happy or
        // hurt state, so attack sequences are not cut off.
        if (hurtDelayTime <= 0 && curStateType != StateEnum.Attack && curStateType != StateEnum.AttackStart && curStateType != StateEnum.AttackEnd && curStateType != StateEnum.Happy && curStateType != StateEnum.Hurt)
        {
            hurtDelayTime = HurtAniDelayTime;
            SetState(StateEnum.Hurt);
            SoundEffectMgr.self.SetPlayEffectAC(HurtAudioClip);
        }
        // Runs even when the hurt clip was skipped. Setting isDead first makes any later hit
        // return at the guard.
        if (curHp <= 0)
        {
            isDead = true;
            SetState(StateEnum.DeadReady);
            AdjustDeadPos();
            Data.self.beBtnDisable = true;
            FollowC.self.SetCanShoot(false);
            FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Idle);
        }
        // Tutorial prompts depend on the health fraction after this hit, so they are checked on
        // every sky hit.
        if (BeFlyInSky)
            SetTeach();
    }
    private void AdjustDeadPos()
    {
        // Moves the boss to the camera's vertical middle at the boss's depth. If corners 0 and 2
        // have y 20 and 0 and the collider centre y is 2, the target y is 10 - 2 - 8 = 0. x and z
        // are kept.
        Vector3[] corners = Tool.GetCorners(Camera.main, distanceCamera);
        Vector3 tagetV3 = new Vector3(myTF.position.x, corners[2].y + (corners[0].y - corners[2].y) / 2f - capsuleColliderCenterV3.y-8, myTF.position.z);
        myTF.DOMove(tagetV3, 1f);
    }

    private void CheckAllEnemyDead()
    {
        // Any sky enemy that is neither dead nor tracked is killed with the boss, so the sky phase
        // ends together.
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            if (!Data.self.curSkyEnemyBionts[i].isDead && !Data.self.curSkyEnemyBionts[i].BeTrackered)
            {
                ObjectBase target = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
                if (target)
                    target.SetDead();
            }
        }
    }

    #endregion

    #region 死亡
    public override void SetDead()
    {
        // Shrinks to 0.1 and moves by DeadMoveDistance over DeadMoveTime while spinning on x every
        // 0.2 s without end; the object is deactivated when the move completes.
        SetState(StateEnum.Dead);
        myTF.DOScale(0.1f, DeadMoveTime);
        myTF.DORotate(new Vector3(360, 0, 0), 0.2f).SetLoops(-1);
        myTF.DOMove(myTF.position + DeadMoveDistance, DeadMoveTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);

        CheckAllEnemyDead();
    }
    #endregion

    #region 状态改变
    /// <summary>
    /// 设置表情
    /// </summary>
    void SetFace()
    {
        if (faceRenderer == null)
            return;
        // States without a case, such as Idle or Move, keep the Nomal face.
        FaceType faceType = FaceType.Nomal;
        switch (curStateType)
        {
            case StateEnum.Attack:
                faceType = FaceType.Attack;
                break;
            case StateEnum.Hurt:
                faceType = FaceType.Hurt;
                break;
            case StateEnum.SkyIdle:
                faceType = FaceType.Idle;
                break;
            case StateEnum.Provocation:
                faceType = FaceType.Provocation;
                break;
            case StateEnum.LandGas:
                faceType = FaceType.Deformation1;
                break;
            case StateEnum.SkyGas:
                faceType = FaceType.Deformation2;
                break;
            case StateEnum.DeadReady:
            case StateEnum.Dead:
                faceType = FaceType.DeadReady;
                break;
        }
        // Changes the texture of this renderer's own material instance, so the face of other
        // objects using the same material is left alone.
        faceRenderer.material.mainTexture = FaceTextures[(int)faceType];
    }
    /// <summary>
    /// 设置逃跑
    /// </summary>
    public void SetShowEscapeEffect(bool beShow)
    {
        if (FlyShootModel.self.BrackGroundCamera)
            FlyShootModel.self.BrackGroundCamera.SetActive(beShow);
        if (beShow)
        {
            // The effect is spawned only while the holder has no children, so repeated shows reuse
            // the first instance.
            if (EscapeEffectTF.childCount == 0 && EscapeEffectAni)
                Data.self.objectPool.SetSpawn(EscapeEffectAni, EscapeEffectTF.gameObject.transform.position, Quaternion.identity, EscapeEffectTF.transform, true);
        }
        EscapeEffectTF.gameObject.SetActive(beShow);
    }

    /// <summary>
    /// 出现教学
    /// </summary>
    private void SetTeach()
    {
        // Skipped in direct-start and endless modes. Only chapter index 2 has prompts, and each
        // one opens at most once because its flag is reset only in OnInit.
        if (Data.self.isDirectStart)
            return;
        if (Data.self.endlessMode)
            return;
        if (Data.self.selectChapterI == 2)
        {
            // The plane trial is offered only when the current follower index is not 4.
            if (Data.self.curFollowCI != 4 && curHp * 1f / maxHp <= tryPlanePercent && !isUseRobotPlane)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 5);
                isUseRobotPlane = true;
            }
            if (curHp * 1f / maxHp <= trySkillPercent && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_FlyModelSkill, GamePanel.self.playerSkillBtn[ 2 ].transform,Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }
    #endregion

    public override Vector3 GetDamagePosition(Vector3 damagePos)
    {
        // Clamps y between bodyCenterV3.y - height/2 and bodyCenterV3.y + height/2 + radius, pins
        // z half a radius in front of the centre, and shifts x by 5. With a centre y of 10, height
        // 8 and radius 2, a hit at y 20 becomes 16.
        float topPos = bodyCenterV3.y - thisCapsuleCollider.height / 2f;
        float buttomPos = bodyCenterV3.y + thisCapsuleCollider.height / 2f;
        if (damagePos.y > buttomPos + thisCapsuleCollider.radius)
            damagePos.y = buttomPos + thisCapsuleCollider.radius;
        else if (damagePos.y < topPos)
            damagePos.y = topPos;
        damagePos.z = bodyCenterV3.z - thisCapsuleCollider.radius / 2;
        damagePos.x = damagePos.x + 5;
        return damagePos;
    }

    public override bool GetIsCanUpdate()
    {
        // True only while the boss is in Attack and the animator is on the clip named after
        // curAttackI; for example, 2 needs "Attack2".
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
}
