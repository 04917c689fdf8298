/*
 * A breakable cage that holds a Squirrel. Enabling it sets hp from the chapter level, registers it
 * in Data.self.curCages and the attacked-enemy count, and starts the "Up" clip after
 * delayAnimator. Update keeps the hp bar and body centre current and makes the cage hittable once
 * "Up" ends. A lethal hit in SetReceiveAttack plays "Dead" and drops the squirrel, which later
 * calls SetPlayBom and SetSaved back. When "Dead" ends outside player skill states, Update counts
 * the smash, may declare the win, and after delayHide hides parts and unregisters through
 * DeadToDo.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cage : Biont
{
    public int baseBlood;
    public int bloodAdd;
    public ShowHpBar myShowHpBar;
    public Transform shootTargetPoint;
    private Vector3 capsuleColliderCenterV3;
    public float bodyWidth;
    private Animator animator;
    private AnimatorStateInfo stateInfo;
    private Squirrel squirrel;
    public float delayAnimator;
    public GameObject[] hides;
    public float delayHide;
    private bool isCount;
    public GameObject struggleEffect;
    public AudioClip struggleAC;

    public AudioClip bomAC;

    public GameObject saveEffect;
    public AudioClip saveAC;

    private void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        // The collider centre is scaled by the x scale alone, so the offset added in Update
        // matches world size only under uniform scale.
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        myTFWidth = bodyWidth;
        // The cage stays invincible until Update sees the "Up" clip finish.
        BeInvincible = true;

        if (struggleEffect)
        {
            struggleEffect.SetActive(false);
        }

        if (saveEffect)
        {
            saveEffect.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // Example: baseBlood 100, bloodAdd 20 and chapter level 3 give maxHp 160.
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;
        isDead = false;
        isCount = false;
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.OnInit(this, maxHp);
        }
        // The count goes up once per enable and down once in DeadToDo.
        Data.self.curAttakEnemyNum++;
        // The Contains check keeps the list free of duplicates if the cage is enabled again while
        // still listed.
        if (!Data.self.curCages.Contains(this))
        {
            Data.self.curCages.Add(this);
        }
        Tool.SetCoroutine(Data.self, () =>
        {
            animator.Play("Up", -1, 0f);
        }, delayAnimator);
        squirrel = GetComponentInChildren<Squirrel>();
    }

    /// <summary>
    /// Final cleanup, run after the hide delay: it undoes the registration made in OnEnable and
    /// tells the creator the cage is gone.
    /// </summary>
    private void DeadToDo()
    {
        isDead = true;
        Data.self.curAttakEnemyNum--;
        if (Data.self.curCages.Contains(this))
        {
            Data.self.curCages.Remove(this);
        }
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.SetDispose();
        }
        parentCreate.RemoveBiontCreated(this);
    }

    private void Update()
    {
        // isCount is set when the Dead clip is handled, so the smash is counted and scheduled
        // once, and all later updates are skipped.
        if (isCount) return;

        if (myTF)
        {
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        }
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.UpdateBloodBar();
        }
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // The end of "Up" is the moment the cage becomes hittable, starts its struggle effect and
        // sound, and moves to the "Normal" clip.
        if (stateInfo.IsName("Up") && stateInfo.normalizedTime >= 1)
        {
            if (struggleEffect)
            {
                struggleEffect.SetActive(true);
            }

            if (struggleAC)
            {
                SoundEffectMgr.self.SetPlaySpeakAC(struggleAC);
            }

            BeInvincible = false;
            animator.Play("Normal", -1, 0f);
        }

        // While the player is in SkillPre, Skill or SkillEnd the outcome waits; the test runs
        // again every frame, so it fires on the first frame after the skill ends.
        if (stateInfo.IsName("Dead") && stateInfo.normalizedTime >= 1 &&
            Player.self.curStateType != Player.StateEnum.Skill && 
            Player.self.curStateType != Player.StateEnum.SkillPre &&
            Player.self.curStateType != Player.StateEnum.SkillEnd
            )
        {
            isCount = true;
            Tool.SetCoroutine(this, () =>
            {
                for (var i = 0; i < hides.Length; i++)
                {
                    hides[i].SetActive(false);
                }
                DeadToDo();
            }, delayHide);
            // The equality test makes the win trigger only on the exact cage count that the
            // selected chapter asks for.
            ChapterMgr.self.CurSmashCageNum++;
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].smashCageNum == ChapterMgr.self.CurSmashCageNum)
            {
                Data.self.isGameWin = true;
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.showGameWin();
                }
                else
                {
                    Debug.Log("胜利了");
                }
            }
        }
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Because && binds tighter than ||, an attack of 9999 or more lifts only the off-camera
        // check; dead or invincible cages still ignore it.
        if (isDead || BeInvincible || !GetBeInCamera() && attack < 9999) return;
        curHp -= attack;
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.ChangeBloodBar();
        }
        if (curHp <= 0)
        {
            // isDead is set at once so further hits are ignored while the Dead clip plays.
            isDead = true;
            if(struggleEffect)
                struggleEffect.SetActive(false);
            animator.Play("Dead", -1, 0f);
            squirrel.SetDown();
        }
    }

    /// <summary>
    /// Squirrel calls this partway through its Rescued clip.
    /// </summary>
    public void SetSaved()
    {
        if (saveEffect)saveEffect.SetActive(true);

        if (saveAC)SoundEffectMgr.self.SetPlayEffectAC(saveAC);
    }

    /// <summary>
    /// Squirrel calls this when it reaches the ground.
    /// </summary>
    public void SetPlayBom()
    {
        if (bomAC)
            SoundEffectMgr.self.SetPlayEffectAC(bomAC);
    }
}
