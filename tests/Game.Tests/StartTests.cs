using UnityEngine;
using Xunit;

public class StartTests
{
    // the start as the host runs it: first scene, loading bar, "UIScene", "Clear", the main menu with the player's id
    [Fact]
    public void StartReachesTheMainMenuShowingThePlayerId()
    {
        Frames.Reset();
        // Deleting the prefs means no earlier save shapes the start. The label must still match
        // GetUID.
        PlayerPrefs.DeleteAll();
        GameScenes.Register();
        GameScenes.Start();

        // 8 s covers the loading bar and the scene changes up to the main menu.
        Frames.Run(8f);

        Assert.True(PanelMainMenu.bePanelActive());
        Assert.Equal("玩家编号：" + AldeniaManager.GetInstance.GetUID(), PanelMainMenu.self.ID.text);
    }
}
