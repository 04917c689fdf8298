/*
 * Offline menu tests that drive the game the way a player does. The constructor boots GameScenes
 * and runs 8 s of frames, so every fact starts at the main menu with the online reward open over
 * it. Click taps a named object and runs half a second. Back presses Escape and waits. Texts joins
 * a panel's visible labels with "|" so a whole panel can be checked in one string. World.Count
 * reads item totals: these tests treat item 1 as diamonds and item 2 as coins. PlayerPrefs keys
 * show which daily counters were saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Menu jobs from the start (GameScenes, offline): login and online reward, shop, VIP and gift packs, treasure hunt, options, back key.
public class ShopTests
{
    public ShopTests()
    {
        // Cleaning comes first because each fact gets a new instance, and the boot must start from
        // an empty world.
        World.Clean();
        AldeniaManager.Online = false;
        GameScenes.Register();
        GameScenes.Start();
        Frames.Run(8f);
        Assert.True(PanelMainMenu.bePanelActive());
        Assert.True(PanelOnlineReward.self.gameObject.activeSelf, "offline: the online reward opens over the main menu");
    }

    // a tap on the active object of that name, as the host's `click NAME`
    static void Click(string name)
    {
        World.Tap(name, 0.5f);
    }

    static void Back()
    {
        // Escape is the back key; the half second lets the closing panel finish.
        Frames.KeyDown(KeyCode.Escape);
        Frames.Run(0.5f);
    }

    static string Texts(Component panel)
    {
        // Only texts active in the hierarchy are joined, so hidden labels never enter the compared
        // string.
        return string.Join("|", panel.GetComponentsInChildren<Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text));
    }

    [Fact]
    public void OnlineRewardOnceAndTheDaysLoginRewardOnceADay()
    {
        PanelOnlineReward.self.BtnReward();
        Frames.Run(2f);
        // The online reward gives 100 diamonds, and the string "1" stored in PlayerPrefs marks it
        // as taken.
        Assert.Equal(100, World.Count(1));
        Assert.Equal("1", PlayerPrefs.GetString("hasGetOnlineReward"));
        Assert.True(PanelSevenLogin.bePanelActive(), "the day's login reward follows");

        Click("btnGet");
        Frames.Run(2f);
        Assert.Equal(1000, World.Count(2));
        Assert.Equal(1, PlayerPrefs.GetInt("saveGetLoginRewardNum"));
        // The claim day is stored as the day of the year, so it is compared with today's.
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("saveGetLoginRewardDay"));
        Assert.False(PanelSevenLogin.bePanelActive());

        // the same day: neither gives again
        PanelMainMenu.self.BtnLogin();
        // Claiming both rewards again on the same day must leave the totals and the claim count
        // where they were.
        Frames.Run(2f);
        Click("btnGet");
        PanelOnlineReward.OpenPanel();
        PanelOnlineReward.self.BtnReward();
        Frames.Run(2f);
        Assert.Equal(100, World.Count(1));
        Assert.Equal(1000, World.Count(2));
        Assert.Equal(1, PlayerPrefs.GetInt("saveGetLoginRewardNum"));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void ShopSellsCoinsForDiamondsRefusesWhenShortAndMoneyPacksAnswerUnpaid()
    {
        // With 60 diamonds, one 50-diamond coin pack leaves 10, too few for a second.
        LItemManager.Instance.AddItem(1, 60);
        PanelMainMenu.self.BtnStart();
        Frames.Run(0.5f);

        Click("coinsBtn");
        Assert.True(PanelGameShop.bePanelActive());
        // The gold column's only visible text is its price.
        Assert.Equal("50", Texts(PanelGameShop.self.goldScrollView));
        Click("BtnBuyGold1");
        // Traced: coins go from 0 to 10000, and diamonds from 60 to 60 − 50 = 10.
        Assert.Equal(10000, World.Count(2));
        Assert.Equal(10, World.Count(1));

        Click("BtnBuyGold1");
        Assert.True(PanelRMBTips.bePanelActive(), "short of diamonds: the diamond pack is offered");
        Frames.Click(PanelRMBTips.self.btnBuy.gameObject);
        Frames.Advance();
        Assert.False(PanelRMBTips.bePanelActive());
        Assert.Equal(10000, World.Count(2));
        Assert.Equal(10, World.Count(1));

        Click("BtnBuyGold2");
        Click("diamondBtn");
        Click("BtnBuyDiamond2");
        // Neither tap changes the totals.
        Assert.Equal(10000, World.Count(2));
        Assert.Equal(10, World.Count(1));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void GiftPacksAndVipShowTheirPriceAnswerUnpaidAndTheRedPacketIsFreeOnce()
    {
        PanelMainMenu.self.BtnLogin();
        Frames.Run(2f);
        Click("btnVipGet");
        Assert.True(PanelVip.bePanelActive());
        Click("btnHVip1");
        Click("btnHVip2");
        // Both VIP flags stay false after tapping both purchase buttons.
        Assert.False(PanelVip.beBuyVip1 || PanelVip.beBuyVip2);
        Back();
        Back();
        PanelMainMenu.self.BtnStart();
        Frames.Run(0.5f);
        // Every unpaid offer below must leave this snapshot unchanged.
        string store = LItemManager.Instance.GetItemDataString();

        Click("diamondBtn");
        PanelGameShop.self.BtnGift();
        Click("BtnBuyGift1");
        Assert.Contains("仅需30元", Texts(PanelGiftRole1CJ.self));
        PanelGiftRole1CJ.self.BtnBuy();
        Back();
        Click("BtnBuyGift3");
        Click("btnVIP_YG");
        // Unity's null check: self stays non-null while the panel is open.
        Assert.True(PanelVip_Gold.self != null, "unpaid: the panel stays");
        Back();
        Assert.False(Data.self.CheckBuyGiftCJ() || PanelVip.beBuyVip1);
        Assert.False(GameDataSave.BeHas(RoleType.T_Tank, 5));
        Assert.Equal(store, LItemManager.Instance.GetItemDataString());

        Click("BtnBuyGift7");
        Frames.Run(1f);
        // The free red packet shows 2000 and 20. After the claim the list shows the paid pack's
        // 30000 and 300.
        Assert.Equal("x2000|x20", Texts(PanelGiftYSQ.self.itemsParentTF));
        Click(PanelGiftYSQ.self.btnGet.name);
        Frames.Run(1f);
        Assert.Equal(2000, World.Count(2));
        Assert.Equal(20, World.Count(1));
        Assert.Equal("x30000|x300", Texts(PanelGiftYSQ.self.itemsParentTF));
        Click(PanelGiftYSQ.self.btnBuy.name);
        Back();
        Click("BtnBuyGift7");
        Frames.Run(1f);
        // On reopening the claim button is hidden and the totals stay the same, so the free claim
        // works only once.
        Assert.False(PanelGiftYSQ.self.btnGet.gameObject.activeSelf, "the free claim is taken");
        Assert.Equal(2000, World.Count(2));
        Assert.Equal(20, World.Count(1));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void TreasureHuntSpendsItsCurrencyGivesFromItsPoolAndStopsAtTheDailyCap()
    {
        // 1000 coins covers three hunts at 100 each.
        LItemManager.Instance.AddItem(2, 1000);
        PanelMainMenu.self.BtnStart();
        Frames.Run(0.5f);
        PanelSelectTank.self.BtnFindTreasure();
        Frames.Run(0.5f);
        Assert.Contains("今日还可普通寻宝3次", Texts(PanelLucky.self));

        for (int i = 0; i < 3; i++)
        {
            int coins = World.Count(2), diamonds = World.Count(1), debris = World.Count(30);
            Click("btnFind");
            string got = Texts(PanelLuckyGet.self);
            // Each hunt costs 100 coins and gives one of three results: 200 coins, 5 diamonds, or
            // 1 of item 30. For example, 1000 coins become 900, then 1100 on a coin draw.
            Assert.True((got == "X200" && World.Count(2) == coins - 100 + 200 && World.Count(1) == diamonds)
                || (got == "X5" && World.Count(2) == coins - 100 && World.Count(1) == diamonds + 5)
                || (got == "X1" && World.Count(2) == coins - 100 && World.Count(30) == debris + 1), got);
            Back();
        }
        int left = World.Count(2);
        Click("btnFind");
        // A fourth hunt spends nothing, and the saved counter stays at the cap of 3.
        Assert.Equal(left, World.Count(2));
        Assert.Contains("今日普通寻宝次数已达上限", Texts(PanelLucky.self));
        Assert.Equal(3, PlayerPrefs.GetInt("curNomalLuckLimitNum"));

        // the special hunt costs 30 diamonds: short, it offers the diamond pack and gives nothing
        LItemManager.Instance.UseItem(1, World.Count(1), null);
        Click("btnSpecialFind");
        Assert.True(PanelRMBTips.bePanelActive());
        Assert.Equal(0, PlayerPrefs.GetInt("curSpeicalLuckLimitNum"));
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void OptionsMusicSwitchesEverySoundAndHelpAndAboutOpenAndClose()
    {
        // This Back closes the online reward, so options open over the main menu.
        Back();
        PanelMainMenu.self.BtnOption();
        Frames.Run(0.5f);
        SoundEffectMgr sound = SoundEffectMgr.self;
        PanelGameOption.self.BtnMusic();
        // Muting brings all four sources to 0. Turning music back on gives 1 each, a total of 4.
        Assert.Equal(0f, sound.bgAS.volume + sound.effectAS.volume + sound.speakAS.volume + sound.loopaudio.volume);
        Assert.Equal("音乐：关", Texts(PanelGameOption.self));

        PanelGameOption.self.BtnHelp();
        Assert.True(PanelGameOption.self.panelHelp.gameObject.activeSelf);
        Back();
        Assert.False(PanelGameOption.self.panelHelp.gameObject.activeSelf);
        PanelGameOption.self.BtnAbout();
        Assert.True(PanelGameOption.self.panelAbout.gameObject.activeSelf);
        // About closes through its own back button, not the back key.
        PanelGameOption.self.panelAbout.BtnBack();
        Assert.False(PanelGameOption.self.panelAbout.gameObject.activeSelf);

        PanelGameOption.self.BtnMusic();
        Assert.Equal(4f, sound.bgAS.volume + sound.effectAS.volume + sound.speakAS.volume + sound.loopaudio.volume);
        Back();
        // Back destroys the options panel, and Unity's == null reports that.
        Assert.True(PanelGameOption.self == null);
        Assert.Empty(Frames.Exceptions);
    }

    // Back closes the top panel (PanelAction) from the start on: online reward, the day's login, the licence page, the CD-key page
    [Fact]
    public void BackKeyClosesTheTopPanel()
    {
        Back();
        Assert.False(PanelOnlineReward.self.gameObject.activeSelf);
        // Closing the online reward with Back gives nothing, so diamonds stay at 0.
        Assert.Equal(0, World.Count(1));
        Assert.True(PanelSevenLogin.bePanelActive());
        Back();
        Assert.False(PanelSevenLogin.bePanelActive());
        Assert.True(PanelBanHao.self != null && PanelBanHao.self.gameObject.activeSelf, "the licence page follows the login");
        Back();
        Assert.True(PanelBanHao.self == null);

        PanelMainMenu.self.BtnCDKey();
        Frames.Run(0.5f);
        CDKeyPanel cdKey = PanelMainMenu.self.cdKeyPanel;
        Assert.True(cdKey.gameObject.activeSelf);
        Back();
        Assert.False(cdKey.gameObject.activeSelf);
        // Only the main menu's own entry is left.
        Assert.Single(UiMgr.self.PanelAction);   // the main menu's own: Back there asks to leave the game
        Assert.Empty(Frames.Exceptions);
    }
}
