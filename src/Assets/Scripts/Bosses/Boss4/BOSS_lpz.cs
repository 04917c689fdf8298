/*
 * Enemy subclass for the lpz boss. When enabled, it counts itself as an active boss and turns on
 * its intro camera. It also reads the per-bar HP for its bossType from the selected chapter,
 * becomes invincible, and locks player control and buttons until EnterBOSS_lpz releases them.
 * Damage lowers curHp, shows a floating number and refreshes the boss HP bar. At zero HP the boss
 * enters Dead, and StartDead plays the death effects one after another before disabling the boss.
 * The state behaviours read stayPos, downTargetPos, isInSky and attack3 to pass data between
 * states.
 */
using UnityEngine;
using System.Collections;

public class BOSS_lpz : Enemy
{
    [System.NonSerialized]
    public Vector3 stayPos;
    [System.NonSerialized]
    public Vector3 downTargetPos;

    /// <summary>
    /// Activated by DownBoss_lpz when the fall reaches its target.
    /// </summary>
    public GameObject attack3;
    [System.NonSerialized]
    public bool isInSky;

    public BossType bossType;
    /// <summary>
    /// HP represented by one bar of the boss HP display. It comes from the chapter config entry
    /// whose bossType matches.
    /// </summary>
    private int CurChapterBossHpOfOne;

    public Transform bossCamera;

    /// <summary>
    /// Half-ranges of the random y and z offsets given to floating damage numbers around
    /// bodyCenterV3.
    /// </summary>
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;

    protected override void SubOnEnable()
    {
        Data.self.curAttackBossNum++;

        if(bossCamera) bossCamera.gameObject.SetActive(true);

        Data.self.BeBossComeCamera = true;

        // The first entry with a matching bossType wins, and later duplicates are ignored.
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }

        // This is integer division. For example, curHp 10000 with 100 per bar gives 100, which
        // logs the message.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        isInSky = false;
        BeInvincible = true;
        Player.self.IsDisControl = true;
       
        if (FollowC.self)
            FollowC.self.IsStandBy = true;
        Data.self.beBtnDisable = true;

        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_LPZ);
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0);
        curStateType = StateEnum.Enter;
    }
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits are ignored once HP is gone, when damage is zero or negative, or while invincible,
        // such as during the intro, Roar and Laugh.
        if (curHp <= 0 || attack <= 0 || BeInvincible)
            return;
        curHp -= attack;
        //策划要求，伤害过高时则不显示
        if(attack <9999)
        {
            // The number appears at the body centre, shifted randomly by up to HurtNumY in y and
            // HurtNumZ in z.
            Vector3 pos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                else
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
            }
        }

        if (!Data.self.isDirectStart)
            GamePanel.self.showBossHp(curHp, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.Boss_LPZ);

        // setDead is guarded by isDead, so the Dead state is entered only once.
        if (curHp <= 0)
            setDead();
    }

    protected override void setDead()
    {
        if (isDead)
            return;
        isDead = true;
        SetState(StateEnum.Dead);
    }

    protected override IEnumerator StartDead()
    {
        // Each _Dead entry spawns its effect at its own point or at the body centre, optionally
        // plays a sound and shakes the camera, and then waits EffectCD seconds before the next
        // entry.
        for (int i = 0; i < _Dead.Length; i++)
        {

            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF != null ? _Dead[i].effectPointTF.position : bodyCenterV3, Quaternion.identity);
            if (_Dead[i].effectAC != null)
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            if (_Dead[i].isShakeCamera)
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);

            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }

        // After the last effect, the active boss count drops, the boss leaves the ground-enemy
        // list, Data.setAllEnemyDead runs and the object disables itself.
        Data.self.curAttackBossNum--;

        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
        this.gameObject.SetActive(false);
    }


    protected override void SubUpdate()
    {
        checkMoveAudio();
    }

    #region Audio
    public AudioClip WalkAudioClip;
    private bool isPlaying;
    private float moveAudioLength;
    /// <summary>
    /// Plays the walk clip at most once per 0.8 s. isPlaying blocks repeat calls until
    /// checkMoveAudio has counted moveAudioLength down to zero.
    /// </summary>
    public void playMoveAudio()
    {
        if (isPlaying) return;
        SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
        isPlaying = true;
        moveAudioLength = 0.8f;
    }

    private void checkMoveAudio()
    {
        if (isPlaying)
        {
            if (moveAudioLength <= 0)
            {
                isPlaying = false;
                moveAudioLength = 0;
            }
            else
                moveAudioLength -= Tool.deltaTime;
        }
    }
    #endregion

    // 被吸附
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        // Tornadoes never pull this boss in.
        return false;
    }
}
