using UnityEngine;
using Xunit;

// The other win rules of a chapter: hold out until the timer runs out (Limit_Time, chapter
// 12), break the cages (SmashCage, chapter 13), reach the end (Reach_End, chapter 14); each wins the chapter and opens
// the success panel. The chapter loads as PanelLevelGoal's Start loads it (ChapterMgr.loadGameLevel), as in LevelTests.
public class WinRuleTests
{
    // the win, then the success panel with the chapter passed
    static void AssertWon(int chapter)
    {
        Assert.True(Data.self.isGameWin);
        // Eight seconds of frames give the success panel time to open after the win.
        Frames.Run(8f);
        Assert.True(PanelGameSuccess.bePanelActive());
        Assert.Equal(chapter, GameDataSave.GetPassChapterI());
    }

    [Fact]
    public void TheTimerTheCagesAndTheEndPointEachWinTheirChapter()
    {
        // Limit_Time: the room's pigs all killed does not win; the timer at 0 with the tank and the plane alive does
        World.PlayChapter(GameScenes.LimitTimeChapter);
        World.Hold(KeyCode.D, 0.3f, () => false);
        // Stops at 3 rescued while the timer is still above 0, so the next asserts show that the
        // kills alone leave the chapter unwon.
        World.Hold(KeyCode.J, 15f, () => ChapterMgr.self.CurResucedEnemyNum == 3);
        Assert.True(ChapterMgr.self.CurLimitTm > 0f);
        Assert.False(Data.self.isGameWin);
        // Hold returns quietly when its time runs out, so a timeout fails only at the assert
        // below.
        World.Hold(KeyCode.J, 15f, () => Data.self.isGameWin);
        Assert.True(ChapterMgr.self.CurLimitTm <= 0f);
        AssertWon(GameScenes.LimitTimeChapter);

        // SmashCage: the tank's shots break the cages; the last wins
        World.PlayChapter(GameScenes.SmashCageChapter);
        World.Hold(KeyCode.D, 0.3f, () => false);
        World.Hold(KeyCode.J, 30f, () => Data.self.isGameWin);
        // chaptersCtrl is indexed by chapter number, so the count must reach that chapter's
        // smashCageNum.
        Assert.Equal(ChapterMgr.self.chaptersCtrl[GameScenes.SmashCageChapter].smashCageNum, ChapterMgr.self.CurSmashCageNum);
        AssertWon(GameScenes.SmashCageChapter);

        // Reach_End: walking right into the end point wins
        World.PlayChapter(GameScenes.ReachEndChapter);
        World.Hold(KeyCode.D, 5f, () => Data.self.isGameWin);
        AssertWon(GameScenes.ReachEndChapter);
    }
}
