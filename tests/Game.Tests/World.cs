using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests' one helper: a clean world, and the game's managers as the start scene and "UIScene" hold them.
static class World
{
    public static void Clean()
    {
        Frames.Reset();
        // Saves from an earlier test, such as the passed chapter, are cleared so they cannot leak
        // into this one.
        PlayerPrefs.DeleteAll();
        LGameEventDispatcher.Reset();
        UnityEngine.Random.InitState(1);   // the game's random spawns and drops the same every run
    }

    // The managers the jobs reach through their `self`, with the plainest Inspector values the paths read,
    // built as scene "Game" (extra adds the test's own objects to it); then one frame, so every Start has run.
    public static void Load(Action extra = null)
    {
        Frames.RegisterScene("Game", () =>
        {
            // managers that are not DontDestroyOnLoad themselves sit under a GameUI root, as in "UIScene"
            Transform root = Frames.Create("GameUI", null, typeof(GameUI)).transform;
            Frames.Create("ToolUpdate", root, typeof(ToolUpdate));
            UiMgr ui = Frames.Create("UiMgr", null, typeof(UiMgr)).GetComponent<UiMgr>();
            ui.panelLoading.gameObject.SetActive(false);
            ui.panelShowTips.showWordTips = Template("ShowWordTips", root, typeof(CanvasGroup), typeof(ShowWordTips));
            ui.panelShowTips.showRoleUpLvAni = Template("ShowTips", root, typeof(ShowTips));
            Frames.Create("SoundEffectMgr", null, typeof(SoundEffectMgr));
            Frames.Create("UiDepth", root, typeof(UiDepth));
            InitSet init = Frames.Create("InitSet", null, typeof(InitSet)).GetComponent<InitSet>();
            // All three fields hold the same array instance, so a change through one shows in the
            // others.
            init.diamondsForCU = init.coinsForCU = init.strengthsForCU = new[] { new AwardNum() };   // month card, first price tier
            init.titlesForCU = new[] { "" };
            init.moneysForCU = new[] { 0f };
            init.coinsTotalForCU = init.diamondsTotalForCU = init.strengthsTotalForCU = init.yuanjiasForCU = new[] { 0 };
            Frames.Create("Data", null, typeof(Data));
            Frames.Create("StoryDialogMgr", root, typeof(StoryDialogMgr));
            Frames.Create("TeachMgr", root, typeof(TeachMgr));
            Frames.Create("ShowGiftBox", root, typeof(ShowGiftBox));
            Frames.Create("RoleCostData", root, typeof(RoleCostData));
            EnargyMgr energy = Frames.Create("EnargyMgr", null, typeof(EnargyMgr)).GetComponent<EnargyMgr>();
            energy.MAX_NUM = 5;
            energy.REVECT_TIME = 600;
            ChapterMgr chapters = Frames.Create("ChapterMgr", null, typeof(ChapterMgr)).GetComponent<ChapterMgr>();
            chapters.chaptersCtrl = new[] { new ChapterMgr.ChapterContrl { chapterName = "Level1", chapterLv = 1 } };
            if (extra != null)
            {
                extra();
            }
        });
        Frames.LoadScene("Game");
        Frames.Advance();
    }

    // the plainest role stats and costs the role jobs read (Inspector values in the game): 6 tanks, 6 planes, 3 levels at 100 coins
    public static void RoleTables()
    {
        // Both arrays are filled up to MaxPlayer, so MaxFollowC must be at least MaxPlayer.
        Data.self.PlayerPropertys = new Data.PlayerProperty[Data.MaxPlayer];
        Data.self.FollowCPropertys = new Data.PlayerProperty[Data.MaxFollowC];
        for (int i = 0; i < Data.MaxPlayer; i++)
        {
            Data.self.PlayerPropertys[i] = new Data.PlayerProperty { BaseHp = 100, HpAddWithLevel = 10 };
            Data.self.FollowCPropertys[i] = new Data.PlayerProperty { BaseHp = 50, HpAddWithLevel = 5 };
        }
        CostDatas up = new CostDatas { costType = PayTypeEnum.Coin, costNum = 100 };
        // The same CostDatas instance is used for every level. MaxLevel matches the array length
        // of 3.
        RoleCostData.self.upLVCost = new[] { up, up, up };
        RoleCostData.self.MaxLevel = 3;
    }

    // the active object of that name (or its clone), depth first from the roots; null if there is none
    public static GameObject Find(string name)
    {
        // Only one "(Clone)" suffix matches, so a clone of a clone is not found. The first match
        // wins when names repeat.
        return Frames.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"));
    }

    // a tap on it, as the host's `click NAME`, then the frames for what it opens
    public static void Tap(string name, float seconds)
    {
        GameObject go = Find(name);
        // Checked before Click so a failure names the missing object.
        Assert.True(go != null, "no active " + name);
        Frames.Click(go);
        Frames.Run(seconds);
    }

    // the item store's count of an item (ItemID)
    public static int Count(int item)
    {
        return LItemManager.Instance.GetItem(item).Count;
    }

    // an inactive UI object standing for a prefab the Inspector would name (Pool.SetSpawn copies it)
    static GameObject Template(string name, Transform parent, params Type[] components)
    {
        // RectTransform goes first so the object is built as a UI object. For example, two
        // components make an array of 3.
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        GameObject go = Frames.Create(name, parent, all);
        // The template stays inactive, so only its copies ever show.
        go.SetActive(false);
        return go;
    }

    // the start, chapters before it passed, the pool, then the chapter with the first tank and plane (or what garage does on
    // the tank selection), as PanelLevelGoal's Start loads it, until both have arrived, spoken and the game has started
    public static void PlayChapter(int chapter, Action garage = null)
    {
        Clean();
        GameScenes.Register();
        GameScenes.Start();
        Frames.Run(8f);
        LItemManager.Instance.AddItem(ItemID.GameLevel, chapter);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_YSQ, -2);   // the chapter map's red-packet hint seen before
        PanelMainMenu.self.BtnStart();                          // the tank selection, then the pool as its Start loads it
        if (garage != null)
        {
            // One second of frames lets the tank selection open before garage acts on it.
            Frames.Run(1f);
            garage();
        }
        UiMgr.self.loadGameData();
        Frames.Run(5f);
        Data.self.selectChapterI = chapter;
        ChapterMgr.self.loadGameLevel(chapter);
        Frames.Run(8f);
    }

    // the game run half a second at a time for that long, or until done
    public static void RunUntil(float seconds, Func<bool> done)
    {
        // done is checked before each step, so nothing runs if it already holds. Time rounds up to
        // half seconds: 1.2 s runs 3 steps, or 1.5 s.
        for (float t = 0f; t < seconds && !done(); t += 0.5f)
        {
            Frames.Run(0.5f);
        }
    }

    // a key held down for that long, or until done
    public static void Hold(KeyCode key, float seconds, Func<bool> done = null)
    {
        // The key is pressed again before every frame so it counts as held for each one. With no
        // done, it is held for the full time.
        for (float t = 0f; t < seconds && (done == null || !done()); t += Frames.Step)
        {
            Frames.KeyDown(key);
            Frames.Advance();
        }
    }
}
