using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Playing a level: the start to the main menu, the object pool (scene "Data"), then the chapter as
// PanelLevelGoal's Start loads it (ChapterMgr.loadGameLevel); the tank is driven by the keys a player presses.
// Chapter 4 (index 3): no tutorial, trial role or gift pop-up on the way.
public class LevelTests
{
    /// <summary>
    /// This is a zero-based index, so 3 is chapter 4.
    /// </summary>
    const int Chapter = 3;

    // D into the room: its doors close and the first wave comes
    static void EnterRoom()
    {
        World.Hold(KeyCode.D, 0.3f);
        Frames.Run(2f);
    }

    // item 2: coins (item 1: diamonds)
    static int Coins()
    {
        return LItemManager.Instance.GetItem(2).Count;
    }

    [Fact]
    public void TheChapterLoadsAndTheTankAndPlaneArrive()
    {
        World.PlayChapter(Chapter);

        Assert.NotNull(GameObject.Find("StartPoint"));
        Assert.True(GamePanel.bePanelActive());
        Assert.True(ChapterMgr.self.GameStart);
        Assert.Equal(Player.StateEnum.Move, Player.self.curStateType);
        // Assert.Equal goes through IEquatable Equals, which compares each component exactly, not
        // within the 1e-5 that == allows.
        Assert.Equal(Vector3.zero, Player.self.MyTFBody.localPosition);   // driven in from comePosZ
        Assert.NotEqual(FollowC.StateEnum.Come, FollowC.self.curStateType);
        Assert.False(Data.self.beBtnDisable);
    }

    [Fact]
    public void TheGunSkillAndSpecialHitTheRoomsEnemiesWhoDropCoins()
    {
        World.PlayChapter(Chapter);
        EnterRoom();
        Assert.True(Data.self.isAttackMode);
        Assert.True(Data.self.curAttakEnemyNum > 0);

        // the plane's skill button: its tornado draws the enemies in and hurts them (200 a second); a second press in its
        // cooldown brings none
        Frames.Click(GameObject.Find("BtnSkill2"));
        Frames.Run(2.5f);
        // This second press falls 2.5 s after the first, inside the cooldown, so there is still
        // only one tornado.
        Frames.Click(GameObject.Find("BtnSkill2"));
        Assert.Single(Object.FindObjectsOfType<Tornado>());
        List<Biont> drawn = Data.self.curGroundEnemyBionts.FindAll(b => ((Enemy)b).curStateType == Enemy.StateEnum.Adsorption);
        Assert.True(drawn.Count > 1);
        Frames.Run(1f);
        // At 200 a second, this last second alone takes at least 200 from each enemy drawn in.
        Assert.All(drawn, b => Assert.True(b.curHp <= b.maxHp - 200));
        // the plane's missile (after every second shot) hits its target for 300
        FollowCSkillBullet missile = null;
        // This checks every frame for 5 seconds at most. If no missile comes, missile stays null
        // and the assert below throws.
        for (float t = 0f; t < 5f && missile == null; t += Frames.Step)
        {
            Frames.Advance();
            missile = Object.FindObjectOfType<FollowCSkillBullet>();
        }
        // The target and its HP are read once the missile exists, so the 300 is measured from its
        // flight alone.
        Biont target = FollowC.self.existShootBiont;
        int hp = target.curHp;
        Frames.Run(1f);
        Assert.False(missile.gameObject.activeSelf);
        Assert.True(target.curHp <= hp - 300);
        // the pool's missile, fired again, keeps its damage: 300 and the plane level's 30 once
        World.RunUntil(5f, () => missile.gameObject.activeSelf);
        Assert.Equal(330, missile.hurtval);

        // 1: the skill's blast; Space: the special attack
        Frames.KeyDown(KeyCode.Alpha1);
        Frames.Run(0.5f);
        Assert.True(Player.self.MySkill[0].SkillTF.gameObject.activeSelf);
        Frames.KeyDown(KeyCode.Space);
        Frames.Run(0.5f);
        Assert.Equal(Player.StateEnum.SpecialAttack, Player.self.curStateType);

        World.Hold(KeyCode.J, 4f);
        Assert.True(ChapterMgr.self.CurResucedEnemyNum > 0);
        Assert.True(Coins() > 0);
    }

