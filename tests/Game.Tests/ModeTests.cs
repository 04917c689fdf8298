using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mode jobs from the start as the host runs it: story dialogue, tutorial, trial role, endless and fly mode.
public class ModeTests
{
    // the start to the main menu (a second call is the next launch: the save stays)
    static void ToMainMenu(bool clean = true)
    {
        // With clean false the save stays. Only the frame loop and the event dispatcher are reset,
        // so the new launch does not inherit the last one's listeners.
        if (clean)
        {
            World.Clean();
        }
        else
        {
            Frames.Reset();
            LGameEventDispatcher.Reset();
        }
        GameScenes.Register();
        GameScenes.Start();
        // Eight seconds, longer than MenuTests' five, to reach the main menu.
        Frames.Run(8f);
    }

    // the start, the object pool (the plane page's Start), then a chapter as the level goal's Start loads it
    static void ToChapter(int chapter, bool clean = true)
    {
        ToMainMenu(clean);
        // Without the object pool, the chapter's scene has nothing to spawn from.
        UiMgr.self.loadGameData();
        Frames.Run(4f);
        // Set first, as the level goal does, because the chapter reads the index while it loads.
        // It is 0-based.
        Data.self.selectChapterI = chapter;
        ChapterMgr.self.loadGameLevel(chapter);
        Frames.Run(4f);
    }

    // the line the story panel shows (the speaking role's text)
    static string Said()
    {
        foreach (Text t in PanelStoryDialog.self.GetComponentsInChildren<Text>())
        {
            // Empty texts are skipped; the first shown non-empty one is the speaker's line.
            // Returns null when the panel shows none.
            if (t.gameObject.activeInHierarchy && t.text.Length > 0)
            {
                return t.text;
            }
        }
        return null;
    }

