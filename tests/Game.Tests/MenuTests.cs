using System;
using LSDK;
using UnityEngine;
using Xunit;

// The menu jobs from the start, as a player taps them: main menu, tank and plane selection, upgrade, chapter select and
// level goal, repair and energy. Each reads Data, the save, the item store or a panel.
public class MenuTests
{
    /// <summary>
    /// Item ids in the item store. The save keeps each count under "LItem_" plus the id, which is
    /// how ModeTests reads LItem_1 to LItem_4. Passed counts chapters won: 2 opens chapters 1 to 3.
    /// </summary>
    const int Diamond = 1, Coin = 2, Energy = 3, Passed = 4;

    public MenuTests()
    {
        // xUnit builds a new instance for every Fact, so each test starts from a clean world and
        // save.
        World.Clean();
    }

    // the start as the host runs it, up to the main menu
    static void Start()
    {
        GameScenes.Register();
        GameScenes.Start();
        // Five seconds of frames covers the start up to the main menu; the assert fails if it
        // takes longer.
        Frames.Run(5f);
        Assert.True(PanelMainMenu.bePanelActive());
    }

    // a tap on the active object of that name, then the frames for its animation
    static void Tap(string name, float seconds = 1.5f)
    {
        World.Tap(name, seconds);
    }

    // main menu -> tank -> plane -> "Data" -> chapter select (a suggested role not owned yet: the first Start goes back to an owned one)
    static void ToChapters()
    {
        Tap("btnStart");
        Tap("TankStart");
        // A second page means the first Start only switched back to an owned tank. The tap that
        // leaves the page is the next one.
        if (PanelSelectTank.bePanelActive())
        {
            Tap("TankStart");
        }
        // Four seconds because this Start loads the "Data" scene before the chapter map opens.
        Tap("PlaneStart", 4f);
        Assert.True(PanelSelectChapter.bePanelActive());
    }

    [Fact]
    public void MainMenuOpensOptionsCdKeyAndTheChannelLogin()
    {
        LBaseData.gameChannel = LGameChannel.L360;
        // The channel is static, so the finally block restores it even when an assert fails; later
        // tests then run on the default channel.
        try
        {
            Start();
            Tap("btnOption");
            Assert.NotNull(World.Find("PanelGameOption"));
            Tap("btnCDKey");
            Assert.True(PanelMainMenu.self.cdKeyPanel.gameObject.activeInHierarchy);
            Assert.NotNull(World.Find("btn360"));   // a 360 build shows its login until the player has logged in
            Tap("btn360");
            Tap("btnStart");
            Assert.True(PanelSelectTank.bePanelActive());
            // Exceptions thrown inside frames do not fail a tap, so each test checks the collected
            // list at its end.
            Assert.Empty(Frames.Exceptions);
        }
        finally
        {
            LBaseData.gameChannel = LGameChannel.LDefault;
        }
    }

