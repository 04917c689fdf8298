/*
 * Tests how panels and Data react when a purchase answers unpaid. Each fact compares the item
 * store's serialized string before and after, so any grant or spend shows up. The constructor
 * cleans the world and registers the RMB tips prefab as a bare Canvas, so coin and diamond offers
 * can open. Each fact loads the world itself, and loads role tables only where role data is
 * needed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The SDK stand-in as the game's panels and Data use it: purchases answer unpaid, the item store spends and refuses, CD-keys are refused.
public class SdkTests
{
    public SdkTests()
    {
        World.Clean();
        Frames.RegisterPrefab(PanelRMBTips.panelName, go => go.AddComponent<Canvas>());
    }

    [Fact]
    public void RoleSoldForMoneyAnswersUnpaidAndGivesNothing()
    {
        World.Load();
        World.RoleTables();
        // Only index 4 is filled, with a role priced in RMB whose bought item is Role5_T; the
        // other entries stay null.
        RoleCostData.self.buyTankCost = new RoleCost[5];
        RoleCostData.self.buyTankCost[4] = new RoleCost { buyRoleCost = new CostDatas { costType = PayTypeEnum.RMB, buyItemId = (ItemEnum)ItemID.Role5_T } };
        // With 1000 of item 2 on hand, having too few coins cannot be why nothing is granted.
        LItemManager.Instance.AddItem(2, 1000);
        string before = LItemManager.Instance.GetItemDataString();

        bool bought = false;
        Data.self.unLockGameRoleBuy(RoleType.T_Tank, 4, () => bought = true, null);
        // One frame passes so that a deferred purchase callback would have run before the checks.
        Frames.Advance();
        Assert.False(bought);
        Assert.False(GameDataSave.BeHas(RoleType.T_Tank, 4));
        Assert.Equal(before, LItemManager.Instance.GetItemDataString());
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void UpgradeSpendsCoinsWhenThereAreEnoughAndElseOffersAnUnpaidTopUp()
    {
        World.Load();
        World.RoleTables();
        GameDataSave.ReadGameData();    // as the main menu starts: the first tank and plane, level 1
        int changes = 0;
        // AddItem raises ItemChangedHandler once, so the count tracks each change to the store.
        Data.self.ItemChangedHandler += () => changes++;
        LItemManager.Instance.AddItem(2, 150);
        Assert.Equal(1, changes);

        int upgraded = 0;
        // Traced: 150 coins, less 100 for the level 1 to 2 upgrade, leaves 50. MaxHp rises to 120
        // and Hp is refilled to match.
        Data.self.upLVGameRoleBuy(RoleType.T_Tank, 0, false, () => upgraded++, null);
        Assert.Equal(1, upgraded);
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        Assert.Equal(50, LItemManager.Instance.GetItem(2).Count);
        Assert.Equal(2, changes);
        Assert.Equal(120, (int)Data.self._savePlayers[0].MaxHp);
        Assert.Equal(120, (int)Data.self._savePlayers[0].Hp);

        // 50 coins is short of the next level's cost, so the offer opens and the success callback
        // does not run.
        Data.self.upLVGameRoleBuy(RoleType.T_Tank, 0, false, () => upgraded++, null);
        Assert.True(PanelRMBTips.bePanelActive(), "short of coins: the coin pack is offered");
        Assert.Contains("金币不足", PanelRMBTips.self.promptText.text);
        Frames.Click(PanelRMBTips.self.btnBuy.gameObject);
        Frames.Advance();
        Assert.False(PanelRMBTips.bePanelActive());
        // An empty PanelAction means closing the offer left no back-key entry behind.
        Assert.Empty(UiMgr.self.PanelAction);
        Assert.Equal(1, upgraded);
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        Assert.Equal(50, LItemManager.Instance.GetItem(2).Count);
        Assert.Equal(2, changes);
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void CdKeyIsRefusedWithATipAndGivesNothing()
    {
        World.Load();
        CDKeyPanel panel = Frames.Create("CDKeyPanel", UiMgr.self.uiCanvas.transform, typeof(CDKeyPanel)).GetComponent<CDKeyPanel>();
        string before = LItemManager.Instance.GetItemDataString();

        panel.cdkeyInput.text = "VIP-2017-ABCD";
        panel.getCdKeyBack();
        Frames.Run(0.5f);
        // Single also fails if more than one tip is showing.
        ShowWordTips tip = UiMgr.self.panelShowTips.GetComponentsInChildren<ShowWordTips>().Single();
        Assert.Equal("兑换码无效", tip.wordTip.text);
        Assert.Equal(before, LItemManager.Instance.GetItemDataString());
        // -1 means no chapter passed, so the key unlocked no progress.
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
        Assert.Empty(Frames.Exceptions);
    }
}