    // chapter 1's opening dialogue pauses the game and advances on tap; the closing one comes before the settlement;
    // once the chapter is won the opening one is not shown again
    [Fact]
    public void ChapterStartDialogueAdvancesOnTapPausesAndIsShownOnce()
    {
        ToChapter(0);

        Assert.True(PanelStoryDialog.bePanelActive());   // GamePanel opened it
        // The dialogue holds time at 0 until its last line is tapped away.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("熊二，光头强又来砍树了！", Said());
        PanelStoryDialog.self.BtnTouch();
        // One frame for the panel to show the next line before it is read.
        Frames.Advance();
        Assert.Equal("俺们开上坦克去教训他！", Said());
        PanelStoryDialog.self.BtnTouch();
        Assert.False(PanelStoryDialog.bePanelActive());
        Assert.Equal(1f, Time.timeScale);

        // -2 marks these lessons as seen, so they do not open and pause the walk to the room.
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);   // no lessons on the way (seen before)
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
        Frames.Run(6f);
        // D drives right and J fires.
        World.Hold(KeyCode.D, 0.3f);    // into the room, fire until it is cleared: the win
        World.Hold(KeyCode.J, 12f);
        Assert.True(Data.self.isGameWin);
        Frames.Run(8f);           // the win animation
        // The gift offer has to be closed before the closing dialogue shows.
        PanelGiftRole1CJ.self.BtnBack();   // chapter 1's gift offer
        Frames.Run(1f);
        Assert.Equal("大哥，俺们赢了！", Said());   // the closing dialogue, then the settlement
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(1f);
        Assert.True(PanelGameSuccess.bePanelActive());
        // The flag key carries the 0-based chapter index.
        Assert.Equal(1, PlayerPrefs.GetInt("beShowDialogFlag0"));
        // Same save, so the flag set above stops the opening dialogue.
        ToChapter(0, false);
        Assert.False(PanelStoryDialog.bePanelActive());
        Assert.Equal(1f, Time.timeScale);
    }

    // chapter 1 on the first run: the move lesson (the joystick lifted, the finger on it) ends where the path reaches
    // the first room and brings the attack lesson, which the attack button ends; both are remembered
    [Fact]
    public void FirstRunMoveAndAttackLessonsAreShownOnceAndRemembered()
    {
        ToChapter(0);
        PanelStoryDialog.self.BtnTouch();
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(6f);   // the tank and the plane arrive and speak

        Assert.True(PanelTeach.bePanelActive());
        Assert.Equal(TeachEnum.Teach_Move, PanelTeach.self.teachEnum);
        Assert.Equal("按住摇杆，左右移动坦克", PanelTeach.self.teachWordErTX.text);
        Assert.Equal(PanelTeach.self.teachParent, GamePanel.self.joystick.transform.parent);
        World.Hold(KeyCode.D, 0.3f);
        Frames.Run(1.5f);
        Assert.Equal(TeachEnum.Teach_Attack, PanelTeach.self.teachEnum);
        Assert.Equal(PanelTeach.self.teachParent, GamePanel.self.attackBtn.transform.parent);
        GamePanel.self.AttackBtnDown();
        GamePanel.self.AttackBtnUp();
        Assert.False(PanelTeach.bePanelActive());
        Assert.Equal(GamePanel.self.transform, GamePanel.self.attackBtn.transform.parent);
        // Lesson keys use the enum value plus one.
        Assert.Equal(1, PlayerPrefs.GetInt("teachTimes" + ((int)TeachEnum.Teach_Move + 1)));
        Assert.Equal(1, PlayerPrefs.GetInt("teachTimes" + ((int)TeachEnum.Teach_Attack + 1)));
        Assert.True(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Move));
    }

    // the first death in chapter 1: the upgrade lesson (free level), back, then the free relive, whose end closes the
    // lessons (PanelTeach.SetEndTeach left the last one on screen over the game)
    [Fact]
    public void FirstDeathLessonsUpgradeAndReliveForFreeThenClose()
    {
        // Cleaned here, then ToChapter runs without cleaning, so the two lessons saved as seen
        // survive the launch.
        World.Clean();
        PlayerPrefs.SetInt("teachTimes" + ((int)TeachEnum.Teach_Move + 1), 1);
        PlayerPrefs.SetInt("teachTimes" + ((int)TeachEnum.Teach_Attack + 1), 1);
        ToChapter(0, false);
        PanelStoryDialog.self.BtnTouch();
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(6f);
        // Far above any HP, so one hit kills.
        Player.self.SetReceiveAttack(100000, Vector3.zero, false);
        Frames.Run(3f);
        Assert.Equal(TeachEnum.Teach_Dead_UP, PanelTeach.self.teachEnum);

        PanelGameRelive.self.BtnUpdate();
        PanelUpdate.self.BtnUpLv();
        // Level 2 with no coins given: the lesson's upgrade is free.
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        PanelUpdate.self.BtnBack();
        Assert.Equal(TeachEnum.Teach_Relive_Free, PanelTeach.self.teachEnum);
        PanelGameRelive.self.BtnRelive();   // no diamonds needed
        Frames.Run(1f);
        Assert.False(Player.self.isDead);
        Assert.False(PanelTeach.bePanelActive());
        Assert.Equal(PanelGameRelive.self.transform, PanelGameRelive.self.btnRepair.transform.parent);
        Assert.Equal(1, PlayerPrefs.GetInt("teachTimes" + ((int)TeachEnum.Teach_Relive_Free + 1)));
    }

    // chapter 2 offers tank 5 for the level; trying it drops it in, it takes no damage, and quitting brings tank 1 back
    [Fact]
    public void TrialTankIsOfferedInChapter2TakesNoDamageAndLeavesAfterTheLevel()
    {
        World.Clean();
        PlayerPrefs.SetInt("LItem_4", 1);                                   // a save with chapter 1 passed
        PlayerPrefs.SetInt("teachTimes" + ((int)TeachEnum.Teach_YSQ + 1), 1); // and the red packet lesson seen
        ToMainMenu(false);
        UiMgr.self.loadGameData();                                          // the plane page's Start: the object pool, then the chapter map
        Frames.Run(4f);
        PanelSelectChapter.self.BtnStart();                                 // the next chapter: 2
        PanelLevelGoal.self.BtnStart(true, true);
        // Twelve seconds to reach the room where the trial offer opens.
        Frames.Run(12f);

        Assert.True(PanelTryUseRole.bePanelActive());
        Assert.Equal("坦克5前来助战，\n是否免费试用本关？", PanelTryUseRole.self.tryWord.text);
        Assert.Equal(0f, Time.timeScale);
        Frames.Click(PanelTryUseRole.self.btnTry.gameObject);
        Frames.Run(2f);
        // Tank 5 is index 4. tryLastPlayerI keeps index 0 so quitting can restore it.
        Assert.Equal(4, Data.self.curPlayerI);
        Assert.Equal(0, Data.self.tryLastPlayerI);
        Assert.True(Player.self.IsShiYong);
        int hp = Player.self.curHp;
        Player.self.SetReceiveAttack(300, Vector3.zero, false);
        Assert.Equal(hp, Player.self.curHp);

        GamePanel.self.stopGame();                                          // pause, quit, confirm
        GamePanel.self.reStartGame();
        GamePanel.self.GoBackCapter();
        Frames.Run(4f);
        Assert.False(GamePanel.bePanelActive());
        Assert.Equal(0, Data.self.curPlayerI);
    }

    // the endless goal page (its chapter-map button is hidden; the method is reached): its own Start button
    // (BtnControlLevelGoalEndLess, clicked by name) starts endless mode for 1 energy;
    // walking on streams roads and brings a wave; cleared, its treasure gives coins; the supply station then repairs for
    // free the first time; the second wave is the boss room: its pigs, then BOSS_lpz, whose death makes it a boss wave
    // (EndLessBossWave 1), so its treasure adds diamonds too (sure the first time: EndLessRewardDiamond1 saved); that
    // wave's station offers a role for money, whose purchase answers unpaid and gives nothing; quitting settles with the
    // distance, the waves and the rewards; its Next (BtnControlEndLessSettle, by name) goes back to the goal page
    [Fact]
    public void EndlessModeRunsWavesTreasureAndSettlement()
    {
        ToMainMenu();
        UiMgr.self.loadGameData();
        Frames.Run(4f);
        PanelSelectChapter.self.BtnEndLessGoal();
        Frames.Run(2f);
        // Read before Start so the single energy spent can be checked.
        int energy = PlayerPrefs.GetInt("LItem_3");
        World.Tap("EndLessStart", 5f);   // BtnControlLevelGoalEndLess's btnEndless
        Assert.Equal(energy - 1, PlayerPrefs.GetInt("LItem_3"));
        Assert.True(Data.self.endlessMode);
        Assert.Equal("敌人没完没了，能走多远走多远！", Said());
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(6f);

        World.Hold(KeyCode.D, 8f);
        Assert.Equal(1, EndLessModeMgr.Instance.waveNum);
        Assert.True(EndLessModeMgr.Instance.loadedRoadList.Count > 3);   // 3 at the start
        Assert.True(Data.self.curAttakEnemyNum > 0);
        // Loops are capped, so a wave that never clears fails on the assert instead of hanging the
        // run.
        for (int i = 0; i < 40 && Data.self.curAttakEnemyNum > 0; i++)
        {
            World.Hold(KeyCode.J, 0.5f);
        }
        int coins = PlayerPrefs.GetInt("LItem_2");
        for (int i = 0; i < 10 && Data.self.endLessRewardItemData[0] == 0; i++)
        {
            Frames.Run(0.5f);      // the treasure comes and opens
        }
        Assert.True(PanelEndLessGetTreasure.bePanelActive());
        int reward = Data.self.endLessRewardItemData[0];
        Assert.True(reward > 0);
        // The treasure's coins are added to the save as soon as it opens.
        Assert.Equal(coins + reward, PlayerPrefs.GetInt("LItem_2"));
        Frames.Run(3f);

        // HP is lowered so the free repair has something to restore to MaxHp.
        Player.self.curHp -= 300;   // the wave's hits
        for (int i = 0; i < 8 && !PanelSupply.bePanelActive(); i++)
        {
            World.Hold(KeyCode.D, 1f);    // on to the supply station: it comes in, its panel opens and pauses the game
        }
        Assert.Equal("装备破损，全部修复至满耐久？", PanelSupply.self.RepairTX[0].text);
        Assert.Equal(0f, Time.timeScale);
        Frames.Run(1.2f);
        Frames.Click(PanelSupply.self.btnRepair.gameObject);   // free, the first time
        Assert.Equal((int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp, Player.self.curHp);
        Assert.Equal(1, PlayerPrefs.GetInt("BeHasRepairFree"));
        Frames.Run(2f);
        Assert.False(PanelSupply.bePanelActive());

        // the second wave, then its station offers tank 6 for money: the purchase answers unpaid and gives nothing
        for (int i = 0; i < 16 && (EndLessModeMgr.Instance.waveNum < 2 || Data.self.curAttakEnemyNum == 0); i++)
        {
            World.Hold(KeyCode.D, 1f);
        }
        Assert.Equal(2, EndLessModeMgr.Instance.waveNum);
        int diamonds = PlayerPrefs.GetInt("LItem_1");
        // Fires until the boss has arrived, so the Find below has something to return.
        World.Hold(KeyCode.J, 30f, () => Data.self.curAttackBossNum > 0);
        BOSS_lpz boss = (BOSS_lpz)Data.self.curGroundEnemyBionts.Find(b => b is BOSS_lpz);
        World.Hold(KeyCode.J, 30f, () => EndLessModeMgr.Instance.isMissionOver);
        Assert.True(boss.isDead);
        Assert.True(Data.self.beEndLessBoss);
        Frames.Run(6f);
        Assert.Equal(1, Data.self.EndLessBossWave);
        // The boss wave's treasure adds 10 diamonds on top of its coins.
        Assert.Equal(diamonds + 10, PlayerPrefs.GetInt("LItem_1"));
        Assert.Equal(10, Data.self.endLessRewardItemData[2]);
        Assert.Equal("1", PlayerPrefs.GetString("EndLessRewardDiamond1"));
        TipRewardRole tip = GamePanel.self.taskShow.tipRewardRole;   // after the treasure: "8 waves more to plane 2"
        Assert.Same(tip.rewardRoleIMG[0], tip.roleIMG.sprite);
        for (int i = 0; i < 8 && !PanelSupply.bePanelActive(); i++)
        {
            World.Hold(KeyCode.D, 1f);
        }
        Assert.True(PanelSupply.self.ShowBuyWord.activeSelf);
        Frames.Run(1.2f);
        // Tank 6 is index 5.
        int tank6 = ItemID.GetRoleItemID(RoleType.T_Tank, 5);
        Frames.Click(PanelSupply.self.btnBuy.gameObject);
        Assert.Equal(0, LItemManager.Instance.GetItem(tank6).Count);
        Assert.False(GameDataSave.BeHas(RoleType.T_Tank, 5));
        Assert.Equal(0, Data.self.curPlayerI);
        Assert.True(PanelSupply.bePanelActive());
        Frames.Click(PanelSupply.self.btnBack.gameObject);
        Assert.False(PanelSupply.bePanelActive());

        GamePanel.self.stopGame();   // pause, quit, confirm
        GamePanel.self.reStartGame();
        Frames.Click(GamePanel.self.backMainMenuTip.GetComponent<BackMainMenuTip>().btnOK.gameObject);
        Frames.Run(4f);
        Assert.True(PanelEndLessSettle.bePanelActive());
        // The second target line names the waves passed.
        Assert.Equal("2.通过第2站", PanelEndLessSettle.self.settleTarget.targetTexts[1].text);
        Assert.True(Data.self.endLessRewardItemData[0] > reward);   // the second wave's treasure too
        Assert.Equal("x" + Data.self.endLessRewardItemData[0], PanelEndLessSettle.self.settleReward.rewardNums[0].text);
        World.Tap("EndLessSettleNext", 4f);   // BtnControlEndLessSettle's btnNext
        Assert.True(PanelLevelGoalEndLess.bePanelActive());
        Assert.False(Data.self.endlessMode);
    }

    // fly mode: chapter 11's take-off point sends the plane up; FlyShootModel runs, the plane follows a drag onto the first
    // wave's gem (+1 diamond) and into its line of coins (+3 each); the next wave's pickups: left through the shield (it
    // shows) onto the magnet, which pulls in the gem below it, out of the plane's reach (+1 diamond); then the accelerate:
    // the plane rushes (Accelerate) for 3 s and flies on; back in the middle, the enemies' wave: the EliteEyeEnemy's shots
    // from above take its HP, the DaZuiEnemy in its line falls to its gun and leaves a coin; when the last wave is over
    // the chapter is won
    [Fact]
    public void FlyChapterTakesOffPicksUpWhatTheDragReachesAndIsWonWhenItsWavesEnd()
    {
        ToChapter(GameScenes.FlyChapter);
        Frames.Run(6f);            // the tank and the plane arrive
        World.Hold(KeyCode.D, 0.3f);     // onto the take-off point
        // FlyShootModel.self stays null until fly mode creates it, hence the null check.
        for (int i = 0; i < 8 && (FlyShootModel.self == null || FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run); i++)
        {
            Frames.Run(1f);
        }
        Assert.True(Data.self.beFlyModel);
        Assert.True(GamePanel.self.flyShootPanel.activeSelf);
        int diamonds = PlayerPrefs.GetInt("LItem_1"), coins = PlayerPrefs.GetInt("LItem_2");

        Vector3 before = FollowC.self.transform.position;
        for (int k = 0; k <= 15; k++)
        {
            // 16 steps with k / 15 from the middle (960, 540) up and right; k = 15 ends at (1430,
            // 810).
            Frames.SetMouse(true, new Vector3(960 + 470 * k / 15f, 540 + 270 * k / 15f, 0));   // a drag up and right
            Frames.Advance();
        }
        Frames.Run(6f);
        Assert.True(FollowC.self.transform.position.z > before.z + 8f);
        Assert.True(FollowC.self.transform.position.y > before.y + 4f);
        Assert.Equal(diamonds + 1, PlayerPrefs.GetInt("LItem_1"));
        // 5 coins at 3 each.
        Assert.Equal(coins + 5 * 3, PlayerPrefs.GetInt("LItem_2"));
        Assert.False(Data.self.isGameWin);

        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(1430 - 950 * k / 15f, 810, 0));   // left, through the shield onto the magnet
            Frames.Advance();
        }
        Frames.Run(2f);
        Assert.True(FollowC.self.shieldEffect.activeSelf);
        // One diamond more, pulled in by the magnet from below.
        Assert.Equal(diamonds + 2, PlayerPrefs.GetInt("LItem_1"));
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(480 + 480 * k / 15f, 810 - 540 * k / 15f, 0));   // down right onto the accelerate
            Frames.Advance();
        }
        Frames.Run(1.5f);
        Assert.True(FlyShootModel.self.isAccelerate);
        Assert.Equal(FollowC.StateEnum.Accelerate, FollowC.self.curStateType);
        Assert.True(FollowC.self.accelerateEffect.activeSelf);
        Frames.Run(3f);
        Assert.False(FlyShootModel.self.isAccelerate);
        Assert.Equal(FollowC.StateEnum.FlyShoot_Attack, FollowC.self.curStateType);
        Assert.False(Data.self.isGameWin);

        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(960, 270 + 270 * k / 15f, 0));   // back up to the middle
            Frames.Advance();
        }
        int hp = FollowC.self.curHp;
        DaZuiEnemy mouth = null;
        // Stops once the DaZuiEnemy has appeared and the plane has been hit, or after 20 s.
        for (float t = 0f; t < 20f && (mouth == null || FollowC.self.curHp == hp); t += Frames.Step)
        {
            Frames.Advance();      // the enemies' wave: the EliteEyeEnemy fires from above, the DaZuiEnemy flies in its line
            // The first one found is kept, so its HP can still be read after it falls.
            mouth = mouth ?? Object.FindObjectOfType<DaZuiEnemy>();
        }
        Assert.True(FollowC.self.curHp < hp);
        Assert.True(mouth.curHp <= 0);   // it fell to the plane's gun and left its coin in the sky
        // The coin lies more than 10 units ahead of the plane, where it fell.
        Assert.Contains(Object.FindObjectsOfType<Coin>(), c => c.transform.position.z > FollowC.self.transform.position.z + 10f);
        Assert.False(Data.self.isGameWin);

        World.RunUntil(40f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Frames.Run(3f);
        Assert.True(PanelGameSuccess.bePanelActive());
    }

    // fly mode to a distance (chapter 9, ChapterTargetType.FlyDistance): ReachEndFlyMode counts 5 units a second and wins
    // at the chapter's 100, while the waves still run; on the way the EyeEnemy's shots take the plane's HP and the
    // EliteEnemy falls to its gun
    [Fact]
    public void FlyDistanceChapterIsWonAtItsTargetDistance()
    {
        ToChapter(GameScenes.FlyDistanceChapter);
        Frames.Run(6f);
        World.Hold(KeyCode.D, 0.3f);
        for (int i = 0; i < 8 && (FlyShootModel.self == null || FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run); i++)
        {
            Frames.Run(1f);
        }
        int hp = FollowC.self.curHp;
        EliteEnemy elite = null;
        // At 5 units a second, 18 s gives about 90 of the target's 100; 3 s more reaches it.
        for (float t = 0f; t < 18f; t += 0.5f)
        {
            Frames.Run(0.5f);      // its enemies: the EyeEnemy fires from above, the EliteEnemy flies in the plane's line
            elite = elite ?? Object.FindObjectOfType<EliteEnemy>();
        }
        Assert.True(FollowC.self.curHp < hp);
        Assert.True(elite.curHp <= 0);   // it fell to the plane's gun
        Assert.InRange(FlyShootModel.self.showDis, 85, 99);
        Assert.False(Data.self.isGameWin);
        Frames.Run(3f);
        Assert.Equal(100, FlyShootModel.self.showDis);
        Assert.True(Data.self.isGameWin);
    }

    // the flying boss (chapter 10, Boss_LJT's): the boss wave brings BossFly, fought on the ground with its HP bar; below half HP it
    // taunts, rises into the sky and the Path_FlySky dialogue starts fly mode; it escapes, the plane takes the sky and is
    // steered by drag; the sky's last wave brings the boss back (Path_LJAppear) high over the plane, whose HP its shots
    // take; the plane steered into its line shoots its HP down, it dies there (DeadReady, Dead, it falls) and that wins
    // the chapter
    [Fact]
    public void FlyingBossEscapesIntoTheSkyAndItsDialogueStartsFlyMode()
    {
        ToChapter(GameScenes.BossFlyChapter);
        Frames.Run(6f);
        World.Hold(KeyCode.D, 0.3f);     // into the room: its pigs, then the boss wave
        // Up to 30 s of firing, until the taunt's dialogue opens.
        for (int i = 0; i < 60 && !PanelStoryDialog.bePanelActive(); i++)
        {
            World.Hold(KeyCode.J, 0.5f);
        }
        BossFly boss = Object.FindObjectOfType<BossFly>();
        Assert.Equal(ObjectBase.StateEnum.Provocation, boss.curStateType);
        // Below half HP, the point where it taunts and rises.
        Assert.InRange(boss.curHp, 1, boss.maxHp / 2 - 1);
        Assert.True(GamePanel.self.bossHp.gameObject.activeSelf);
        Assert.Equal("有本事到天上来打我！", Said());
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(4f);            // the taunt, the gas, the rise
        Assert.Equal("大哥，俺开飞机追上去！", Said());
        Assert.False(Data.self.beFlyModel);
        PanelStoryDialog.self.BtnTouch();
        // Fly mode begins on the tap that ends this line, not when it is shown.
        Assert.True(Data.self.beFlyModel);
        Frames.Run(2f);            // the plane flies up into the clouds
        Assert.Equal("追不上我吧，拜拜！", Said());
        PanelStoryDialog.self.BtnTouch();
        Frames.Run(6f);            // the sky gas, the escape, the plane's start
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(FlyModelState.Fly_Run, FlyShootModel.self.curFlyModelState);
        Assert.True(GamePanel.self.flyShootPanel.activeSelf);
        Assert.False(Data.self.isGameWin);

        Vector3 before = FollowC.self.transform.position;
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(960 + 470 * k / 15f, 540, 0));   // a drag right
            Frames.Advance();
        }
        Frames.Run(2f);
        Assert.True(FollowC.self.transform.position.z > before.z + 8f);

        // the coins, then the boss's wave: it flies back in from the right, high over the plane
        World.RunUntil(20f, PanelStoryDialog.bePanelActive);
        Assert.True(boss.gameObject.activeSelf);
        Assert.True(boss.BeFlyInSky);
        Assert.Equal(ObjectBase.StateEnum.SkyMove, boss.curStateType);
        Assert.Equal("我又回来了，看招！", Said());
        PanelStoryDialog.self.BtnTouch();
        int planeHp = FollowC.self.curHp;
        for (float t = 0f; t < 10f && FollowC.self.curHp == planeHp; t += Frames.Step)
        {
            Frames.Advance();      // on along its path to its attacks (0, then 1): its shots reach the plane below it
        }
        Assert.True(FollowC.self.curHp < planeHp);
        // Still at full HP: the plane has not been in its line yet.
        Assert.Equal(boss.maxHp, boss.curHp);   // out of the plane's line
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(1430, 540 + 390 * k / 15f, 0));   // up to its height, in the line of fire
            Frames.Advance();
        }
        Frames.Run(1f);
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(1430, 930 - 390 * k / 15f, 0));   // and down again
            Frames.Advance();
        }
        Assert.InRange(boss.curHp, 1, boss.maxHp - 1);
        // Integer percent: for example, 2500 * 100 / 5000 gives "50%".
        Assert.Equal(boss.curHp * 100 / boss.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        bool idle = false, gas = false;
        for (float t = 0f; t < 3f; t += Frames.Step)
        {
            Frames.Advance();      // hurt, it waits in the sky (SkyIdle) and does not fly off again
            // The flags record any frame in these states over the 3 s, not only the last frame.
            idle |= boss.curStateType == ObjectBase.StateEnum.SkyIdle;
            gas |= boss.curStateType == ObjectBase.StateEnum.SkyGas;
        }
        Assert.True(idle);
        Assert.False(gas);
        Assert.True(boss.gameObject.activeSelf);
        for (float t = 0f; t < 10f && boss.curStateType != ObjectBase.StateEnum.Attack; t += Frames.Step)
        {
            Frames.Advance();      // its path leads it to attack again
        }
        Assert.Equal(ObjectBase.StateEnum.Attack, boss.curStateType);
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(1430, 540 + 390 * k / 15f, 0));   // up again
            Frames.Advance();
        }
        for (float t = 0f; t < 10f && boss.curStateType != ObjectBase.StateEnum.DeadReady; t += Frames.Step)
        {
            Frames.Advance();
        }
        Assert.Equal(ObjectBase.StateEnum.DeadReady, boss.curStateType);
        Assert.False(Data.self.isGameWin);
        // 3.5 s for DeadReady1 to 3 before Dead.
        Frames.Run(3.5f);          // its death clips (DeadReady1 to 3), then Dead: it falls
        Assert.Equal(ObjectBase.StateEnum.Dead, boss.curStateType);
        Frames.Run(1.5f);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0, Data.self.curAttackBossNum);
        Assert.True(Data.self.isGameWin);
    }
}