    [Fact]
    public void SelectingAndUnlockingRolesIsSavedAndStartLoadsTheChapters()
    {
        // Exactly tank 2's price, so the unlock leaves the count at 0 and the next unlock is
        // short.
        LItemManager.Instance.AddItem(Coin, 5000);
        LItemManager.Instance.AddItem(30, 30);   // tank 4's debris
        Start();
        Tap("btnStart");
        Tap("TankRight");
        // Page indexes are 0-based: one TankRight from tank 1 is index 1. The choice reaches the
        // save at once.
        Assert.Equal(1, Data.self.curPlayerI);
        Assert.Equal(1, PlayerPrefs.GetInt("curPlayerI"));
        Tap("TankUnLock");                         // 5000 coins
        Assert.True(GameDataSave.BeHas(RoleType.T_Tank, 1));
        Assert.Equal(0, World.Count(Coin));
        Assert.Null(World.Find("TankUnLock"));           // the page shows the owned role: upgrade instead of unlock
        Assert.NotNull(World.Find("TankUpgrade"));
        Tap("TankRight");
        Tap("TankUnLock");                         // 10000 coins: short
        Assert.False(GameDataSave.BeHas(RoleType.T_Tank, 2));
        Assert.True(PanelRMBTips.bePanelActive());
        Tap("RMBBack");
        // On to index 3, tank 4, the one the debris pays for.
        Tap("TankRight");
        Tap("TankUnLock");                         // 30 debris
        Assert.True(GameDataSave.BeHas(RoleType.T_Tank, 3));
        Assert.Equal(0, World.Count(30));

        Tap("TankStart");
        Assert.True(PanelSelectPlane.bePanelActive());
        // Left from plane 0 wraps to the last plane, index 5.
        Tap("PlaneLeft");
        Assert.Equal(5, PlayerPrefs.GetInt("curFollowCI"));
        Tap("PlaneUnLock");                        // money: answers unpaid
        Assert.False(GameDataSave.BeHas(RoleType.T_Plane, 5));
        // Back to plane 0, the owned one, so Start is allowed.
        Tap("PlaneRight");
        Tap("PlaneStart", 4f);
        Assert.NotNull(Data.self.objectPool);      // scene "Data" loaded
        Assert.True(PanelSelectChapter.bePanelActive());
        // The tank page was left on index 3, so that is the tank taken into the chapters.
        Assert.Equal(3, Data.self.curPlayerI);
        Assert.Equal(0, Data.self.curFollowCI);
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void UpgradeRaisesTheLevelAndHpForCoinsAndRefusesWhenShort()
    {
        // Exactly the level 1 to 2 cost, so the second upgrade is short.
        LItemManager.Instance.AddItem(Coin, 1000);
        Start();
        Tap("btnStart");
        Tap("TankUpgrade");
        Assert.True(PanelTankUpdate.bePanelActive());
        Tap("TankUpdateUpLv");                     // level 1 -> 2 costs 1000
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        Assert.Equal(1200, PlayerPrefs.GetInt("TankMaxHp0"));
        // The upgrade raises the current HP along with the maximum.
        Assert.Equal(1200, PlayerPrefs.GetInt("TankHp0"));
        Assert.Equal(0, World.Count(Coin));
        Tap("TankUpdateUpLv");
        Assert.True(PanelRMBTips.bePanelActive());
        Tap("RMBBack");
        Tap("TankUpdateMaxLevel");                 // money: answers unpaid
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        Tap("TankUpdateBack");
        Assert.True(PanelSelectTank.bePanelActive());

        // chapter 3's goal suggests a plane: all owned, the last one not at max level -> its upgrade pop-up
        LItemManager.Instance.AddItem(Passed, 2);
        // Starts at 1 because plane 0 is owned from the start. Afterwards every plane is owned, so
        // the goal can only suggest an upgrade.
        for (int i = 1; i < Data.MaxFollowC; i++)
        {
            GameDataSave.BuyRole(RoleType.T_Plane, i);
        }
        // Back to the main menu, because ToChapters begins with btnStart.
        Tap("TankBack");
        ToChapters();
        Tap("ChapterStart");
        Tap("GoalUpLv");
        Assert.True(PanelUpdate.bePanelActive());
        // The tank upgrade left 0 coins, so the plane upgrade needs its own 1000.
        LItemManager.Instance.AddItem(Coin, 1000);
        Tap("UpdateUPLV");
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Plane, 5));
        // At level 2: 1200 + 240 = 1440.
        Assert.Equal(1200 + 120 * 2, PlayerPrefs.GetInt("PlaneMaxHp5"));   // base 1200, +120 a level
        Tap("UpdateMAXLV");                        // money: answers unpaid
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Plane, 5));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void ChapterSelectShowsStarsAndLocksAndTheGoalStartsTheChapterForOneEnergy()
    {
        LItemManager.Instance.AddItem(Passed, 2);
        // Star keys are 0-based: chapterStars0 is ChapterItem1.
        PlayerPrefs.SetInt("chapterStars0", 3);
        PlayerPrefs.SetInt("chapterStars1", 1);
        Start();
        ToChapters();
        Assert.Equal(3, ActiveStars("ChapterItem1"));
        Assert.Equal(1, ActiveStars("ChapterItem2"));
        // Taken before the scroll so the same RectTransform is read after it.
        RectTransform pages = PanelSelectChapter.self.chapterMap.chaptersTF;
        Tap("ChapterRight");
        // Each page is 1000 wide. The first page sits at 0, so the second is at -1000.
        Assert.Equal(-1000f, pages.anchoredPosition3D.x);   // the second page of five
        Tap("ChapterItem4");                       // locked: chapters 1-3 only
        Assert.False(PanelLevelGoal.bePanelActive());
        Tap("ChapterItem2");
        Assert.True(PanelLevelGoal.bePanelActive());
        Assert.Equal("第2关", PanelLevelGoal.self.chanpterNumTX.text);
        // Saved 0-based: chapter 2 is 1.
        Assert.Equal(1, PlayerPrefs.GetInt("selectChapterI"));
        Tap("GoalBack");
        Tap("ChapterStart");                       // the next chapter
        // With 2 chapters passed, the next chapter is index 2, chapter 3.
        Assert.Equal(2, Data.self.selectChapterI);

        Tap("GoalStart", 4f);
        // A first run begins with 10 energy (see beFirst below), and the start spends one.
        Assert.Equal(9, World.Count(Energy));
        Assert.True(GamePanel.bePanelActive());   // chapter 3's scene is loaded and the level's panel opens
        Assert.NotNull(GameObject.Find("StartPoint"));
    }

    static int ActiveStars(string item)
    {
        int n = 0;
        // Enumerating a Transform yields only its direct children, the stars. activeSelf ignores
        // whether the parent is shown.
        foreach (Transform star in World.Find(item).GetComponent<ChapterItem>().starsTF)
        {
            n += star.gameObject.activeSelf ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void TheGoalAsksForRepairThenEnergyAndBothAreBoughtWithDiamonds()
    {
        // With beFirst set, the first-run energy is not granted, so the count starts at 0.
        PlayerPrefs.SetInt("beFirst", 1);           // not the first run: energy as saved, none left
        // 60 diamonds: 10 for the repair and 50 for the energy, leaving none for the second
        // repair.
        LItemManager.Instance.AddItem(Diamond, 60);
        Start();
        // Set after Start, so the save loaded at start does not overwrite it.
        Data.self._savePlayers[0].Hp = 0;          // the tank came back broken
        ToChapters();
        Tap("ChapterStart");
        Tap("GoalStart");
        Assert.True(PanelGameRepair.self.gameObject.activeSelf);
        Tap("GameRepairRepair");                   // 10 diamonds, then Start again: no energy
        // Tank 1's full HP at level 1.
        Assert.Equal(1100, PlayerPrefs.GetInt("TankHp0"));
        Assert.Equal(50, World.Count(Diamond));
        Assert.True(PanelHeartTips.self.gameObject.activeSelf);
        Tap("HeartBuy");                           // 10 energy x 5 diamonds
        Assert.Equal(10, World.Count(Energy));
        Assert.Equal(0, World.Count(Diamond));
        Assert.False(PanelHeartTips.self.gameObject.activeSelf);
        Data.self._saveFollowC[0].Hp = 0;
        Tap("GoalStart");
        Tap("GameRepairRepair");                   // short of diamonds
        Assert.True(PanelRMBTips.bePanelActive());
        Assert.Equal(0, (int)Data.self._saveFollowC[0].Hp);
        // The refused repair also keeps the start from spending energy.
        Assert.Equal(10, World.Count(Energy));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void EnergyComesBackOverTime()
    {
        PlayerPrefs.SetInt("beFirst", 1);
        LItemManager.Instance.AddItem(Energy, 5);
        PlayerPrefs.SetString("beEnaryTime", "1");
        // 1300 s at 600 s an energy gives 2 energy, 5 + 2 = 7, with 100 s into the next. That
        // leaves about 500 s; the lower bound allows for the seconds the start itself takes.
        PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-1300).ToString());   // 600 s an energy
        Start();
        Assert.Equal(7, World.Count(Energy));
        Assert.InRange(EnargyMgr.self.subTime, 490, 500);
    }
}
