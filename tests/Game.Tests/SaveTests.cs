using UnityEngine;
using Xunit;

// The game's own added classes that the jobs rest on: the save game (GameDataSave) and the pause (TimeScale).
public class SaveTests
{
    public SaveTests()
    {
        World.Clean();
    }

    [Fact]
    public void SaveGameSurvivesARestart()
    {
        World.Load();
        World.RoleTables();
        Assert.Equal(-1, GameDataSave.GetPassChapterI());
        GameDataSave.ReadGameData();    // first start: the first tank and plane
        Data.self.UPRoleLv(RoleType.T_Tank, 0, false);
        Data.self._savePlayers[0].Hp = 40;  // damaged in a level
        GameDataSave.SaveRoleProperty();
        PanelVip.BuyVip(0, false);      // a paid VIP1 delivers: flag, plane 3, 20 diamonds
        GameDataSave.AddPassChapterI(1, false);   // chapters 1 and 2 won, as PanelGameSuccess records them
        GameDataSave.AddPassChapterI(1, false);
        Data.self.chapterStars[0] = 3;
        Data.self.chapterStars[1] = 2;
        GameDataSave.SaveChapterStars();
        Frames.Quit();

        // a new start: a fresh world and fresh statics; only the device's PlayerPrefs remain
        Frames.Reset();
        LGameEventDispatcher.Reset();
        PanelVip.beBuyVip1 = false;
        World.Load();
        World.RoleTables();
        GameDataSave.ReadGameData();
        Assert.Equal(2, GameDataSave.GetLevel(RoleType.T_Tank, 0));
        Assert.Equal(40, (int)Data.self._savePlayers[0].Hp);
        Assert.Equal(120, (int)Data.self._savePlayers[0].MaxHp);
        Assert.Equal(1, GameDataSave.GetLevel(RoleType.T_Plane, 0));
        Assert.True(GameDataSave.BeHas(RoleType.T_Plane, 2));
        Assert.Equal(55, (int)Data.self._saveFollowC[2].MaxHp);
        Assert.False(GameDataSave.BeHas(RoleType.T_Tank, 1));
        Assert.True(PanelVip.beBuyVip1);
        Assert.False(PanelVip.beBuyVip2);
        Assert.Equal(20, LItemManager.Instance.GetItem(1).Count);
        Assert.Equal(1, GameDataSave.GetPassChapterI());
        Assert.Equal(new[] { 3, 2, 0 }, new[] { Data.self.chapterStars[0], Data.self.chapterStars[1], Data.self.chapterStars[2] });
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void PauseStopsGameTimeUntilEveryPauseIsLifted()
    {
        ElevatorMove lift = null;
        World.Load(() =>
        {
            lift = Frames.Create("Elevator", null, typeof(ElevatorMove)).GetComponent<ElevatorMove>();
            lift.target.position = new Vector3(0, 0, 10);   // 2 s at speed 5
        });
        bool arrived = false;
        lift.Active(() => arrived = true);
        Frames.Run(0.5f);
        ParticleSystem spark = Frames.Create("Spark", null, typeof(ParticleSystem), typeof(DoParticle)).GetComponent<ParticleSystem>();
        Frames.Run(0.5f);
        float z = lift.transform.position.z;
        Assert.InRange(z, 4f, 6f);

        TimeScale.SetPause(true);   // a settlement panel, then a VIP panel over it
        TimeScale.SetPause(true);
        Frames.Run(0.1f);
        Assert.True(spark.IsAlive());   // a paused effect goes on from where it was, not by the time it ran unpaused
        Frames.Run(0.9f);
        TimeScale.SetPause(false);
        Frames.Run(1f);
        Assert.True(TimeScale.GetCurIsPause());
        Assert.Equal(z, lift.transform.position.z);
        Assert.False(arrived);

        TimeScale.SetPause(false);
        Frames.Run(1.5f);
        Assert.False(TimeScale.GetCurIsPause());
        Assert.True(arrived);
        Assert.InRange(lift.transform.position.z, 9.8f, 10.4f);
        Assert.Empty(Frames.Exceptions);
    }
}