    // the last tank, bought for money (the SDK answering paid), is a car and its robot (Player_CarAndRobot): the car turns
    // into the robot as the game starts, the robot fires, key 9 turns it back into the car, whose hits on the room's
    // enemies turn it into the robot again
    [Fact]
    public void TheLastTankBoughtForMoneyTurnsIntoTheRobotThatFightsAndBack()
    {
        World.PlayChapter(Chapter, () =>
        {
            World.Tap("TankLeft", 1.5f);    // from the first tank round to the last
            // finally turns the paid answer off even if the tap throws, since every later test
            // shares this world.
            LSDK.Payment.TestAnswerPaid = true;
            try
            {
                World.Tap("TankUnLock", 1.5f);
            }
            finally
            {
                LSDK.Payment.TestAnswerPaid = false;
            }
        });
        // Data.MaxPlayer - 1 is the last tank's index.
        Assert.True(GameDataSave.BeHas(RoleType.T_Tank, Data.MaxPlayer - 1));
        Player_CarAndRobot tank = Player_CarAndRobot.self;
        Assert.Same(tank.playerRobort, Player.self);
        Assert.False(tank.playerCar.gameObject.activeSelf);

        EnterRoom();
        World.Hold(KeyCode.J, 1f);
        Assert.Equal(Player.StateEnum.Attack, tank.playerRobort.curStateType);
        Assert.True(tank.playerRobort.NormalAttackTF.gameObject.activeSelf);   // the robot's gun fires
        Frames.KeyDown(KeyCode.Alpha9);
        Frames.Run(1.5f);
        Assert.Same(tank.playerCar, Player.self);
        Assert.False(tank.playerRobort.gameObject.activeSelf);
        Assert.Equal(Player.StateEnum.Move, Player.self.curStateType);

        // the car's hits fill its transform CD, and full it turns into the robot again
        World.Hold(KeyCode.J, 10f, () => Player.self == tank.playerRobort);
        Assert.Same(tank.playerRobort, Player.self);
        Assert.True(ChapterMgr.self.CurResucedEnemyNum > 0);
        Assert.Empty(Frames.Exceptions);
    }

    // the last room cleared: the win animation, the success panel with coins, stars and the chapter passed; Next goes
    // back through "Clear" to the tank selection
    [Fact]
    public void ClearingTheLastRoomWinsAndSettles()
    {
        World.PlayChapter(Chapter);
        EnterRoom();
        World.Hold(KeyCode.J, 20f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        // These are the coins picked up in the room. The reward below must come on top of them.
        int pickedUp = Coins();

        // Eight seconds cover the win animation and the success panel opening.
        Frames.Run(8f);

        Assert.True(PanelGameSuccess.bePanelActive());
        Assert.Equal(Chapter, GameDataSave.GetPassChapterI());
        Assert.Equal(3, Data.self.chapterStars[Chapter]);
        // The stars are also saved under "chapterStars" plus the index, here "chapterStars3".
        Assert.Equal(3, PlayerPrefs.GetInt("chapterStars" + Chapter));
        Assert.True(Coins() >= pickedUp + ChapterMgr.self.chapterRewardBaseCoins);
        Assert.Equal(Player.self.curHp, PlayerPrefs.GetInt("TankHp0"));

        Frames.Click(GameObject.Find("SuccessNext"));
        Frames.Run(4f);
        Assert.Null(GameObject.Find("StartPoint"));   // "Clear" loaded
        Assert.True(PanelSelectTank.self.gameObject.activeSelf);
    }

    // a second level in the same run: the coin pickup spawns its effect from the pool, as in the first
    [Fact]
    public void ASecondLevelInOneRunPicksUpCoinsWithTheirEffect()
    {
        World.PlayChapter(Chapter);
        EnterRoom();
        World.Hold(KeyCode.J, 10f, () => Coins() > 0);
        Frames.Click(GameObject.Find("BtnPause"));
        Frames.Click(GameObject.Find("BtnQuit"));
        // This frame lets the confirmation appear, as GameObject.Find looks only at active
        // objects.
        Frames.Advance();
        Frames.Click(GameObject.Find("QuitOK"));
        Frames.Run(4f);
        ChapterMgr.self.loadGameLevel(Chapter);
        Frames.Run(8f);
        // The coin count is taken after the second load, so only this level's pickups raise it.
        int coins = Coins();
        EnterRoom();
        World.Hold(KeyCode.J, 10f, () => Coins() > coins);

        Assert.True(Coins() > coins);
        Assert.Empty(Frames.Exceptions);
    }

    // the boss (Boss0_0, after the pigs the plane shoots) kills the tank that stands still: relive refused when short of
    // diamonds, then paid (HP full); killed again, Back gives the fail panel, which saves the HP and goes back to the tank
    // selection (the first death's free relive, a lesson, seen before)
    [Fact]
    public void DeathRelivesForDiamondsThenFails()
    {
        World.PlayChapter(GameScenes.GTPHWChapter);
        // This marks the death lesson as seen, so the first death brings the paid relive and not
        // the free one.
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Dead_UP, -2);
        EnterRoom();
        World.RunUntil(120f, PanelGameRelive.bePanelActive);
        Assert.True(Player.self.isDead);
        Assert.True(PanelGameRelive.bePanelActive());

        PanelGameRelive.self.BtnRelive();   // no diamonds: a currency pack is offered (PanelRMBTips buys it at once, unpaid here)
        Assert.True(Player.self.isDead);
        Assert.True(PanelGameRelive.bePanelActive());
        // Exactly the relive's price, so the count drops to 0.
        LItemManager.Instance.AddItem(1, 10);
        PanelGameRelive.self.BtnRelive();
        Assert.Equal(0, LItemManager.Instance.GetItem(1).Count);
        Assert.False(Player.self.isDead);
        Assert.Equal(Player.self.maxHp, Player.self.curHp);
        Assert.False(PanelGameRelive.bePanelActive());

        World.RunUntil(120f, PanelGameRelive.bePanelActive);
        Assert.True(PanelGameRelive.bePanelActive());
        Frames.Click(GameObject.Find("ReliveBack"));
        Frames.Run(0.5f);
        Assert.True(PanelGameFail.bePanelActive());
        Assert.Equal(0, PlayerPrefs.GetInt("TankHp0"));
        Frames.Click(GameObject.Find("FailBack"));
        Frames.Run(4f);
        Assert.Null(GameObject.Find("StartPoint"));   // "Clear" loaded
        Assert.True(PanelSelectTank.self.gameObject.activeSelf);
    }

