using UnityEngine;
using Xunit;

// The other bosses of the boss chapters: the start to the main menu, the pool, then the boss chapter as
// PanelLevelGoal's Start loads it (ChapterMgr.loadGameLevel); the tank is driven by the keys a player presses.
public class BossTests
{
    // chapter 5 (Boss_GTPHW): after the pigs the boss wave brings Boss0_0; it enters and walks in invincible, then attacks
    // (its Attack sub-state shows the attack, whose shell takes HP from the tank); its HP shows on GamePanel; at its death
    // its robot Boss0_1 comes where it stood, enters, attacks (its fourth attack's big missile hurts the tank), and its
    // death wins the chapter;
    // chapter 20 (Boss_DDZ): after the pigs the boss wave brings BossShoePig; it drives in invincible, its pigs taunt, it
    // fires its gun (whose bullet takes HP from the tank), the pigs start the special attacks (attack 1); its HP shows on
    // GamePanel; at its death the pigs jump down, taunt and run off with it, and that wins the chapter. Chapter 15
    // (Boss_Virus), a fly chapter: after the take-off the sky's wave brings the Virus with its warning; it flies in high,
    // winds up, laughs and attacks round its paths: its shots hurt the plane (plane 2) left alone below it, its venom sticks
    // to it; left there the plane dies, and one press of the relive panel's button brings it back for its price; the fly
    // skill's wingmen fire at it and fly into it; steered up into its line the plane shoots it; its HP shows, and its death
    // wins the chapter
    [Fact]
    public void EachBossComesItsStatesRunItsHpShowsAndItsDeathWins()
    {
        // Chapter 5 first. The D press and the two seconds' run take the tank into the room, as
        // EnterRoom does in LevelTests.
        World.PlayChapter(GameScenes.GTPHWChapter);
        World.Hold(KeyCode.D, 0.3f);
        Frames.Run(2f);
        // The 30 seconds are an upper bound. If the boss wave never comes, the Hold returns and
        // the asserts below fail instead of the test hanging.
        World.Hold(KeyCode.J, 30f, () => Data.self.curAttackBossNum > 0);
        Boss0_0 tank = Object.FindObjectOfType<Boss0_0>();
        Assert.Equal(Enemy.StateEnum.Enter, tank.curStateType);
        Assert.True(tank.BeInvincible);
        // The text is curHp * 100 / maxHp in integer division, so a full boss reads "100%" and 999
        // of 1000 reads "99%", not "99.9%".
        Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);
        int hp = Player.self.curHp;
        // The wait needs both the Attack state and the active attack object, so the assert below
        // checks what ended the wait.
        World.Hold(KeyCode.J, 10f, () => tank.curStateType == Enemy.StateEnum.Attack && tank.attacks[tank.curAttackI].gameObject.activeSelf);
        Assert.True(tank.attacks[tank.curAttackI].gameObject.activeSelf);
        // hp was taken before the attack began, so any loss in these 2 seconds counts as the
        // shell's hit.
        World.Hold(KeyCode.J, 2f, () => Player.self.curHp < hp);
        Assert.True(Player.self.curHp < hp);   // its shell reached the tank
        World.Hold(KeyCode.J, 1f);
        Assert.True(tank.curHp < tank.maxHp);
        Assert.Equal(tank.curHp * 100 / tank.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        World.Hold(KeyCode.J, 10f, () => Object.FindObjectOfType<Boss0_1>() != null);
        Boss0_1 robot = Object.FindObjectOfType<Boss0_1>();
        // The robot appears only once the tank is gone, and the bar restarts at "100%" for the
        // robot's own HP.
        Assert.False(tank.gameObject.activeSelf);
        Assert.Equal(Enemy.StateEnum.Enter, robot.curStateType);
        Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);
        // No key is held here, so the tank neither moves nor fires. The wait ends at attack index
        // 3 with BigDaoDanTF hidden again, or after 20 seconds.
        for (float t = 0f; t < 20f && !(robot.curAttackI == 3 && !robot.BigDaoDanTF.gameObject.activeSelf); t += Frames.Step)
        {
            Frames.Advance();   // the tank stands still until the robot fires its big missile (attack 3)
        }
        // HP is taken after that wait, so the loss checked below is the one that follows the
        // missile.
        hp = Player.self.curHp;
        for (float t = 0f; t < 3f && Player.self.curHp == hp; t += Frames.Step)
        {
            Frames.Advance();
        }
        Assert.True(Player.self.curHp < hp);   // the big missile reached the tank
        World.Hold(KeyCode.J, 10f, () => robot.curStateType == Enemy.StateEnum.Attack && robot.attacks[robot.curAttackI].gameObject.activeSelf);
        Assert.True(robot.attacks[robot.curAttackI].gameObject.activeSelf);
        World.Hold(KeyCode.J, 1f);
        Assert.True(robot.curHp < robot.maxHp);
        Assert.Equal(robot.curHp * 100 / robot.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        World.Hold(KeyCode.J, 30f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Assert.False(robot.gameObject.activeSelf);
        Assert.Equal(0, Data.self.curAttackBossNum);

        // The same world carries on into chapter 20.
        World.PlayChapter(GameScenes.ShoePigChapter);
        World.Hold(KeyCode.D, 0.3f);
        Frames.Run(2f);
        World.Hold(KeyCode.J, 30f, () => Data.self.curAttackBossNum > 0);
        BossShoePig pig = Object.FindObjectOfType<BossShoePig>();
        // This boss comes in Walk, not Enter as Boss0_0 does.
        Assert.Equal(Enemy.StateEnum.Walk, pig.curStateType);
        Assert.True(pig.BeInvincible);
        Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);
        // One Hold covers both the gun's bullet and the change to attack 1, so hp is taken before
        // both.
        hp = Player.self.curHp;
        World.Hold(KeyCode.J, 10f, () => pig.curStateType == Enemy.StateEnum.Attack && pig.curAttackI == 1);
        Assert.Equal(PigShow.ShowEnum.SpecialMiddle, pig.threePigMgr.pigShows[2].curShowEnum);
        Assert.True(Player.self.curHp < hp);   // the gun's bullet (PigShoeBullet) reached the tank
        Assert.True(pig.curHp < pig.maxHp);
        Assert.Equal(pig.curHp * 100 / pig.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        World.Hold(KeyCode.J, 30f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Assert.False(pig.gameObject.activeSelf);
        Assert.Equal(PigShow.ShowEnum.LandEscape, pig.threePigMgr.pigShows[0].curShowEnum);

        // The setup runs before the chapter starts. The 25 diamonds pay one relive of 10 and leave
        // the 15 checked after the click.
        World.PlayChapter(GameScenes.VirusChapter, () =>
        {
            // plane 2 bought for its 5000 coins: plane 1 has no fly skill
            LItemManager.Instance.AddItem(ItemID.GetPayTypeItemId(PayTypeEnum.Coin), 5000);
            Data.self.unLockGameRoleBuy(RoleType.T_Plane, 1, null, null);
            // Index 1 is plane 2, the plane bought just above.
            Data.self.curFollowCI = 1;
            LItemManager.Instance.AddItem(ItemID.GetPayTypeItemId(PayTypeEnum.Diamond), 25);
        });
        World.Hold(KeyCode.D, 0.3f);     // onto the take-off point
        Virus virus = null;
        // This polls every half second for 20 seconds at most. If no Virus is found, virus stays
        // null and the loop below throws.
        for (float t = 0f; t < 20f && virus == null; t += 0.5f)
        {
            Frames.Run(0.5f);
            virus = Object.FindObjectOfType<Virus>();
        }
        Assert.Equal(1, Data.self.curAttackBossNum);
        FlyRunPanel flyPanel = GamePanel.self.flyShootPanel.GetComponent<FlyRunPanel>();
        Assert.True(flyPanel.flyBossComeWarn.activeSelf);   // its warning shows for its clip
        int planeHp = FollowC.self.curHp;
        for (float t = 0f; t < 10f && !(virus.curStateType == ObjectBase.StateEnum.Attack && virus.curAttackI == 2); t += Frames.Step)
        {
            Frames.Advance();      // in, the wind-up, attack 0, the laugh, attack 2
        }
        Assert.False(flyPanel.flyBossComeWarn.activeSelf);
        Assert.Equal(ObjectBase.StateEnum.Attack, virus.curStateType);
        Assert.True(FollowC.self.curHp < planeHp);   // its shots reach the plane left alone below it
        // The HP is still full because the plane has not been steered into its line yet.
        Assert.Equal(virus.maxHp, virus.curHp);       // out of the plane's line
        for (float t = 0f; t < 10f && Object.FindObjectOfType<VirusBuff>() == null; t += Frames.Step)
        {
            Frames.Advance();      // round its path: attack 1's venom sticks to the plane
        }
        Assert.True(Object.FindObjectOfType<VirusBuff>().buffIndex >= 0);
        // This allows up to 120 seconds for the plane to die and the relive panel to open.
        for (float t = 0f; t < 120f && !PanelGameRelive.bePanelActive(); t += Frames.Step)
        {
            Frames.Advance();
        }
        Assert.Equal(FollowC.StateEnum.Dead, FollowC.self.curStateType);
        Frames.Run(1f);        // the panel waits, the game paused
        Frames.Click(GameObject.Find("Relive"));   // once, for its 10 diamonds
        Assert.NotEqual(FollowC.StateEnum.Dead, FollowC.self.curStateType);
        Assert.Equal(FollowC.self.maxHp, FollowC.self.curHp);
        // 25 - 10 = 15.
        Assert.Equal(15, World.Count(ItemID.GetPayTypeItemId(PayTypeEnum.Diamond)));
        Assert.False(PanelGameRelive.bePanelActive());
        for (float t = 0f; t < 5f && FollowC.self.curStateType != FollowC.StateEnum.FlyShoot_Attack; t += Frames.Step)
        {
            Frames.Advance();      // it flies in again, forward to its place, and is steered
        }
        // The plane must be within 1 of targetPos on z before its skill button is pressed.
        Assert.InRange(FollowC.self.transform.position.z, FlyShootModel.self.targetPos.position.z - 1f, FlyShootModel.self.targetPos.position.z + 1f);
        Frames.Click(GameObject.Find("BtnSkill3"));
        Frames.Run(4f);
        Assert.True(virus.curHp < virus.maxHp);
        int virusHp = virus.curHp;
        // This runs 16 frames, moving the mouse from (960, 540) at k = 0 to (1680, 780) at k = 15.
        for (int k = 0; k <= 15; k++)
        {
            Frames.SetMouse(true, new Vector3(960 + 720 * k / 15f, 540 + 240 * k / 15f, 0));   // forward and up into its line
            Frames.Advance();
        }
        Frames.Run(2f);
        Assert.True(virus.curHp < virusHp);
        Assert.Equal(virus.curHp * 100 / virus.maxHp + "%", GamePanel.self.bossHp.hpB.text);
        // No key is held while the chapter runs on to its win, for 20 seconds at most.
        World.RunUntil(20f, () => Data.self.isGameWin);
        Assert.True(Data.self.isGameWin);
        Assert.False(virus.gameObject.activeSelf);
        Assert.Equal(0, Data.self.curAttackBossNum);
    }
}
