// The start's scenes and prefabs (the Unity editor's content, not in the repository): the objects the code expects awake, the names it finds, and the Inspector values the start and the menu jobs read, in their plainest form.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    // the first scene: its name is not in the code
    public const string FirstScene = "Init";

    // Data.ChapterMaxNum
    const int ChapterNum = 25;

    // chapter scenes: ChapterMgr.chaptersCtrl[i].chapterName
    public static string ChapterScene(int i)
    {
        // i is 0-based: ChapterScene(0) is "Chapter1" and ChapterScene(24) is "Chapter25".
        return "Chapter" + (i + 1);
    }

    // the scene and prefab builders (Frames.Reset forgets them)
    public static void Register()
    {
        // Setter appends to any entry already present, so without the clear a second Register
        // would run every setter twice.
        s_PanelSetters.Clear();   // each start anew (the tests register again after Frames.Reset)
        Scene(FirstScene, BuildFirstScene);
        Scene("UIScene", () => { });
        Scene("Clear", () => { });
        Scene("Data", BuildDataScene);
        Setter("PanelMainMenu", SetMainMenu);   // first: the other jobs' setters use its button bar
        Setter("PanelSevenLogin", SetSevenLogin);
        Setter("PanelheartTips", go => go.GetComponent<PanelHeartTips>().HEART_COST_NUM = 5);
        RegisterMenu();
        RegisterShop();
        RegisterMonth();
        RegisterLevel();
        RegisterModes();
        RegisterWinRules();
        RegisterBosses();
        // Last, because RegisterPanels reads s_PanelSetters once as it registers each prefab; a
        // Setter called after it is never applied.
        RegisterPanels();
    }

    // the jobs' own content, each in its file: the menu panels (GameScenes.Menu.cs), the levels and their chapter scenes
    // (GameScenes.Level.cs), endless, fly, story, teach and trial (GameScenes.Modes.cs); they add panel setters and scene builders
    static partial void RegisterMenu();
    static partial void RegisterLevel();
    static partial void RegisterModes();
    static partial void RegisterWinRules();
    static partial void RegisterBosses();

    // the chapter table's entries of the chapters that the win-rule and boss content (GameScenes.WinRules.cs, GameScenes.Bosses.cs) hold
    static partial void SetWinRuleChapters(ChapterMgr chapters);
    static partial void SetBossChapters(ChapterMgr chapters);

    // what a job sets on a panel's prefab, by prefab name (RegisterPanels runs them after the Canvas and the class)
    static readonly System.Collections.Generic.Dictionary<string, Action<GameObject>> s_PanelSetters = new System.Collections.Generic.Dictionary<string, Action<GameObject>>();

    // joined to what another job may set on the same prefab
    static void Setter(string panel, Action<GameObject> setter)
    {
        Action<GameObject> before;
        // On a miss, before stays null.
        s_PanelSetters.TryGetValue(panel, out before);
        // A null before plus setter gives setter alone; when joined, earlier setters run before
        // later ones.
        s_PanelSetters[panel] = before + setter;
    }

    // loads the first scene, as the player starting the app
    public static void Start()
    {
        Frames.LoadScene(FirstScene);
    }

    static void Scene(string name, Action build)
    {
        Frames.RegisterScene(name, () =>
        {
            Console.WriteLine("[scene] " + name);
            build();
        });
    }

    #region 第一个场景
    // creation order is Awake order: UiMgr first (InitGame.Awake uses it), Data before PanelCarport (CarportRoles reads it), InitGame last
    static void BuildFirstScene()
    {
        // UiMgr (DontDestroyOnLoad) with the UI canvas under it; the loading panel starts hidden
        UiMgr ui = Make<UiMgr>("UiMgr", null);
        GameObject canvas = ui.uiCanvas;
        canvas.name = "Canvas";
        canvas.AddComponent<Canvas>();
        // worldPositionStays false keeps the panels' local layout under the new canvas.
        ui.panelLoading.transform.SetParent(canvas.transform, false);
        ui.panelLoading.name = "PanelLoading";
        ui.panelLoading.gameObject.SetActive(false);
        ui.panelShowTips.transform.SetParent(canvas.transform, false);
        ui.panelShowTips.name = "PanelShowTips";
        // Use destroys the blank object made for the field and keeps the loaded prefab.
        ui.panelShowTips.showWordTips = Use(ui.panelShowTips.showWordTips, (GameObject)Resources.Load("ShowWordTips"));
        ui.panelShowTips.showRoleUpLvAni = Use(ui.panelShowTips.showRoleUpLvAni, (GameObject)Resources.Load("ShowTips"));

        SoundEffectMgr sounds = Make<SoundEffectMgr>("SoundEffectMgr", null);
        Make<StepLoggerManager>("StepLoggerManager", null);
        Data data = Make<Data>("Data", null);
        SetData(data);
        SetLevelData(ui, sounds, data);
        SetInitSet(Make<InitSet>("InitSet", null));
        EnargyMgr enargy = Make<EnargyMgr>("EnargyMgr", null);
        enargy.MAX_NUM = 10;
        enargy.REVECT_TIME = 600;
        SetChapters(Make<ChapterMgr>("ChapterMgr", null));
        SetGamePlayers(Make<GamePlayers>("GamePlayers", null));
        SetCarport(Make<PanelCarport>("PanelCarport", null));

        // managers that are not DontDestroyOnLoad themselves live under a root that is (GameUI)
        Transform managers = Make<GameUI>("GameUI", null).transform;
        Make<UiDepth>("UiDepth", managers);
        SetConstant(Make<Constant>("Constant", managers));
        SetRoleCosts(Make<RoleCostData>("RoleCostData", managers));
        Make<TeachMgr>("TeachMgr", managers);
        Make<StoryDialogMgr>("StoryDialogMgr", managers);
        Make<UIPathMgr>("UIPathMgr", managers);
        Make<ReadXml>("ReadXml", managers);
        Make<LuckyData>("LuckyData", managers);
        Make<ToolUpdate>("ToolUpdate", managers);
        Make<LoadPrefabs>("LoadPrefabs", managers);
        Make<GameRunData>("GameRunData", managers);
        Make<ShowGiftBox>("ShowGiftBox", managers);
        SetNumbers(Make<SpriterNumberMgr>("SpriterNumberMgr", managers));

        // pools found by name after the "Clear" load
        Frames.Create("UiPool", null, typeof(RectTransform), typeof(Pool)).GetComponent<Pool>().isDontDestroyOnLoad = true;
        Make<Pool>("PathPool", null).isDontDestroyOnLoad = true;

        // the loading screen: its own canvas; logos are the Animators' objects, the bar and its text sit under "progress"
        InitGame init = Frames.Create("InitGame", null, typeof(Canvas), typeof(InitGame)).GetComponent<InitGame>();
        init.animation1TF = Use(init.animation1TF, init.animation1.transform);
        init.animation2TF = Use(init.animation2TF, init.animation2.transform);
        DefaultState(init.animation1, "logo1");
        DefaultState(init.animation2, "logo2");
        init.progaressIma.transform.SetParent(init.progress, false);
        init.ProgressText.transform.SetParent(init.progress, false);
        SetModes();
    }

    static void SetData(Data data)
    {
        // the pools are looked up at run time (UiPool, PathPool after "Clear"; ObjectPool once the "Data" scene is loaded)
        data.objectPool = Use(data.objectPool, null);
        data.uiPool = Use(data.uiPool, null);
        data.pathPool = Use(data.pathPool, null);
        // the garage models (prefabs carrying UiRole; their Animator plays the show-off states)
        data.UiRole_Tank = Transforms(Prefabs("UiRoles/Tanks", Data.MaxPlayer, (i, root) => Frames.Create("UiTank" + (i + 1), root, typeof(UiRole), typeof(Animator))));
        data.UiRole_Plane = Transforms(Prefabs("UiRoles/Planes", Data.MaxFollowC, (i, root) => Frames.Create("UiPlane" + (i + 1), root, typeof(UiRole), typeof(Animator))));
        data.PlayerPropertys = new Data.PlayerProperty[Data.MaxPlayer];
        data.FollowCPropertys = new Data.PlayerProperty[Data.MaxFollowC];
        for (int i = 0; i < Data.MaxPlayer; i++)
        {
            // Role 0 gets 1000 HP and 100 damage; role 5 gets 2000 HP and 200 damage.
            data.PlayerPropertys[i] = RoleStats(1000 + 200 * i, 100 + 20 * i, 2);
        }
        for (int i = 0; i < Data.MaxFollowC; i++)
        {
            data.FollowCPropertys[i] = RoleStats(600 + 120 * i, 60 + 12 * i, 1);
        }
    }

    // AllDatas/RoleDatas/role_1: Hp 1000 +100 a level, Damage 100 +10, MaxAngle 100, AngleAddWithCombo 5
    static Data.PlayerProperty RoleStats(int hp, int damage, int skills)
    {
        Data.PlayerProperty p = new Data.PlayerProperty();
        p.BaseHp = hp;
        // Integer division: 1000 HP gives +100 a level; a plane with 72 damage gets
        // ColliderDamageAddWithLevel 72 / 20 = 3.
        p.HpAddWithLevel = hp / 10;
        p.BaseDamage = damage;
        p.DamageAddWithLevel = damage / 10;
        p.ColliderDamage = damage / 2;
        p.ColliderDamageAddWithLevel = damage / 20;
        p.MinDamagePercent = 0.9f;
        p.MaxDamagePercent = 1.1f;
        p.MaxAngry = 100;
        p.AngleAddWithCombo = 5;
        p.SkillPropertys = new Data.PlayerProperty.SkillProperty[skills];
        for (int i = 0; i < skills; i++)
        {
            p.SkillPropertys[i] = new Data.PlayerProperty.SkillProperty();
            // Two skills give cooldowns of 10 s and 15 s.
            p.SkillPropertys[i].SkillCD = 10f + 5f * i;
        }
        return p;
    }

    // the half-month card (LMonthGiftManager answers HalfMonth, price tier 0): InitSet.InitMonth reads tier 0
    static void SetInitSet(InitSet set)
    {
        set.LimitLuckNum = 3;
        // Every CU array holds one tier, and index 0 is the half-month card; a new tier must add
        // an entry to each array at the same index.
        set.diamondsForCU = new AwardNum[] { new AwardNum { firstDayNum = 100, otherDayNum = 20 } };
        set.coinsForCU = new AwardNum[] { new AwardNum { firstDayNum = 5000, otherDayNum = 1000 } };
        set.strengthsForCU = new AwardNum[] { new AwardNum { firstDayNum = 5, otherDayNum = 2 } };
        set.titlesForCU = new string[] { "半月卡" };
        set.moneysForCU = new float[] { 15f };
        // The totals count 15 days, the first plus 14 others: coins 5000 + 14 × 1000 = 19000,
        // diamonds 100 + 14 × 20 = 380, strength 5 + 14 × 2 = 33.
        set.coinsTotalForCU = new int[] { 19000 };
        set.diamondsTotalForCU = new int[] { 380 };
        set.strengthsTotalForCU = new int[] { 33 };
        set.yuanjiasForCU = new int[] { 30 };
    }

    // 25 chapters (Data.ChapterMaxNum): every fifth a boss, the others "defeat n virus monsters" (chapter 9 flies to a distance: GameScenes.Modes.cs); stars at 180 s and 120 s
    static void SetChapters(ChapterMgr chapters)
    {
        chapters.chaptersCtrl = new ChapterMgr.ChapterContrl[ChapterNum];
        for (int i = 0; i < chapters.chaptersCtrl.Length; i++)
        {
            ChapterMgr.ChapterContrl c = new ChapterMgr.ChapterContrl();
            c.chapterName = ChapterScene(i);
            c.chapterLv = i + 1;
            // 0-based i % 5 == 4 selects chapters 5, 10, 15, 20 and 25; their bossEnum is i / 5,
            // values 0 to 4.
            if (i % 5 == 4)
            {
                c.chapterType = ChapterTargetType.Resuce_Boss;
                c.bossEnum = (ChapterBossEnum)(i / 5);
            }
            else
            {
                c.chapterType = ChapterTargetType.Resuce_Animal;
                // Chapter 1 asks for 10, chapter 24 for 56.
                c.resuceAnimalNum = 10 + 2 * i;
            }
            // a boss's HP bar: one bar a 400 HP
            Array bossTypes = Enum.GetValues(typeof(BossType));
            c.BossHpConfigues = new ChapterMgr.ChapterContrl.BossHPConf[bossTypes.Length];
            for (int b = 0; b < bossTypes.Length; b++)
            {
                c.BossHpConfigues[b] = new ChapterMgr.ChapterContrl.BossHPConf { bossType = (BossType)bossTypes.GetValue(b), BossHpOfOne = 400 };
            }
            c.levelStarsCondition = new ChapterMgr.LevelStarsCondition[3];
            // Index 0 holds 0, so the first star carries no time limit.
            int[] seconds = { 0, 180, 120 };
            for (int s = 0; s < 3; s++)
            {
                c.levelStarsCondition[s] = new ChapterMgr.LevelStarsCondition { conditionNum = seconds[s] };
            }
            chapters.chaptersCtrl[i] = c;
        }
        // Called after the defaults so they overwrite them for their own chapters; partial methods
        // with no body are dropped by the compiler, along with the call.
        SetWinRuleChapters(chapters);
        SetBossChapters(chapters);
        // combo banners at 2, 3, 4 and 5 kills within 2 s of each other, then every 5 more
        chapters.ComboEnemyConfigues.ComboEnemyIntervalTm = 2f;
        chapters.ComboEnemyConfigues.MaxComboIntervalAdd = 5;
        chapters.ComboEnemyConfigues.ComboEnemyConf = new ChapterMgr.ComboEnemyConfs.ComboEnemyConfigue[4];
        for (int k = 0; k < 4; k++)
        {
            // HitAniType values 0 to 3 map to ComboNum 2 to 5.
            chapters.ComboEnemyConfigues.ComboEnemyConf[k] = new ChapterMgr.ComboEnemyConfs.ComboEnemyConfigue { hitAniType = (HitAniType)k, ComboNum = k + 2 };
        }
        chapters.chapterRewardBaseCoins = 100;
        chapters.minRewardCoinsRange = 20;
        chapters.maxRewardCoinsRange = 40;
        chapters.chapterCoinsAddNum = 10;
    }

    // 6 tanks carrying Player (the last a car and its robot, Player_CarAndRobot), 6 planes carrying FollowC (their prefabs: GameScenes.Level.cs)
    static void SetGamePlayers(GamePlayers players)
    {
        // Only the last index, MaxPlayer - 1, is built by CarAndRobot.
        players.players = Prefabs("GamePlayers/Tanks", Data.MaxPlayer, (i, root) => i < Data.MaxPlayer - 1 ? Tank(i, root) : CarAndRobot(i, root));
        players.followCs = Array.ConvertAll(Prefabs("GamePlayers/Planes", Data.MaxFollowC, Plane), go => go.GetComponent<FollowC>());
    }

    // the garage: the camera rig and the plane carport point back at it
    static void SetCarport(PanelCarport carport)
    {
        carport.camerachange.panelCarport = Use(carport.camerachange.panelCarport, carport);
        carport.tankCarport.roleType = RoleType.T_Tank;
        carport.planeCarport.roleType = RoleType.T_Plane;
        // tank <-> plane swing, zoom in for the upgrade page (seconds)
        carport.camerachange.quickTime = 0.5f;
        carport.camerachange.backTime = 0.5f;
        carport.camerachange.moveTime = 0.5f;
        carport.camerachange.selfRoundTime = 5f;
        SetCarportRoles(carport.tankCarport, Data.MaxPlayer);
        SetCarportRoles(carport.planeCarport, Data.MaxFollowC);
    }

    // a stand per role: shown for the selected role (uiRoles) and holding its model (rolesItem)
    static void SetCarportRoles(CarportRoles roles, int count)
    {
        roles.MoveOutTime = 0.3f;
        roles.MoveInTime = 0.3f;
        roles.uiRoles = Children(roles.transform, "Role", count);
        // Both fields hold the same array, so a stand is both the shown object and the model
        // holder.
        roles.rolesItem = roles.uiRoles;
    }

    static void SetConstant(Constant constant)
    {
        // 1-based chapter numbers and role numbers, as GetPushRole's callers read them
        constant.pushRole = new Constant.PushRole[10];
        // Tanks at chapters 3, 6, 9, 12, 15 and planes at chapters 4, 7, 10, 13, 16, with roles 2
        // to 6; both halves fill the ten slots.
        for (int i = 0; i < 5; i++)
        {
            constant.pushRole[i] = new Constant.PushRole { chapterI = 3 + 3 * i, roleType = RoleType.T_Tank, roleI = i + 2 };
            constant.pushRole[5 + i] = new Constant.PushRole { chapterI = 4 + 3 * i, roleType = RoleType.T_Plane, roleI = i + 2 };
        }
        // The names follow the enum's declaration order, so index i matches (ChapterBossEnum)i.
        constant.BossName = Enum.GetNames(typeof(ChapterBossEnum));
        constant.gameObjImgs = Sprites("item", 7);   // diamond, coin, energy, 4 kinds of debris
        constant.tankNamesImg = Sprites("tankName", Data.MaxPlayer);
        constant.planeNamesImg = Sprites("planeName", Data.MaxFollowC);
        constant.starLvImg = Sprites("starLv", 4);
        constant.tankDebrisImg = Sprites("tankDebris", Data.MaxPlayer);
        constant.planeDebrisImg = Sprites("planeDebris", Data.MaxFollowC);
    }

    // roles 0 free, 1-2 coins, 3-4 debris, 5 money (single-role items 15/25); up to level 10 with coins; repairs by HP left, in diamonds (the repair panels spend diamonds)
    static void SetRoleCosts(RoleCostData costs)
    {
        costs.MaxLevel = 10;
        costs.maxLevelCost = Cost(PayTypeEnum.RMB, 20, (ItemEnum)ItemID.MaxLevel);
        costs.upLVCost = new CostDatas[costs.MaxLevel];
        for (int lv = 0; lv < costs.MaxLevel; lv++)
        {
            // Index lv is the step to level lv + 1: 500 coins for the first, 5000 for the tenth,
            // 27500 in all.
            costs.upLVCost[lv] = Cost(PayTypeEnum.Coin, 500 * (lv + 1), 0);
        }
        costs.repairCost = new RepairCostData[]
        {
            new RepairCostData { repairPercent = 75, costType = PayTypeEnum.Diamond, costNum = 3 },
            new RepairCostData { repairPercent = 50, costType = PayTypeEnum.Diamond, costNum = 6 },
            new RepairCostData { repairPercent = 0, costType = PayTypeEnum.Diamond, costNum = 10 },
        };
        costs.tankProperty = new RoleProperty[Data.MaxPlayer];
        costs.planeProperty = new RoleProperty[Data.MaxFollowC];
        costs.buyTankCost = new RoleCost[Data.MaxPlayer];
        costs.buyPlaneCost = new RoleCost[Data.MaxFollowC];
        // One star level per role index, shared by the tank and the plane at that index; the one
        // loop fills both tables, so it relies on MaxPlayer and MaxFollowC both being six.
        int[] stars = { 0, 0, 1, 2, 2, 3 };
        for (int i = 0; i < Data.MaxPlayer; i++)
        {
            costs.tankProperty[i] = new RoleProperty { starLv = stars[i], baseAttack = 100 + 20 * i, attackWithLevel = 10 + 2 * i, fightMulitpleWithHp = 0.5f, fightMulitpleWithAttack = 2f };
            costs.planeProperty[i] = new RoleProperty { starLv = stars[i], baseAttack = 60 + 12 * i, attackWithLevel = 6 + i, fightMulitpleWithHp = 0.5f, fightMulitpleWithAttack = 2f };
            costs.buyTankCost[i] = RoleBuy(RoleType.T_Tank, i);
            costs.buyPlaneCost[i] = RoleBuy(RoleType.T_Plane, i);
        }
    }

    static RoleCost RoleBuy(RoleType type, int i)
    {
        RoleCost c = new RoleCost();
        if (i == 0)
        {
            c.buyRoleCost = Cost(PayTypeEnum.Coin, 0, 0);
        }
        else if (i <= 2)
        {
            // Role 1 costs 5000 coins and role 2 costs 10000.
            c.buyRoleCost = Cost(PayTypeEnum.Coin, 5000 * i, 0);
        }
        else if (i <= 4)
        {
            // Role 3 costs 300 diamonds and role 4 costs 400, each with 30 debris of its own kind.
            c.buyRoleCost = Cost(PayTypeEnum.Diamond, 100 * i, 0);
            c.beUseDebris = true;
            c.debrisType = type == RoleType.T_Tank
                ? (i == 3 ? ItemEnum.SuiPian_RoleT_3 : ItemEnum.SuiPian_RoleT_4)
                : (i == 3 ? ItemEnum.SuiPian_RoleP_3 : ItemEnum.SuiPian_RoleP_4);
            c.costDedirsNum = 30;
        }
        else
        {
            c.buyRoleCost = Cost(PayTypeEnum.RMB, 30, (ItemEnum)ItemID.GetRoleItemID(type, i));
        }
        return c;
    }

    static CostDatas Cost(PayTypeEnum type, int num, ItemEnum item)
    {
        // buyNums is always 1.
        return new CostDatas { costType = type, costNum = num, buyItemId = item, buyNums = 1 };
    }
    #endregion

    #region 其他场景
    // "Data": the game's object pool, kept across loads (PanelLoading finds it by name)
    static void BuildDataScene()
    {
        Make<Pool>("ObjectPool", null).isDontDestroyOnLoad = true;
    }
    #endregion

    #region 面板预制体
    // Resources.Load(name) gives a placeholder carrying the class of that name; each panel is its own Canvas (UiDepth sorts them)
    static readonly string[][] s_Panels =
    {
        new[] { "PanelMainMenu" }, new[] { "PanelTeach" }, new[] { "Shop", "PanelGameShop" }, new[] { "PanelSelectTank" },
        new[] { "PanelSelectPlane" }, new[] { "PanelTankUpdate" }, new[] { "PanelPlaneUpdate" }, new[] { "PanelUpdate" },
        new[] { "PanelSelectChapter" }, new[] { "Panellevelgoal", "PanelLevelGoal" }, new[] { "PanelEndLessGoal", "PanelLevelGoalEndLess" },
        new[] { "GamePanel" }, new[] { "PanelSuccess", "PanelGameSuccess" }, new[] { "PanelFail", "PanelGameFail" },
        new[] { "PanelEndLessSettle" }, new[] { "PanelEndLessGetTreasure" }, new[] { "PanelEndLessSupply", "PanelSupply" },
        new[] { "PanelGameRelive" }, new[] { "PanelGameRepair" }, new[] { "PanelrepairTips", "PanelRepairTips" },
        new[] { "PanelheartTips", "PanelHeartTips" }, new[] { "PanelRMBTips" }, new[] { "PanelSingleBag" }, new[] { "PanelSevenLogin" },
        new[] { "PanelBanHao" }, new[] { "PanelStoryDialog" }, new[] { "PanelVIP", "PanelVip" }, new[] { "PanelVip_Gold" },
        new[] { "PanelVip_Diamond" }, new[] { "MonthlyPackage" }, new[] { "PanelGiftNoNormal" }, new[] { "PackageDsc" },
        new[] { "PanelGiftRole1CJ_30", "PanelGiftRole1CJ" }, new[] { "PanelGiftRole1CJ_new" }, new[] { "PanelGiftRole2WD_30", "PanelGiftRole2WD" },
        new[] { "PanelGiftRole2WD_new" }, new[] { "PanelGifYSQ_20", "PanelGiftYSQ" }, new[] { "PanelGiftLHQ_0.01", "PanelGiftLHQ" },
        new[] { "PanelGiftQGLW_0.1", "PanelGiftQGLW" }, new[] { "PanelBuyRoleTips" }, new[] { "PanelLotteryModule" },
        new[] { "PanelLotteryGet" }, new[] { "Lucky", "PanelLucky" }, new[] { "PanelGameOption" }, new[] { "PanelOnlineReward" },
        new[] { "PanelLuckyGet" }, new[] { "PanelTryUseRole" },
    };

    static void RegisterPanels()
    {
        foreach (string[] p in s_Panels)
        {
            string name = p[0];
            // With no second entry, the prefab name is also the class name.
            string cls = p.Length > 1 ? p[1] : null;
            Action<GameObject> extra;
            // Read here once, which is why every Setter call must come before RegisterPanels.
            s_PanelSetters.TryGetValue(name, out extra);
            Frames.RegisterPrefab(name, go =>
            {
                go.AddComponent<Canvas>();
                if (cls != null)
                {
                    Type t = Type.GetType(cls + ", Assembly-CSharp");
                    if (go.GetComponent(t) == null) Frames.AddComponent(go, t);   // with its placeholders, before the setters
                }
                if (extra != null) extra(go);
            });
        }

        // the word tip PanelShowTips spawns: moves up and fades (CanvasGroup)
        Frames.RegisterPrefab("ShowWordTips", go =>
        {
            go.AddComponent<RectTransform>();
            go.AddComponent<CanvasGroup>();
            ShowWordTips tips = go.GetComponent<ShowWordTips>();
            // Adding a RectTransform above replaced the plain Transform, and that is what makes
            // this cast hold.
            tips.thisTF = Use(tips.thisTF, (RectTransform)go.transform);
        });
        Frames.RegisterPrefab("ShowTips", go => go.AddComponent<RectTransform>());
    }

    // the main menu: its logo animation opens, the button bar (MainMenuBtnControl) and the intro point back at the panel
    static void SetMainMenu(GameObject go)
    {
        PanelMainMenu menu = go.GetComponent<PanelMainMenu>();
        menu.initAni.panelManiMenu = Use(menu.initAni.panelManiMenu, menu);
        DefaultState(menu.initAni.logoAni, "mainmenu_start");
        MainMenuBtnControl buttons = Make<MainMenuBtnControl>("BtnControl", go.transform);
        buttons.panelMainMenu = Use(buttons.panelMainMenu, menu);
        // Hidden here, so the shop's PanelMainMenu setter has to search inactive children.
        menu.cdKeyPanel.gameObject.SetActive(false);
    }

    // seven days of rewards; each day a cell: [0] reward text, [1] normal look, [2] today's look, [3] tick
    static void SetSevenLogin(GameObject go)
    {
        PanelSevenLogin login = go.GetComponent<PanelSevenLogin>();
        DefaultState(login.panelInAni.inAni, "login_in");
        // types and nums are read by the same day index and must both keep seven entries.
        ItemEnum[] types = { ItemEnum.Coin, ItemEnum.Diamond, ItemEnum.Enargy, ItemEnum.Coin, ItemEnum.Diamond, ItemEnum.Coin, ItemEnum.Diamond };
        int[] nums = { 1000, 10, 5, 2000, 20, 5000, 50 };
        login.rewardDatas = new PanelSevenLogin.RewardDatas[7];
        LoginReward reward = login.loginReward;
        reward.panelSevelLogin = Use(reward.panelSevelLogin, login);
        reward.loginsTF = new Transform[7];
        reward.daysTF = new Transform[7];
        reward.gousTF = new Transform[7];
        reward.rewardNumsTX = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            login.rewardDatas[i] = new PanelSevenLogin.RewardDatas { rewardType = types[i], rewardNums = nums[i] };
            Transform day = new GameObject("Day" + (i + 1)).transform;
            day.SetParent(reward.transform, false);
            reward.rewardNumsTX[i] = Make<Text>("Reward", day);
            new GameObject("Normal").transform.SetParent(day, false);
            new GameObject("Today").transform.SetParent(day, false);
            reward.gousTF[i] = new GameObject("Gou").transform;
            reward.gousTF[i].SetParent(day, false);
            reward.loginsTF[i] = day;
            // Both fields point at the same day cell.
            reward.daysTF[i] = day;
        }
    }
    #endregion

    #region 工具
    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Frames.Create(name, parent, typeof(T)).GetComponent<T>();
    }

    // a reference the Inspector set to an object the builder already has: the blank placeholder made for it goes
    static T Use<T>(T placeholder, T value) where T : UnityEngine.Object
    {
        // A generic T cannot be cast straight to Component, so the cast goes through
        // UnityEngine.Object; a T that is a GameObject takes the as branch.
        GameObject blank = placeholder is Component ? ((Component)(UnityEngine.Object)placeholder).gameObject : placeholder as GameObject;
        GameObject keep = value is Component ? ((Component)(UnityEngine.Object)value).gameObject : value as GameObject;
        // Nothing is destroyed when the field already points at the object being kept;
        // DestroyImmediate removes the blank at once, so later finds during the same build do not
        // see it.
        if (blank != null && blank != keep)
        {
            UnityEngine.Object.DestroyImmediate(blank);
        }
        return value;
    }

    // an Animator controller's entry state (the controllers are missing): entered when the object is enabled
    static void DefaultState(Animator animator, string state)
    {
        animator.gameObject.AddComponent<Host.AnimatorEntry>().state = state;
    }

    // prefab assets for Inspector prefab references: made inside a prefab build, so they are assets, not scene objects;
    // make(i, root) makes the i-th under the container
    static GameObject[] Prefabs(string container, int count, Func<int, Transform, GameObject> make)
    {
        GameObject[] list = new GameObject[count];
        // The returned array is filled by this callback, which runs when the container is loaded
        // on the next line.
        Frames.RegisterPrefab(container, root =>
        {
            for (int i = 0; i < count; i++)
            {
                list[i] = make(i, root.transform);
            }
        });
        Resources.Load(container);
        return list;
    }

    static Transform[] Transforms(GameObject[] list)
    {
        return Array.ConvertAll(list, go => go.transform);
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] list = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = new Sprite();
            // Named by index, for example costImg0 and costImg1.
            list[i].name = name + i;
        }
        return list;
    }
    #endregion
}