    // the last chapter (ChapterBossEnum.Boss_LPZ), the tank at its full level: after the pigs the boss wave brings BOSS_lpz;
    // its states run through its Animator (Enter, Idle, its attacks): before the tank that stands still its charge (Roar,
    // MoveToAttack, Attack) and its jump onto the tank's place (Laugh, Up, Down, LandUp) each take HP from it; the plane's
    // tornado hurts it; its HP shows on GamePanel, and its death wins the chapter
    [Fact]
    public void TheBossComesItsStatesRunAndItsDeathWins()
    {
        // Index 24 is the last chapter. The setup raises the tank to its full level before the
        // chapter starts.
        World.PlayChapter(24, () => Data.self.UPRoleLv(RoleType.T_Tank, 0, true));
        EnterRoom();
        World.Hold(KeyCode.J, 30f, () => Data.self.curAttackBossNum > 0);
        BOSS_lpz boss = (BOSS_lpz)Data.self.curGroundEnemyBionts.Find(b => b is BOSS_lpz);
        Assert.Equal(Enemy.StateEnum.Enter, boss.curStateType);
        Assert.True(GamePanel.self.BossComePanel.gameObject.activeSelf);
        Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);

        int charge = 0, jump = 0;   // the HP the tank loses to the charge's bite and to the landing
        for (float t = 0f; t < 30f && (charge == 0 || jump == 0); t += Frames.Step)
        {
            // HP is taken each frame, so only that frame's loss is added to the state the boss is
            // in after it.
            int hp = Player.self.curHp;
            Frames.Advance();
            if (boss.curStateType == Enemy.StateEnum.Attack && boss.curAttackI == 1)
            {
                charge += hp - Player.self.curHp;
            }
            if (boss.curStateType == Enemy.StateEnum.LandUp)
            {
                jump += hp - Player.self.curHp;
            }
        }
        Assert.True(charge > 0);
        Assert.True(jump > 0);

        // the plane's tornado can't draw the boss in, but hurts it (200)
        int bossHp = boss.curHp;
        Frames.Click(GameObject.Find("BtnSkill2"));
        Frames.Run(2f);
        // The tornado must not put the boss into Adsorption, though it still takes 200.
        Assert.NotEqual(Enemy.StateEnum.Adsorption, boss.curStateType);
        Assert.True(boss.curHp <= bossHp - 200);
        World.Hold(KeyCode.J, 2f);
        Assert.Equal(boss.curHp * 100 / boss.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        Assert.True(boss.curHp < boss.maxHp);

        World.Hold(KeyCode.J, 30f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Assert.False(boss.gameObject.activeSelf);
    }

    // Escape pauses (game time stops), Continue resumes; the pause button, Quit and its confirmation go back to the tank selection
    [Fact]
    public void PauseStopsTimeAndQuitLeavesTheLevel()
    {
        World.PlayChapter(Chapter);
        Frames.KeyDown(KeyCode.Escape);
        Frames.Advance();
        Assert.True(GamePanel.self.stopPanel.gameObject.activeSelf);
        float t = Time.time;
        Frames.Run(1f);
        // The comparison is exact: while paused, Time.time does not advance at all.
        Assert.Equal(t, Time.time);

        Frames.Click(GameObject.Find("BtnContinue"));
        Frames.Run(1f);
        Assert.True(Time.time > t);

        Frames.Click(GameObject.Find("BtnPause"));
        Frames.Click(GameObject.Find("BtnQuit"));
        Frames.Advance();
        Frames.Click(GameObject.Find("QuitOK"));
        Frames.Run(4f);
        Assert.Null(GameObject.Find("StartPoint"));   // "Clear" loaded
        Assert.True(PanelSelectTank.self.gameObject.activeSelf);
        Assert.False(GamePanel.bePanelActive());
    }
}
