using UnityEngine;
using Xunit;

// The engine stand-in as the game's own classes use it: panels, Back key, clicks, scene loads, animator states, triggers, tweens.
public class EngineTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so World.Clean runs before every test. This
    /// matters because the game's state lives in static singletons that the tests share.
    /// </summary>
    public EngineTests()
    {
        World.Clean();
    }

    [Fact]
    public void PanelOpensFromResourcesAndClosesByBackKeyOrItsBackButton()
    {
        // PanelBanHao.OpenPanel opens the panel from a prefab registered under
        // PanelBanHao.panelName. The callback adds a Canvas to the created object.
        Frames.RegisterPrefab(PanelBanHao.panelName, go => go.AddComponent<Canvas>());
        World.Load();
        Transform canvas = UiMgr.self.uiCanvas.transform;

        PanelBanHao.OpenPanel();
        // One frame passes before the checks. By then the panel sits under the UI canvas, is the
        // only entry in PanelAction, and has raised the depth order from 0 to 1.
        Frames.Advance();
        PanelBanHao panel = PanelBanHao.self;
        Assert.True(panel != null && panel.gameObject.activeInHierarchy);
        Assert.Same(canvas, panel.transform.parent);
        Assert.Single(UiMgr.self.PanelAction);
        Assert.Equal(1, UiDepth.self.PanelDepthOrder);

        Frames.KeyDown(KeyCode.Escape);
        Frames.Advance();
        // Assert.Null would fail here, because the local reference is still set. Only Unity's
        // overloaded `==` reports the destroyed panel as null.
        Assert.True(panel == null, "Back closes the panel, which destroys itself");
        Assert.Null(PanelBanHao.self);
        // Closing must undo both effects of opening: the PanelAction entry is removed and the
        // depth order drops back to 0. Without this, the next panel would open one level too deep.
        Assert.Empty(UiMgr.self.PanelAction);
        Assert.Equal(0, UiDepth.self.PanelDepthOrder);

        PanelBanHao.OpenPanel();
        panel = PanelBanHao.self;
        // The back button is clicked with no frame run after OpenPanel, so only the click path
        // closes this second panel.
        Frames.Click(panel.btnBack);
        Frames.Advance();
        Assert.True(panel == null, "its back button, wired through EventTriggerListener, closes it too");
        Assert.Empty(UiMgr.self.PanelAction);
        // No child is left under the canvas, so both panels were destroyed and not just hidden.
        Assert.Equal(0, canvas.childCount);
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void LoadingPanelLoadsALevelKeepingWhatIsDontDestroyOnLoad()
    {
        GameObject levelObject = null;
        GameObject oldObject = null;
        // MenuBackground is created as part of the first scene, so it should be destroyed by the
        // load.
        World.Load(() => oldObject = new GameObject("MenuBackground"));
        Frames.RegisterScene("Level1", () => levelObject = new GameObject("StartPoint"));
        PanelLoading loading = UiMgr.self.panelLoading;

        // as ChapterMgr.loadChapterScene does
        loading.openPanel();
        // The coroutine runs on ChapterMgr.self, and Frames.Run advances it.
        ChapterMgr.self.StartCoroutine(loading.LoadScene("Level1"));
        Frames.Run(0.5f);
        Assert.True(levelObject != null && GameObject.Find("StartPoint") == levelObject);
        Assert.True(oldObject == null, "the old scene's objects are gone");
        Assert.True(Data.self != null && UiMgr.self != null && UiDepth.self != null, "DontDestroyOnLoad roots and their children stay");
        // The new scene is already built within 0.5 s, but the panel stays open, so the load and
        // the progress bar run on separate timings.
        Assert.True(loading.gameObject.activeSelf, "the bar fills on after the load");

        // After 3 more seconds the bar has reached 100% and the panel has hidden itself.
        Frames.Run(3f);
        Assert.False(loading.gameObject.activeSelf);
        Assert.Equal("100%", loading.progressNum.text);
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void SpawnedEnemyEntersItsComeStateThroughItsAnimator()
    {
        GameObject prefab = null;
        GameObject hpBar = null;
        World.Load(() =>
        {
            hpBar = Frames.Create("BiontHp", null, typeof(RectTransform), typeof(BiontHp));
            hpBar.GetComponent<BiontHp>().HpSprite = new Sprite[2];
            hpBar.SetActive(false);
            // The Animator is on a child named Model, and the test later reads it through
            // monster.myAnimator.
            prefab = Frames.Create("Monster6", null, typeof(CapsuleCollider), typeof(Rigidbody), typeof(Monster6));
            Frames.Create("Model", prefab.transform, typeof(Animator));
            // The move effect starts off, so seeing it switch on later proves the Walk state's
            // OnStateEnter ran.
            prefab.GetComponent<Monster6>().yidongeffect.SetActive(false);
            // The prefab is kept inactive and serves only as the pool's template. BiontHpObj is
            // set after loading because Data.self exists only then.
            prefab.SetActive(false);
        });
        Data.self.BiontHpObj = hpBar;

        // as EnemyCreat spawns a wave's enemy
        Monster6 monster = Data.self.objectPool.SetSpawn(prefab, new Vector3(0, 0, 10)).GetComponent<Monster6>();
        monster.SpawnInit(false, IdleType.Idle0);
        // SpawnInit has to add the monster to curGroundEnemyBionts immediately, before any frame
        // runs.
        Assert.Contains(monster, Data.self.curGroundEnemyBionts);
        Assert.False(monster.yidongeffect.activeSelf);

        // The first frame enters the Walk state and shows the move effect. On the second frame the
        // state's update finds no player and switches the monster to Idle.
        Frames.Advance();
        Assert.True(monster.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Assert.True(monster.yidongeffect.activeSelf, "WalkMonster6.OnStateEnter shows the move effect");
        Frames.Advance();
        Assert.Equal(Enemy.StateEnum.Idle, monster.curStateType); // no player to walk to: its OnStateUpdate stops it
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void GemPickedUpThroughATriggerGivesADiamond()
    {
        Props gem = null;
        Rigidbody plane = null;
        World.Load(() =>
        {
            Frames.Create("Main Camera", null, typeof(Camera)).tag = "MainCamera";
            plane = Frames.Create("FollowC", null, typeof(BoxCollider), typeof(Rigidbody)).GetComponent<Rigidbody>();
            plane.gameObject.tag = "Player";
            // The plane starts at z = -3 and moves at 10 units per second along z. After 0.1 s it
            // is at about z = -2, short of the gem at the origin; after 0.6 s it is at about z =
            // 3, past the gem.
            plane.transform.position = new Vector3(0, 0, -3);
            GameObject go = Frames.Create("Gem", null, typeof(CapsuleCollider), typeof(Props));
            // The gem's collider is a trigger, so the pickup comes from a trigger contact rather
            // than a collision.
            go.GetComponent<CapsuleCollider>().isTrigger = true;
            gem = go.GetComponent<Props>();
            gem.objEnum = ObjectEnum.OBJ_Goods;
            gem.propType = Props.PropType.Gem;
            // The gem starts inactive and is switched on only once beGameRunning is true, matching
            // how a fly wave shows it during a running level.
            go.SetActive(false);
        });
        Data.self.beGameRunning = true; // a level runs; the fly wave shows its gem
        gem.gameObject.SetActive(true);

        plane.velocity = new Vector3(0, 0, 10);
        Frames.Run(0.1f);
        Assert.True(gem.gameObject.activeSelf);
        Assert.Equal(0, LItemManager.Instance.GetItem(1).Count);
        Frames.Run(0.5f);
        Assert.False(gem.gameObject.activeSelf, "picked up");
        Assert.Equal(1, LItemManager.Instance.GetItem(1).Count);
        Frames.Run(0.5f);
        // After another half second the count is still 1, so the gem is collected only once.
        Assert.Equal(1, LItemManager.Instance.GetItem(1).Count);
        Assert.Empty(Frames.Exceptions);
    }

    [Fact]
    public void RedPacketButtonTweensToItsPlaceAndOpensWhenTheTweenCompletes()
    {
        World.Load();
        BtnYSQ btn = Frames.Create("BtnYSQ", UiMgr.self.uiCanvas.transform, typeof(RectTransform), typeof(BtnYSQ)).GetComponent<BtnYSQ>();
        // The parent is placed at y = 300. The frame that follows lets the button run its start-up
        // before the click.
        btn.partentTrans.anchoredPosition = new Vector2(0, 300);
        Frames.Advance();

        Frames.Click(btn.gameObject);
        Frames.Run(0.25f);
        float y = btn.trans.anchoredPosition.y;
        // At 0.25 s the y value lies strictly between 0 and 300, which shows the button is
        // tweening rather than jumping into place.
        Assert.True(y > 0 && y < 300, "half way after a quarter second: " + y);
        Assert.True(btn.background.gameObject.activeSelf);
        Assert.False(btn.openParticle.gameObject.activeSelf);

        Frames.Run(1f);
        // Assert.Equal uses IEquatable Equals, which compares floats exactly, unlike the tolerant
        // `==`. The tween must therefore land exactly on (0, 300).
        Assert.Equal(new Vector2(0, 300), btn.trans.anchoredPosition);
        // The Open animator bool and the particle are set by the tween's OnComplete, so they are
        // checked only after the full time has run.
        Assert.True(btn.myAnimator.GetBool("Open"), "OnComplete opens the packet");
        Assert.True(btn.openParticle.gameObject.activeSelf);
        Assert.Empty(Frames.Exceptions);
    }
}
