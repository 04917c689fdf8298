using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The month card from the start (GameScenes, offline): its button on the tank selection, its page, the shop's month column.
public class MonthTests
{
    // a tap on the active object of that name, as the host's `click NAME`
    static void Click(string name)
    {
        World.Tap(name, 0.5f);
    }

    [Fact]
    public void MonthCardShowsItsPriceFromRoleSelectionAndTheShopAndBuyingAnswersUnpaid()
    {
        World.Clean();
        AldeniaManager.Online = false;
        GameScenes.Register();
        GameScenes.Start();
        Frames.Run(8f);
        PanelMainMenu.self.BtnStart();
        Frames.Run(0.5f);
        // The snapshot is taken after entering tank selection, so any item an unpaid purchase
        // hands out would show in the comparison.
        string store = LItemManager.Instance.GetItemDataString();

        Click("TankMonth");
        Assert.True(MonthlyPackage.bePanelActive());
        string texts = string.Join("|", MonthlyPackage.self.GetComponentsInChildren<Text>().Select(t => t.text));
        // Texts come in hierarchy order and only active ones count, so reordering the page's Text
        // objects breaks this equality even when nothing visible changes.
        Assert.Equal("半月卡|X19000|X380|X33|首日领取5000金币、100钻石、5体力，之后每天领取1000金币、20钻石、2体力|30元/月|15元/月|确 认", texts);
        Click("MonthBuy");
        Assert.True(MonthlyPackage.bePanelActive(), "unpaid: the page stays");
        Frames.KeyDown(KeyCode.Escape);
        Frames.Run(0.5f);
        Assert.False(MonthlyPackage.bePanelActive());
        Assert.True(PanelSelectTank.bePanelActive());

        // the shop's gift page: the month card is its last column, on sale
        Click("coinsBtn");
        PanelGameShop.self.BtnGift();
        Frames.Run(0.5f);
        // columns[7] is the eighth column, the one whose buy button is BtnBuyGift8.
        Assert.True(PanelGameShop.self.giftScrollView.columns[7].activeInHierarchy);
        Click("BtnBuyGift8");
        Assert.Equal(store, LItemManager.Instance.GetItemDataString());
        Assert.False(LMonthGiftManager.GetIsMonthGiftHasBuy());
        Assert.Empty(Frames.Exceptions);
    }
}
