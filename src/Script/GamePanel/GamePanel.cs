/*
 * Runs the in-game HUD. Each frame it passes the on-screen joystick and attack button to Player,
 * counts down and draws cooldowns for the player, companion and flying skills, and shows hints for
 * a ready skill or, in the first chapter, for the joystick. OnEnable resets per-run values in
 * Data, shows the buttons that teaching progress allows, opens the start dialog and marks the game
 * as running. OnDisable restores a saved player or companion index and stops the run. Pausing,
 * resuming and returning to the menu mute and restore background and voice volume. SetFlyPanel
 * swaps the normal panel for the flying one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using Common;

public class GamePanel : MonoBehaviour
{
    public const string panelName = "GamePanel";
    /// <summary>
    /// Singleton that Awake sets, or that OpenPanel finds on its first call; the static helpers
    /// read it.
    /// </summary>
    public static GamePanel self;

    public GameObject nomalPanel, flyShootPanel;

    public EventTrigger attackBtn;

    /// <summary>
    /// Set by AttackBtnDown and cleared by AttackBtnUp; Update passes it to Player on each attack
    /// tick.
    /// </summary>
    private bool isAttackBtnDown;

    /// <summary>
    /// Seconds until the next attack tick; it is reset to attackBtnCD after each tick.
    /// </summary>
    private float tempAttackBtnCD;

    public float attackBtnCD = 1;

    /// <summary>
    /// Full cooldown length for each of the current player's skills, filled by GetSkillCD; only
    /// index 0 drives the HUD.
    /// </summary>
    private List<float> playerSkillCD = new List<float>(3);

    /// <summary>
    /// Seconds left on each cooldown, where 0 means ready; the skill methods refuse to fire while
    /// index 0 is not zero.
    /// </summary>
    public List<float> playerSkillIsInCD = new List<float>(3);

    private List<float> followCSkillCD = new List<float>(3);

    public List<float> followCSkillIsInCD = new List<float>(3);

    /// <summary>
    /// The flying skill takes the companion's cooldown lengths but keeps its own countdown.
    /// </summary>
    private List<float> followCFlySkilCD = new List<float>(3);

    public List<float> followCFlyShillIsInCD = new List<float>(3);

    public Image[] playerSkillCDTmImage;

    public Button[] playerSkillBtn;

    public Transform stopPanel, BossComePanel, BossStartPanel;

    public TaskShow taskShow;

    public Joystick joystick;

    public GameDoubleHit gameDoubleHit;

    public GoRight goRightAni;

    public BossHp bossHp;

    public AudioClip BossComeAudio;

    public Transform skillTipAni, backMainMenuTip;

    public GameObject taskTopShow;

    public GameObject pauseObj;

    public TransformBar transformBar;

    [System.NonSerialized]//动态生成的变量
    public bool beTeachFlySkill;
    [System.NonSerialized]//动态生成的变量
    public bool beTeachMove;


    private float minSkillCD;
    /// <summary>
    /// True only when the panel exists and its object is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            // Finds the panel through the UI manager when Awake has not run yet, that is, before
            // the panel was first activated.
            var trans = UiMgr.self.GetPanel(panelName);
            if (trans)
            {
                self = trans.GetComponent<GamePanel>();
            }
        }
        self.gameObject.SetActive(true);
    }

    void Awake()
    {
        self = this;
    }
    void OnEnable()
    {
        // Adds stopGame as the newest panel action; OnDisable removes the last entry again.
        UiMgr.self.PanelAction.Add(() =>
        {
            stopGame();
        });

        flyShootPanel.gameObject.SetActive(false);
        nomalPanel.gameObject.SetActive(true);

        taskShow.gameObject.SetActive(true);

        GetSkillCD();

        BossComePanel.gameObject.SetActive(false);
        beGameWinAni = false;
        // -1 means no player or companion index has been saved for restoring; OnDisable checks for
        // it.
        Data.self.tryLastPlayerI = -1;
        Data.self.tryLastFollowCI = -1;
        SpecialEnemy.ShowShoesAudioNum = 0;
        SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.gameBgAudio);
        bossHp.gameObject.SetActive(false);

        Data.self.curReviveNum = 0;
        Data.self.passGameUseTime = 0;
        //初始化关卡显示
        if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Attack) || InitSet.self.beCancleTeach || Data.self.selectChapterI > 0 || Data.self.endlessMode)
        {
            attackBtn.gameObject.SetActive(true);
        }
        else
        {
            attackBtn.gameObject.SetActive(false);
        }
        if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Tank1_Skill) || InitSet.self.beCancleTeach || Data.self.selectChapterI > 0 || Data.self.endlessMode)
        {
            playerSkillBtn[0].gameObject.SetActive(true);
            playerSkillBtn[1].gameObject.SetActive(true);
        }
        else
        {
            playerSkillBtn[0].gameObject.SetActive(false);
            playerSkillBtn[1].gameObject.SetActive(false);
        }
        // The flying-skill button stays hidden until SetFlyPanel decides whether to show it.
        playerSkillBtn[2].gameObject.SetActive(false);
        beTeachMove = false;
        skillTipAni.gameObject.SetActive(false);

        //弹出对话框
        StoryDialogMgr.self.SetInit();
        // Chapter runs open their start dialog after 0.1 s; endless runs open the endless dialog
        // at once with chapter index -1.
        if (!Data.self.endlessMode)
        {
            Tool.SetCoroutine(this, () => { PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterStart); }, 0.1f, false);
        }
        else
        {
            PanelStoryDialog.OpenPanel(-1, DialogPath.Path_EndLessStart);
        }

        //按钮不可点击
        Data.self.beBtnDisable = true;
        beTeachFlySkill = false;
        if (transformBar)
        {
            transformBar.SetTransformBar();
        }

        //游戏开始
        Data.self.beGameRunning = true;
        //无尽模式
        if (Data.self.endlessMode)
        {
            // Counts endless-mode entries across runs; this method does not reset the counter.
            Data.self.EnterEndLessModelNum++;
        }

        Data.self.EndLessBossWave = 0;
    }

    void OnDisable()
    {
        // If a player index was saved and differs from the current one, it becomes current again
        // and the slot is cleared; the companion index is handled the same way.
        if (Data.self.tryLastPlayerI != -1 && Data.self.tryLastPlayerI != Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }
        if (Data.self.tryLastFollowCI != -1 && Data.self.tryLastFollowCI != Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }
        //游戏停止
        Data.self.beGameRunning = false;
        // Endless mode is a per-run flag, so it is cleared whenever the panel goes away.
        Data.self.endlessMode = false;

        // Drops the entry that OnEnable added; the Count check keeps an empty list from throwing.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// Rebuilds the cooldown lists from the current player's and companion's skill data; each timer
    /// starts at 0, so every skill begins ready.
    /// </summary>
    public void GetSkillCD()
    {
        playerSkillCD.Clear();
        playerSkillIsInCD.Clear();
        for (int i = 0; i < Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys.Length; i++)
        {
            // Cooldowns at or below minSkillCD are raised to it; with a floor of 0.5, a SkillCD of
            // 0.2 becomes 0.5 and a SkillCD of 3 stays 3.
            float tempCd = (float)Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD <= minSkillCD ? minSkillCD : (float)Data.self.PlayerPropertys[Data.self.curPlayerI].SkillPropertys[i].SkillCD;
            playerSkillCD.Add(tempCd);
            playerSkillIsInCD.Add(0);
        }
        followCSkillCD.Clear();
        followCSkillIsInCD.Clear();
        followCFlySkilCD.Clear();
        followCFlyShillIsInCD.Clear();
        for (int i = 0; i < Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys.Length; i++)
        {
            float tempCd = (float)Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD <= minSkillCD ? minSkillCD : (float)Data.self.FollowCPropertys[Data.self.curFollowCI].SkillPropertys[i].SkillCD;

            followCSkillCD.Add(tempCd);
            followCSkillIsInCD.Add(0);
            // The flying skill copies each companion cooldown length but gets its own timer.
            followCFlySkilCD.Add(tempCd);
            followCFlyShillIsInCD.Add(0);
        }
    }
    private float tempFillAmount;
    /// <summary>
    /// Each frame, counts the three index-0 timers down to 0 (clamped at 0) and sets each button's
    /// overlay fill to time left over total.
    /// </summary>
    private void ShowSkillCD()
    {
        if (playerSkillIsInCD[0] > 0)
        {
            playerSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            playerSkillIsInCD[0] = 0;
        }
        // A disabled button shows a full overlay; otherwise 2.5 s left of a 10 s cooldown gives
        // 0.25, and a ready skill gives 0.
        tempFillAmount = !playerSkillBtn[0].enabled ? 1 : playerSkillIsInCD[0] / playerSkillCD[0];
        if (playerSkillCDTmImage[0].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[0].fillAmount = tempFillAmount;
        }

        if (followCSkillIsInCD[0] > 0)
        {
            followCSkillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            followCSkillIsInCD[0] = 0;
        }
        tempFillAmount = !playerSkillBtn[1].enabled ? 1 : followCSkillIsInCD[0] / followCSkillCD[0];
        if (playerSkillCDTmImage[1].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[1].fillAmount = tempFillAmount;
        }

        if (followCFlyShillIsInCD[0] > 0)
        {
            followCFlyShillIsInCD[0] -= Tool.deltaTime;
        }
        else
        {
            followCFlyShillIsInCD[0] = 0;
        }
        tempFillAmount = !playerSkillBtn[2].enabled ? 1 : followCFlyShillIsInCD[0] / followCFlySkilCD[0];
        if (playerSkillCDTmImage[2].fillAmount != tempFillAmount)
        {
            playerSkillCDTmImage[2].fillAmount = tempFillAmount;
        }
        // Runs after the timers update, so the tip sees this frame's readiness.
        showSkillTipAni();
    }

    void Update()
    {
        // Nothing in Update runs until a Player exists.
        if (!Player.self)
        {
            return;
        }
        // Joystick input reaches the player only when the player is active, not
        // keyboard-controlled, and no success or fail panel is open.
        if (Player.self && Player.self.gameObject.activeSelf && !Player.self.isKeyBoardControl && !PanelGameSuccess.bePanelActive() && !PanelGameFail.bePanelActive())
        {
            // The second argument is true when the knob sits at or to the right of the joystick
            // background's x position.
            Player.self.SetControlMove(joystick.isClick, joystick.joystickCenter.anchoredPosition.x >= joystick.joystickBackground.anchoredPosition.x);
        }
        // The attack state is sampled once per attackBtnCD seconds, not every frame; with the
        // default of 1, a held button reaches Player about once a second, and a press released
        // between ticks is not seen.
        if (tempAttackBtnCD <= 0)
        {
            Player.self.SetControlAttack(isAttackBtnDown);
            tempAttackBtnCD = attackBtnCD;
        }
        else
        {
            tempAttackBtnCD -= Tool.deltaTime;
        }

        ShowSkillCD();
        //游戏计时
        if (!Data.self.isGameWin && !Data.self.isGameOver)
        {
            // Play time stops counting once the run is won or lost.
            Data.self.passGameUseTime += Time.deltaTime;
        }
        showFreeTeach();
    }
    //释放技能
    public void SetReleaseSkills(int i)
    {
        // All player skills share the one index-0 timer, whatever i is; requests are also dropped
        // while buttons are disabled.
        if (playerSkillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }
        // The cooldown and sound start only when Player accepts the skill, so a refused skill
        // costs nothing.
        if (Player.self.SetControlSkill(i))
        {
            beShowSkillTipAni = false;
            playerSkillIsInCD[0] = playerSkillCD[0];
            playerSkillCDTmImage[0].fillAmount = 1;
            //音效
            SoundEffectMgr.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[i]);
        }
        //教学
        if (PanelTeach.bePanelActive() && i == 0 && PanelTeach.self.teachEnum == TeachEnum.Teach_Tank1_Skill)
        {
            // Pressing skill 0 ends the tank skill teaching step even if Player refused the skill.
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Tank1_Skill);
        }
    }
    public void SetFollowCReleaseSkills(int i)
    {
        if (followCSkillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }
        // Unlike the player skill, the companion skill starts its cooldown without checking
        // whether FollowC acted.
        beShowSkillTipAni = false;
        FollowC.self.DoControlSkill();
        followCSkillIsInCD[0] = followCSkillCD[0];
        playerSkillCDTmImage[1].fillAmount = 1;
        //音效
        SoundEffectMgr.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[i]);
    }
    public void SetFlySkill()
    {
        if (followCFlyShillIsInCD[0] != 0 || Data.self.beBtnDisable)
        {
            return;
        }
        FollowC.self.SetFlySkill();
        followCFlyShillIsInCD[0] = followCFlySkilCD[0];
        playerSkillCDTmImage[2].fillAmount = 1;
        //音效
        SoundEffectMgr.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[0]);
        //教学
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FlyModelSkill)
        {
            // Ending the flying-skill teaching step also sets beTeachFlySkill for other code to
            // read.
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_FlyModelSkill);
            beTeachFlySkill = true;
        }
    }

    public void SetShowBossCome()
    {
        BossComePanel.gameObject.SetActive(true);
        //音效
        SoundEffectMgr.self.SetPlayEffectAC(BossComeAudio);
    }

    public void SetShowBossStart(bool isShow)
    {
        BossStartPanel.gameObject.SetActive(isShow);
    }
    public void stopGame()
    {
        // Pausing is refused during the win animation, while a teaching step is set, when the
        // pause panel is already open, when the player is dead, or while buttons are disabled.
        if (beGameWinAni || PanelTeach.self.teachEnum != TeachEnum.Teach_Null || stopPanel.gameObject.activeSelf)
        {
            return;
        }
        if (Player.self.curStateType == Player.StateEnum.Dead)
        {
            return;
        }
        if (Data.self.beBtnDisable)
        {
            return;
        }
        //音效
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // The joystick is released before pausing so no held movement continues.
        SetJoySticMove();
        stopPanel.gameObject.SetActive(true);
        //设置暂停
        TimeScale.SetPause(true);
        // Volumes are changed only when sound is on, so a muted game stays muted; continueGame
        // sets them back to 1.
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(0);
            SoundEffectMgr.self.SetSpeakAudioVolume(0);
        }
        // The platform SDK is also told about the pause.
        LSDKManager.Instance.sdkInstance.OnGamePause();
    }
    public void continueGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        stopPanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }
    }

    public void reStartGame()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        // Only shows the confirmation tip; GoBackCapter performs the actual return.
        backMainMenuTip.gameObject.SetActive(true);
    }

    public void GoBackCapter()
    {
        StartCoroutine(StartGoBackCapter());
    }

    private IEnumerator StartGoBackCapter()
    {
        // Restores the volumes that pausing set to 0, so the menu does not start silent.
        SoundEffectMgr.self.SetLoopAudioStop();
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetBgAudioVolume(1);
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }

        ChapterMgr.self.GameStart = false;
        // The chapter is stopped and the game marked over before the pools are hidden.
        Data.self.isGameOver = true;

        //清除物体池
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        // Waits until the loading panel has finished loading the "Clear" scene.
        var LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        // Deactivating runs OnDisable, which restores saved indexes and ends the run; it also
        // stops coroutines on this object, but the current step still finishes, so the tank-select
        // panel opens.
        gameObject.SetActive(false);
        PanelSelectTank.OpenPanel(false, false, false);
    }
    private int weaponI;//创建的武器类型
    public void setWeapon()
    {
        // Cycles through 0, 1, 2, 3, 4 and then back to 0.
        if (weaponI >= 4)
        {
            weaponI = 0;
        }
        else
        {
            weaponI += 1;
        }
    }

    public void AttackBtnDown()
    {
        isAttackBtnDown = true;
        // Any attack press ends the attack teaching step.
        PanelTeach.self.SetEndTeach(TeachEnum.Teach_Attack);
    }
    public void AttackBtnUp()
    {

        isAttackBtnDown = false;
    }

    public void SetJoySticMove()
    {
        // Ends the joystick drag; pausing and winning use this to stop stick movement.
        joystick.OnEndDrag(null);
    }

    public void setStartTaskAni()
    {
        taskShow.setStartTask();
    }

    public void showAnimalWavesNear(int wavenums, int maxwave)
    {
        taskShow.showAnimalWavesNear(wavenums, maxwave);
    }

    public void showHitAni(HitAniType aniType, AudioClip audioClip)
    {
        gameDoubleHit.showHitAni(aniType);
        SoundEffectMgr.self.SetPlayEffectAC(audioClip);
    }

    public void showGoRightAni(bool show)
    {
        goRightAni.showGoRight(show);
    }
    private bool beGameWinAni;
    public void showGameWin()
    {
        Debug.Log("win");
        // In endless mode the win animation can play once per round, since isGameWin and the
        // once-only guard are not set; chapter mode runs the rest of the method once.
        if (Data.self.endlessMode)
        {
            taskShow.showGameWinAni();
            Data.self.UpdateGamePlayRoleHp();
            Data.self.beBtnDisable = true;
            Player.self.IsDisControl = true;
            SetJoySticMove();
            return;
        }
        if (beGameWinAni)
        {
            return;
        }
        beGameWinAni = true;
        Data.self.isGameWin = true;
        Data.self.UpdateGamePlayRoleHp();
        Data.self.beBtnDisable = true;
        taskShow.showGameWinAni();
        SetJoySticMove();
        ChapterMgr.self.GameStart = false;
        Player.self.IsDisControl = true;
        // Also turns off the companion's flying control.
        FollowC.self.SetFlyControl(false);
    }

    public void showBossHp(int hp, int MaxHp, int AllMaxHp,ChapterBossEnum bossEnum)
    {
        if (Data.self.endlessMode)
        {
            // Endless mode splits the total into ten bars; AllMaxHp 5000 gives bars of 500, and
            // integer division drops any remainder.
            bossHp.showBossHp(hp, AllMaxHp / 10, AllMaxHp, bossEnum);
        }
        else
        {
            bossHp.showBossHp(hp, MaxHp, AllMaxHp, bossEnum);
        }
    }
    /// <summary>
    /// True while the tip is following a chosen button.
    /// </summary>
    private bool beShowSkillTipAni;
    private int tipSkillIndex;
    private float showSkillTipAniTime;
    /// <summary>
    /// Decides each frame whether to show the ready-skill tip, and keeps it on one button for up to
    /// 5 s before choosing again.
    /// </summary>
    private void showSkillTipAni()
    {
        bool beShow = true;
        if (Data.self.beFlyModel)
        {
            // In flying mode the tip needs the flying skill ready and its button shown.
            if (followCFlyShillIsInCD[0] > 0 || !playerSkillBtn[2].gameObject.activeSelf)
            {
                beShow = false;
            }
        }
        else
        {
            // In normal mode the tip hides only when both skills are cooling down; one ready skill
            // is enough.
            if (playerSkillIsInCD[0] > 0 && followCSkillIsInCD[0] > 0)
            {
                beShow = false;
            }
        }
        if (!beShow)
        {
            beShowSkillTipAni = false;
            skillTipAni.gameObject.SetActive(false);
            return;
        }
        if (!beShowSkillTipAni)
        {
            beShowSkillTipAni = true;
            setShowSkillTipAni();
        }
        showSkillTipAniTime -= Time.deltaTime;
        if (showSkillTipAniTime >= 0)
        {
            // The tip follows the button's world position every frame.
            skillTipAni.position = new Vector3(playerSkillBtn[tipSkillIndex].transform.position.x, playerSkillBtn[tipSkillIndex].transform.position.y, playerSkillBtn[tipSkillIndex].transform.position.z);
        }
        else
        {
            // After 5 s a new button is chosen; if none qualifies, the timer stays negative and
            // choosing repeats next frame.
            setShowSkillTipAni();
        }
    }

    /// <summary>
    /// Picks the button the tip points at and restarts its 5 s timer; it changes nothing when no
    /// button qualifies.
    /// </summary>
    private void setShowSkillTipAni()
    {
        if (Data.self.beFlyModel)
        {
            if (playerSkillBtn[2].gameObject.activeSelf && followCFlyShillIsInCD[0] == 0)
            {
                tipSkillIndex = 2;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
        }
        else
        {
            if (!playerSkillBtn[0].gameObject.activeSelf || !playerSkillBtn[1].gameObject.activeSelf)
            {
                return;
            }
            // Prefers a ready button other than the current one, so with both skills ready the tip
            // alternates between 0 and 1 every 5 s.
            if (playerSkillIsInCD[0] == 0 && tipSkillIndex != 0)
            {
                tipSkillIndex = 0;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
            else if (followCSkillIsInCD[0] == 0 && tipSkillIndex != 1)
            {
                tipSkillIndex = 1;
                showSkillTipAniTime = 5;
                skillTipAni.gameObject.SetActive(true);
            }
        }
    }
    private bool beShowFreeTeach;
    private float freeTeachDelayTime;
    private void showFreeTeach()
    {
        // Moving the stick, attack mode, a stopped chapter or a win cancels the hint through
        // SetFreeTeachClose.
        if (Data.self.isAttackMode || !ChapterMgr.self.GameStart || Data.self.isGameWin || joystick.isClick)
        {
            SetFreeTeachClose();
            return;
        }
        // The hint shows only in chapter index 0, never over a teaching step, and not again while
        // it is already showing.
        if (PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Teach_Null || beShowFreeTeach || Data.self.selectChapterI != 0)
        {
            return;
        }
        if (!beShowFreeTeach)
        {
            freeTeachDelayTime += Time.deltaTime;
        }
        // After more than 5 s of idle time, the finger hint appears at the joystick, shifted right
        // by half the background's width.
        if (freeTeachDelayTime > 5)
        {
            beShowFreeTeach = true;
            PanelTeach.self.SetFreeTeach(joystick.transform, new Vector3(joystick.joystickBackground.rect.width / 2f, 0, 0), true, TeachFingerDic.F_RightDown);
        }
    }
    public void SetFreeTeachClose()
    {
        // When no hint is showing, this returns without resetting freeTeachDelayTime.
        if (!beShowFreeTeach)
        {
            return;
        }
        beShowFreeTeach = false;
        freeTeachDelayTime = 0;
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);
    }


    /// <summary>
    /// Switches to the flying HUD, hides the two ground skill buttons and decides whether the
    /// flying-skill button shows.
    /// </summary>
    public void SetFlyPanel(bool befly)
    {
        flyShootPanel.SetActive(true);
        nomalPanel.SetActive(false);
        taskTopShow.SetActive(true);
        pauseObj.SetActive(true);
        //技能
        playerSkillBtn[0].gameObject.SetActive(false);
        playerSkillBtn[1].gameObject.SetActive(false);
        // Hidden for companion index 0; otherwise shown if teaching is switched off, if the
        // flying-skill teaching is done, or beyond chapter index 4. For example, companion 2 in
        // chapter 5 with teaching on but unfinished is shown.
        bool beFlyShowSkill = Data.self.curFollowCI == 0 ? false : (InitSet.self.beCancleTeach ? true : (!InitSet.self.beCancleTeach && (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_FlyModelSkill) || Data.self.selectChapterI > 4)));
        playerSkillBtn[2].gameObject.SetActive(beFlyShowSkill);
    }

    /// <summary>
    /// 设置显示飞行关开始动画
    /// </summary>
    public void SetFlyStart()
    {
        // Passes the call to the FlyRunPanel on the flying panel object.
        if (flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowFlyStart();
        }
    }

    /// <summary>
    /// 设置显示BOSS来临提示
    /// </summary>
    public void SetFlyBossComeWarn()
    {
        if (flyShootPanel)
        {
            flyShootPanel.GetComponent<FlyRunPanel>().SetShowBossComeWarn();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // When the app goes to the background while the game is not paused and the pause button is
        // visible, stopGame opens the pause panel, with its usual checks.
        if (!TimeScale.GetCurIsPause())
        {
            if (pause)
            {
                if (pauseObj.activeInHierarchy)
                {
                    stopGame();
                }
            }
        }
    }
}
