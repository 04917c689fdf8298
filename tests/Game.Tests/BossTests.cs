using UnityEngine;
using Xunit;

// The other bosses of the boss chapters (jobs.md #8a): the start to the main menu, the pool, then the boss chapter as
// PanelLevelGoal's Start loads it (ChapterMgr.loadGameLevel); the tank is driven by the keys a player presses.
public class BossTests
{
    static void PlayChapter(int chapter)
    {
        World.Clean();
        GameScenes.Register();
        GameScenes.Start();
        Frames.Run(8f);
        LItemManager.Instance.AddItem(ItemID.GameLevel, chapter);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_YSQ, -2);   // the chapter map's red-packet hint seen before
        PanelMainMenu.self.BtnStart();
        UiMgr.self.loadGameData();
        Frames.Run(5f);
        Data.self.selectChapterI = chapter;
        ChapterMgr.self.loadGameLevel(chapter);
        Frames.Run(8f);
    }

    // a key held down for that long, or until done
    static void Hold(KeyCode key, float seconds, System.Func<bool> done = null)
    {
        for (float t = 0f; t < seconds && (done == null || !done()); t += Frames.Step)
        {
            Frames.KeyDown(key);
            Frames.Advance();
        }
    }

    // chapter 20 (Boss_DDZ): after the pigs the boss wave brings BossShoePig; it drives in invincible, its pigs taunt, it
    // fires its gun, the pigs start the special attacks (attack 1); its HP shows on GamePanel; at its death the pigs jump
    // down, taunt and run off with it, and that wins the chapter. Chapter 15 (Boss_Virus), a fly chapter: after the
    // take-off the sky's wave brings the Virus; it flies in, winds up, laughs and attacks along its paths while the plane
    // shoots it; its HP shows, and its death wins the chapter
    [Fact]
    public void EachBossComesItsStatesRunItsHpShowsAndItsDeathWins()
    {
        PlayChapter(GameScenes.ShoePigChapter);
        Hold(KeyCode.D, 0.3f);
        Frames.Run(2f);
        Hold(KeyCode.J, 30f, () => Data.self.curAttackBossNum > 0);
        BossShoePig pig = Object.FindObjectOfType<BossShoePig>();
        Assert.Equal(Enemy.StateEnum.Walk, pig.curStateType);
        Assert.True(pig.BeInvincible);
        Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);
        Hold(KeyCode.J, 10f, () => pig.curStateType == Enemy.StateEnum.Attack && pig.curAttackI == 1);
        Assert.Equal(PigShow.ShowEnum.SpecialMiddle, pig.threePigMgr.pigShows[2].curShowEnum);
        Assert.True(pig.curHp < pig.maxHp);
        Assert.Equal(pig.curHp * 100 / pig.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        Hold(KeyCode.J, 30f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Assert.False(pig.gameObject.activeSelf);
        Assert.Equal(PigShow.ShowEnum.LandEscape, pig.threePigMgr.pigShows[0].curShowEnum);

        PlayChapter(GameScenes.VirusChapter);
        Hold(KeyCode.D, 0.3f);     // onto the take-off point
        Virus virus = null;
        for (float t = 0f; t < 20f && virus == null; t += 0.5f)
        {
            Frames.Run(0.5f);
            virus = Object.FindObjectOfType<Virus>();
        }
        Assert.Equal(1, Data.self.curAttackBossNum);
        for (float t = 0f; t < 10f && !(virus.curStateType == ObjectBase.StateEnum.Attack && virus.curAttackI == 2); t += Frames.Step)
        {
            Frames.Advance();      // in, the wind-up, the laugh, attack 2
        }
        Assert.Equal(ObjectBase.StateEnum.Attack, virus.curStateType);
        Assert.True(virus.curHp < virus.maxHp);
        Assert.Equal(virus.curHp * 100 / virus.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        Frames.Run(10f);
        Assert.True(Data.self.isGameWin);
        Assert.False(virus.gameObject.activeSelf);
        Assert.Equal(0, Data.self.curAttackBossNum);
    }
}
