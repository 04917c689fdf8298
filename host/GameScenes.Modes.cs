// The start's content for the mode jobs (story dialogue, tutorial, trial role, endless, fly): the Inspector data StoryDialogMgr and TeachMgr hold, the teach panel the UI scene holds, and the panels' children the jobs read, in their plainest form.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    const string TrialDropPrefab = "Modes/NewPlayerEffect";
    const string FlyCloudPrefab = "Modes/FlyModelChangeAni";
    const string FlyCoinsPrefab = "Modes/FlyCoinSpawn";
    const string FlyGemPrefab = "Modes/FlyGem";
    const string FlyShieldPrefab = "Modes/FlyShield";
    const string FlyMagnetPrefab = "Modes/FlyMagnet";
    const string FlyAcceleratePrefab = "Modes/FlyAccelerate";

    // the take-off fly chapter (chapter 11): 0-based, as Data.selectChapterI
    public const int FlyChapter = 10;
    // a fly chapter whose goal is the distance (ChapterTargetType.FlyDistance): chapter 9, 0-based
    public const int FlyDistanceChapter = 8;
    const int FlyDistance = 100;

    static partial void RegisterModes()
    {
        Setter("PanelStoryDialog", SetStoryDialog);
        Setter("PanelTeach", SetTeach);
        Setter("PanelSelectChapter", SetYSQButton);
        // after the level's builders (RegisterLevel runs first): chapter 1 gets the move lesson's end, chapter 2 the ground the trial tank lands on
        Scene(ChapterScene(0), () => { BuildChapter(0); AddMoveTeachEnd(); });
        Scene(ChapterScene(1), () => { BuildChapter(1); AddGround(); });
        // chapter 9's sky brings an EyeEnemy and an EliteEnemy 2 s after its first wave, chapter 11's an EliteEyeEnemy and a
        // DaZuiEnemy 8 s after its pickups (once their accelerate is over)
        Scene(ChapterScene(FlyChapter), () => { BuildChapter(FlyChapter); AddFlyMode(); AddFlyPickups(); AddSkyEnemyWave(2, 8f, EliteEyeEnemyPrefab, DaZuiEnemyPrefab); });
        Scene(ChapterScene(FlyDistanceChapter), () => { BuildChapter(FlyDistanceChapter); AddFlyMode(); AddFlyDistance(); AddSkyEnemyWave(0, 2f, EyeEnemyPrefab, EliteEnemyPrefab); });
        Frames.RegisterPrefab(FlyCloudPrefab, go => DefaultState(go.AddComponent<Animator>(), "fly_cloud"));
        Frames.RegisterPrefab(FlyCoinsPrefab, BuildFlyCoins);
        Frames.RegisterPrefab(FlyGemPrefab, go => FlyProp(go, Props.PropType.Gem));
        Frames.RegisterPrefab(FlyShieldPrefab, go =>
        {
            Props shield = FlyProp(go, Props.PropType.Shield);
            shield.shieldTm = 10f;
            shield.shieldVal = 200;
        });
        Frames.RegisterPrefab(FlyMagnetPrefab, go => FlyProp(go, Props.PropType.Magnet));
        Frames.RegisterPrefab(FlyAcceleratePrefab, go => FlyProp(go, Props.PropType.Accelerate).accelerateTm = 3f);
        Frames.RegisterPrefab(TrialDropPrefab, BuildTrialDrop);
        Scene(BtnEndless.sceneName, BuildEndLessScene);
        Setter("GamePanel", SetGamePanelModes);
        Setter("PanelEndLessGetTreasure", SetTreasure);
        Setter(PanelEndLessSettle.panelName, SetEndLessSettle);
        Setter(PanelSupply.panelName, SetSupply);
        Setter(PanelLevelGoalEndLess.panelName, SetEndLessGoal);
        Setter(PanelTryUseRole.panelName, go =>
        {
            PanelTryUseRole panel = go.GetComponent<PanelTryUseRole>();
            panel.tryWord.name = "TryWord";
            panel.btnBack.name = "BtnBack";
            panel.btnTry.name = "BtnTry";
        });
        RegisterBossFly();
        RegisterSkyEnemies();
    }

    #region 第一个场景：剧情对话与教学的数据
    // called at the end of BuildFirstScene (before the managers' Awake): the dialogue and teaching tables, and the teach panel under the UI canvas
    static void SetModes()
    {
        SetDialogs(UnityEngine.Object.FindObjectOfType<StoryDialogMgr>());
        SetTeachSteps(UnityEngine.Object.FindObjectOfType<TeachMgr>());
        UnityEngine.Object.FindObjectOfType<SoundEffectMgr>().E_EndlessSuccess = new[] { new AudioClip { name = "E_EndlessSuccess" } };
        foreach (FollowC plane in UnityEngine.Object.FindObjectOfType<GamePlayers>().followCs)
        {
            plane.flyMoveASpeed = 60f;   // fly mode: the dragged plane speeds up 60 units/s each second
            plane.gameObject.layer = LayerMask.NameToLayer("Player");   // in the sky the plane is the one that picks up coins and props
            plane.gameObject.tag = "Player";
            // the Virus's venom sticks at three points of the plane; each slows it 15%, and every 5 units flown shake 1 s off
            plane.buffPoints = Stands(plane.transform, 3);
            plane.disToReduceTm = 5f;
            plane.reduceTmVal = 1f;
        }
        Data data = UnityEngine.Object.FindObjectOfType<Data>();
        data.FlyModelChangeAni = Use(data.FlyModelChangeAni, (GameObject)Resources.Load(FlyCloudPrefab));
        ChapterMgr chapters = UnityEngine.Object.FindObjectOfType<ChapterMgr>();
        chapters.chaptersCtrl[FlyDistanceChapter].chapterType = ChapterTargetType.FlyDistance;
        chapters.chaptersCtrl[FlyDistanceChapter].targetDis = FlyDistance;
        chapters.NewPlayerEffect = Use(chapters.NewPlayerEffect, (GameObject)Resources.Load(TrialDropPrefab));
        SetBossFlyDialogs(UnityEngine.Object.FindObjectOfType<StoryDialogMgr>());
        SetSkyEnemyData(data);

        // the UI scene's PanelTeach: an inactive child of the canvas (InitGame finds it by name)
        GameObject teach = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PanelTeach"));
        teach.name = "PanelTeach";
        teach.SetActive(false);
        teach.transform.SetParent(UnityEngine.Object.FindObjectOfType<UiMgr>().uiCanvas.transform, false);
    }

    // chapter numbers are 1-based here (StoryDialogMgr adds 1; the endless start asks for -1, so 0)
    static void SetDialogs(StoryDialogMgr mgr)
    {
        mgr.storyDialog = new StroyDialog[]
        {
            Dialog(1, DialogPath.Path_ChapterStart, Line(DialogRole.XiongDa, "熊二，光头强又来砍树了！"), Line(DialogRole.XiongEr, "俺们开上坦克去教训他！")),
            Dialog(1, DialogPath.Path_ChapterEnd, Line(DialogRole.XiongEr, "大哥，俺们赢了！")),
            Dialog(0, DialogPath.Path_EndLessStart, Line(DialogRole.XiongDa, "敌人没完没了，能走多远走多远！")),
        };
    }

    static StroyDialog Dialog(int chapter, DialogPath path, params DialogDetails[] lines)
    {
        return new StroyDialog { chapterI = chapter, dialogPath = path, dialogList = lines };
    }

    static DialogDetails Line(DialogRole role, string text)
    {
        return new DialogDetails { roleType = role, dialogTx = text };
    }

    // the teaching steps, each shown once (teachMaxTime 1) in its chapter (1-based): chapter 1 teaches moving, attacking and,
    // at the first death, upgrading and a free relive; the red packet on the chapter map from chapter 6 on (after the first boss)
    static void SetTeachSteps(TeachMgr mgr)
    {
        mgr.teachControl = new TeachControl[]
        {
            Step(TeachEnum.Teach_Move, 1, "按住摇杆，左右移动坦克", true, TeachFingerDic.F_RightDown, 0f),
            Step(TeachEnum.Teach_Attack, 1, "点击攻击按钮开炮", true, TeachFingerDic.F_RightDown, 0f),
            Step(TeachEnum.Teach_SaveAnimal1, 1, "消灭光头强的手下，就能救出小动物", false, TeachFingerDic.F_LeftDown, 3f),
            Step(TeachEnum.Teach_SaveAnimal2, 1, "救出全部小动物就能过关", false, TeachFingerDic.F_LeftDown, 3f),
            Step(TeachEnum.Teach_Tank1_Skill, 5, "能量满了，放技能！", true, TeachFingerDic.F_RightDown, 0f),
            Step(TeachEnum.Teach_Dead_UP, 1, "坦克太弱了，升级一下吧", true, TeachFingerDic.F_LeftDown, 0f),
            Step(TeachEnum.Teach_FreeUp, 1, "这次免费升级", true, TeachFingerDic.F_LeftDown, 0f),
            Step(TeachEnum.Teach_UpLV_Back, 1, "升级好了，返回", true, TeachFingerDic.F_LeftDown, 0f),
            Step(TeachEnum.Teach_Relive_Free, 1, "这次免费复活", true, TeachFingerDic.F_LeftDown, 0f),
            Step(TeachEnum.Teach_YSQ, 6, "点开红包，领取岩石枪", true, TeachFingerDic.F_LeftDown, 0f),
        };
        mgr.teachControl[2].dialogEnum = TeachDialogEnum.Dialog_Role1;
        mgr.teachControl[3].dialogEnum = TeachDialogEnum.Dialog_Role2;
        mgr.teachControl[2].beStopTime = mgr.teachControl[3].beStopTime = true;
    }

    // a step on a button (beTeachBtn: the button is lifted above the dark cover, the finger points at it) or a timed card
    static TeachControl Step(TeachEnum teach, int chapter, string word, bool onButton, TeachFingerDic finger, float limitTime)
    {
        return new TeachControl
        {
            teachEnum = teach,
            teachChaperI = chapter,
            teachMaxTime = 1,
            teachWord = word,
            beTeachBtn = onButton,
            beTeachFinger = onButton,
            fingerDic = finger,
            limitTime = limitTime,
            dialogEnum = TeachDialogEnum.Dialog_Nomal_Er,
        };
    }
    #endregion

    #region 关卡：教学终点、试用角色
    // chapter 1: walking into the first room ends the move lesson and brings the attack lesson (Teach)
    static void AddMoveTeachEnd()
    {
        GameObject end = Frames.Create("Teach", null, typeof(Teach));
        BoxCollider box = end.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 2.5f);
        box.size = new Vector3(10f, 10f, 1f);
    }

    // the ground (layer Scene) under the start: what the trial tank's drop lands on
    static void AddGround()
    {
        GameObject ground = new GameObject("Ground");
        ground.layer = LayerMask.NameToLayer("Scene");
        BoxCollider box = ground.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, -0.5f, 0f);
        box.size = new Vector3(10f, 1f, 400f);
    }

    // ChapterMgr.NewPlayerEffect: the trial tank's drop from the sky (chapter 2 brings tank 5, index 4); it falls 30 units in 1 s
    static void BuildTrialDrop(GameObject go)
    {
        CreatNewPlayer drop = go.AddComponent<CreatNewPlayer>();
        drop.MoveSpeed = 30f;
        drop.chapterNewPlayer = new[] { new CreatNewPlayer.ChapterNewPlayer { chapterI = 1, playerI = 4 } };
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1f, 1f, 1f);
        go.AddComponent<Rigidbody>().isKinematic = true;   // a trigger meets the ground only with a body
    }
    #endregion

    #region 飞行模式
    // the fly chapter: its room gives way to a take-off point (StartFly) a few steps on, and the sky
    static void AddFlyMode()
    {
        foreach (EnemyCreat room in UnityEngine.Object.FindObjectsOfType<EnemyCreat>())
        {
            UnityEngine.Object.DestroyImmediate(room.gameObject);
        }
        GameObject take = Frames.Create("StartFly", null, typeof(StartFly));
        BoxCollider box = take.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 2.5f);
        box.size = new Vector3(10f, 10f, 1f);
        AddFlySky();
    }

    // the sky: FlyShootModel (found by name) with the sky camera ahead of the plane (the main camera while it flies) and two
    // waves: 2 s after the start a line of coins (up right of the plane, drifting towards it) and a gem (up right, where it
    // stays); 10 s after them the sky is clear
    static void AddFlySky()
    {
        FlyShootModel fly = Frames.Create("FlyShootModel", null, typeof(FlyShootModel)).GetComponent<FlyShootModel>();
        fly.targetPos.position = new Vector3(0f, 10f, 0f);
        fly.thisCamera.transform.position = new Vector3(20f, 10f, 0f);
        fly.thisCamera.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        fly.thisCamera.gameObject.tag = "MainCamera";
        fly.BrackGroundCamera.name = "BrackGroundCamera";
        FlyEnemyWave waves = fly.flyEnemyWave.AddComponent<FlyEnemyWave>();
        waves.enemyCreatWaves = new[]
        {
            FlyWave(fly, "Wave1", 2f, FlyItem(FlyCoinsPrefab, 0.9f, 0.75f), FlyItem(FlyGemPrefab, 0.75f, 0.75f)),
            FlyWave(fly, "Wave2", 10f),
        };
    }

    // the take-off chapter's pickups, two waves between its first and its last: 3 s on a shield and a magnet left of the
    // first gem, with a gem below the magnet out of the plane's reach (the magnet pulls it in); 3 s later an accelerate
    static void AddFlyPickups()
    {
        FlyShootModel fly = UnityEngine.Object.FindObjectOfType<FlyShootModel>();
        FlyEnemyWave waves = fly.flyEnemyWave.GetComponent<FlyEnemyWave>();
        waves.enemyCreatWaves = new[]
        {
            waves.enemyCreatWaves[0],
            FlyWave(fly, "Pickups1", 3f, FlyItem(FlyShieldPrefab, 0.5f, 0.75f), FlyItem(FlyMagnetPrefab, 0.25f, 0.75f), FlyItem(FlyGemPrefab, 0.25f, 0.35f)),
            FlyWave(fly, "Pickups2", 3f, FlyItem(FlyAcceleratePrefab, 0.5f, 0.25f)),
            waves.enemyCreatWaves[1],
        };
    }

    // the distance chapter: ReachEndFlyMode on the waves counts 5 units a second (15 while sped up) and wins at the chapter's
    // target distance (20 s), long before its last wave (60 s after the first)
    static void AddFlyDistance()
    {
        FlyShootModel fly = UnityEngine.Object.FindObjectOfType<FlyShootModel>();
        fly.flyEnemyWave.GetComponent<FlyEnemyWave>().enemyCreatWaves[1].waitTime = 60f;
        fly.flyEnemyWave.AddComponent<ReachEndFlyMode>().speed = 5f;
    }

    static FlyEnemyWaveCreat FlyWave(FlyShootModel fly, string name, float waitTime, params EnemyInitial[] items)
    {
        FlyEnemyWaveCreat wave = Frames.Create(name, fly.flyEnemyWave.transform, typeof(FlyEnemyWaveCreat)).GetComponent<FlyEnemyWaveCreat>();
        wave.waitTime = waitTime;
        wave.enemyCreats = items;
        wave.gameObject.SetActive(false);
        return wave;
    }

    // an item of a wave at that point of the sky camera's view (0..1 from its left and its bottom)
    static EnemyInitial FlyItem(string prefab, float viewX, float viewY)
    {
        return new EnemyInitial { enemyObj = (GameObject)Resources.Load(prefab), CreatPositionOfViewX = viewX, CreatPositionOfViewY = viewY };
    }

    // a coin spawner: drops a gold coin every 0.4 s along 8 units towards the plane (2 s), then drifts on at 3 units/s, 12 s
    static void BuildFlyCoins(GameObject go)
    {
        CoinSpawn spawn = go.AddComponent<CoinSpawn>();
        spawn.pathPointTFs = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            spawn.pathPointTFs[i] = new GameObject("Point" + i).transform;
            spawn.pathPointTFs[i].SetParent(go.transform, false);
            spawn.pathPointTFs[i].localPosition = new Vector3(0f, 0f, -8f * i);
        }
        spawn.pathType = DG.Tweening.PathType.Linear;
        spawn.duation = 2f;
        spawn.CoinObj = (GameObject)Resources.Load("Level/CoinGold");
        spawn.CoinSpawnCd = 0.4f;
        spawn.moveSpeed = 3f;
        spawn.lifeTm = 12f;
    }

    // a pickup the plane flies into (Props): a gem (+1 diamond), a shield (200 points for 10 s), a magnet (its 10 s: coins
    // and gems within 10 units fly to the plane), an accelerate (3 s: the plane rushes, what is in the sky rushes past);
    // its MovePathControl takes the wave's paths and lets go when the magnet pulls it or the sky rushes
    static Props FlyProp(GameObject go, Props.PropType type)
    {
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.isTrigger = true;
        body.radius = 0.5f;
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<MovePathControl>();
        Props prop = go.AddComponent<Props>();
        prop.objEnum = ObjectEnum.OBJ_Goods;
        prop.propType = type;
        prop.attractSpeed = 20f;
        return prop;
    }
    #endregion

    #region 无尽模式
    // the endless scene: a chapter's start and camera (not its room), and EndLessModeMgr streaming 40-unit roads (each
    // road's far end starts the next; walking onto one loads another, 4 kept), waves 20-30 units apart, road signs
    static void BuildEndLessScene()
    {
        BuildChapter(0);
        foreach (EnemyCreat room in UnityEngine.Object.FindObjectsOfType<EnemyCreat>())
        {
            UnityEngine.Object.DestroyImmediate(room.gameObject);
        }
        EndLessModeMgr mgr = Frames.Create("EndLessModeMgr", null, typeof(EndLessModeMgr)).GetComponent<EndLessModeMgr>();
        mgr.randomRoad = "Road";
        mgr.randomEnemy = "Wave";
        mgr.roadLimit = 4;
        mgr.levelStep = 1;
        GameObject road = new GameObject("Road");
        road.transform.SetParent(mgr.transform, false);
        SingleRoad single = road.AddComponent<SingleRoad>();
        single.lastRoad = new GameObject("lastRoad").transform;
        single.lastRoad.SetParent(road.transform, false);
        single.lastRoad.localPosition = new Vector3(0f, 0f, 40f);
        GameObject enter = new GameObject("trigger");
        enter.transform.SetParent(road.transform, false);
        single.trigger = enter.AddComponent<RoadCreatTrigger>();
        BoxCollider box = enter.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 20f);
        box.size = new Vector3(10f, 10f, 1f);
        GameObject sign = new GameObject("RoadSigns");
        sign.transform.SetParent(mgr.transform, false);
        RoadSigns signs = sign.AddComponent<RoadSigns>();
        signs.icon = new[] { new GameObject("icon") };
        signs.icon[0].transform.SetParent(sign.transform, false);
        signs.num = new GameObject("num").AddComponent<TextMesh>();
        signs.num.transform.SetParent(sign.transform, false);
        signs.destroyTime = 3f;
        sign.SetActive(false);
        // a supply station after the first and the second wave: it comes in 10 units on, its panel opens at 15, it goes at 30
        mgr.stationList = new System.Collections.Generic.List<SupplyStationClass>();
        for (int w = 1; w <= 2; w++)
        {
            mgr.stationList.Add(new SupplyStationClass { waveNum = w, creatMile = 5, animationMile = 10, showPanelMile = 15, destoryMile = 30, creatPos = new Vector2(0.5f, 0.5f), type = StationType.Supply });
        }
        mgr.randomStationData = null;
        GameObject station = Frames.Create("station", mgr.transform, typeof(Animator), typeof(Station), typeof(Host.StationController));
        station.SetActive(false);
        // the second wave is the boss room (enemy levels as the random waves count them), then the plain room at random
        mgr.showEnemyList = new System.Collections.Generic.List<string> { "Wave", "BossWave" };
        mgr.enemyLevelList = new System.Collections.Generic.List<int> { 0, 1 };
        mgr.prefabList = new System.Collections.Generic.List<GameObject> { road, EndLessWave(mgr.transform, "Wave", false), EndLessWave(mgr.transform, "BossWave", true), sign, station };
    }

    // a wave: a combat room (Wave/Room/EnemyCreat, cleared it reports to EndLessModeMgr) placed where the tank stands,
    // three of the level's pigs, and in the boss room the level's boss
    static GameObject EndLessWave(Transform parent, string name, bool boss)
    {
        GameObject wave = new GameObject(name);
        wave.transform.SetParent(parent, false);
        Transform holder = new GameObject("Room").transform;
        holder.SetParent(wave.transform, false);
        EnemyCreat room = Frames.Create("EnemyCreat", holder, typeof(EnemyCreat)).GetComponent<EnemyCreat>();
        BoxCollider area = room.gameObject.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.center = new Vector3(0f, 1f, 5f);
        area.size = new Vector3(10f, 10f, 10f);
        room.DoorTFs = new Transform[] { new GameObject("DoorLeft").transform, new GameObject("DoorRight").transform };
        for (int i = 0; i < 2; i++)
        {
            room.DoorTFs[i].SetParent(room.transform, false);
            room.DoorTFs[i].gameObject.SetActive(false);
            room.DoorTFs[i].localPosition = new Vector3(0f, 0f, i == 0 ? -5f : 20f);
        }
        room.fixPos = new Vector3(0f, 0f, 10f);
        room.enemyCreateType = EnemyCreatType.Freedom;
        room.FirstEnemyCreatTm = 1f;
        room.isEndAttackRoom = true;
        SetRoomWaves(room, boss, wave.transform);
        wave.SetActive(false);
        return wave;
    }
    #endregion

    #region 面板
    // a speaker each (DialogRole: XiongDa, XiongEr, Boss): the portrait with its line in it (hidden with it), the whole line at once
    static void SetStoryDialog(GameObject go)
    {
        PanelStoryDialog panel = go.GetComponent<PanelStoryDialog>();
        string[] roles = Enum.GetNames(typeof(DialogRole));
        panel.dialogDetailsTF = new PanelStoryDialog.DialogTF[roles.Length];
        for (int i = 0; i < roles.Length; i++)
        {
            Transform role = new GameObject(roles[i]).transform;
            role.SetParent(go.transform, false);
            DoDialogAni text = Frames.Create(roles[i] + "Say", role, typeof(DoDialogAni)).GetComponent<DoDialogAni>();
            panel.dialogDetailsTF[i] = new PanelStoryDialog.DialogTF { dialogRole = role, dialogText = text };
        }
    }

    // the chapter map's red packet button (its teaching step points at it the first time)
    static void SetYSQButton(GameObject go)
    {
        PanelSelectChapter p = go.GetComponent<PanelSelectChapter>();
        if (p.btnYSQTF.GetComponent<BtnYSQ>() == null)
        {
            GameObject btn = Frames.Create("BtnYSQ", go.transform, typeof(RectTransform), typeof(BtnYSQ));
            BtnYSQ ysq = btn.GetComponent<BtnYSQ>();
            ysq.myAnimator.gameObject.AddComponent<Host.RedPacketController>();
            p.btnYSQTF = Use(p.btnYSQTF, btn.transform);
        }
    }

    // the game panel's endless and fly parts: the wave tip's two looks (a wave number, the last wave), the role tip's two
    // pictures; the fly panel with its "start" banner and its sky boss warning (1 s each)
    static void SetGamePanelModes(GameObject go)
    {
        GamePanel game = go.GetComponent<GamePanel>();
        if (game.flyShootPanel.GetComponent<FlyRunPanel>() == null)
        {
            FlyRunPanel fly = Frames.Create("flyShootPanel", go.transform, typeof(FlyRunPanel)).GetComponent<FlyRunPanel>();
            game.flyShootPanel = Use(game.flyShootPanel, fly.gameObject);
            game.playerSkillBtn[2].transform.SetParent(fly.transform, false);   // the fly skill's button is on the fly page
            // the "start" banner and the sky boss's warning each play their own clip (1 s) when shown
            fly.flyStartAni = Use(fly.flyStartAni, fly.flyStart.AddComponent<Animator>());
            DefaultState(fly.flyStartAni, "fly_start");
            fly.flyBossComeWarnAni = Use(fly.flyBossComeWarnAni, fly.flyBossComeWarn.AddComponent<Animator>());
            DefaultState(fly.flyBossComeWarnAni, "fly_boss_warn");
        }
        TaskTip tip = game.taskShow.taskTip;
        if (tip.waveType.Length == 0)
        {
            tip.waveType = new Texture[] { new Texture(), new Texture() };
        }
        // the endless tip "N waves more to a role" after waves 2..8 and 12..18: its two role pictures (plane 2, tank 4)
        TipRewardRole reward = game.taskShow.tipRewardRole;
        if (reward.rewardRoleIMG.Length == 0)
        {
            reward.rewardRoleIMG = Sprites("rewardRole", 2);
        }
    }

    // the treasure after a wave: the box shows 1 s and opens; three rewards (coins, debris, diamonds after a boss wave: 10,
    // the first time for sure, then one in two), shown 2 s; at waves 10 and 20 a role instead (plane 2, tank 4)
    static void SetTreasure(GameObject go)
    {
        PanelEndLessGetTreasure t = go.GetComponent<PanelEndLessGetTreasure>();
        t.showTreasureTM = 1f;
        t.delayTreasureOpen = 0.3f;
        t.getRewardDelay = 0.3f;
        t.showRewardTM = 2f;
        t.getRewardAni = new GameObject[3];
        t.rewardAnis = new Animator[3];
        t.rewardIMG = new Image[3];
        t.rewardNumTX = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Frames.Create("Reward" + (i + 1), t.GetRewardTF.transform, typeof(Animator));
            t.getRewardAni[i] = item;
            t.rewardAnis[i] = item.GetComponent<Animator>();
            t.rewardIMG[i] = Frames.Create("Icon", item.transform, typeof(Image)).GetComponent<Image>();
            t.rewardNumTX[i] = Frames.Create("Num", item.transform, typeof(Text)).GetComponent<Text>();
        }
        t.rewardSuiPians = new PanelEndLessGetTreasure.EndLessRewardSuiPian[0];
        t.rewardDiamonds = new System.Collections.Generic.List<PanelEndLessGetTreasure.EndLessRewardDiamond>
        {
            new PanelEndLessGetTreasure.EndLessRewardDiamond { waveTime = -1, rewardNum = 10, percent = 50 },
        };
        t.RewardRoleSPRs = Sprites("rewardRole", 2);
        t.showTanks.uiTanks = t.showTanks.tanksItem = Stands(t.showTanks.transform, Data.MaxPlayer);
        t.showPlane.uiPlane = t.showPlane.planesItems = Stands(t.showPlane.transform, Data.MaxFollowC);
    }

    // the supply panel: repair (free the first time, then 3000 coins, 5000 below half HP) or, at waves 2 and 6, tank 6 for
    // money; buttons "SupplyRepair", "SupplyBuy", "SupplyGet", "SupplyBack"; the panel and the repair play 1 s each
    static void SetSupply(GameObject go)
    {
        PanelSupply p = go.GetComponent<PanelSupply>();
        UnscaledState(p.BgAni, "supply_in");
        UnscaledState(p.repairRoleAni, "supply_repair");
        p.SupplyItemIMGs = Sprites("supplyRole", Data.MaxPlayer + Data.MaxFollowC);
        p.RewardTipWords = Stands(go.transform, 3);
        p.RepairTX = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            p.RepairTX[i] = Frames.Create("RepairTX" + i, p.ShowRepairWord.transform, typeof(Text)).GetComponent<Text>();
        }
        p.BuyTX = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            p.BuyTX[i] = Frames.Create("BuyTX" + i, p.ShowBuyWord.transform, typeof(Text)).GetComponent<Text>();
        }
        p.btnRepair.transform.SetParent(p.BtnRepairTF, false);
        p.btnBuy.transform.SetParent(p.BtnBuyTF, false);
        p.btnRepair.name = "SupplyRepair";
        p.btnBuy.name = "SupplyBuy";
        p.btnGet.name = "SupplyGet";
        p.btnBack.name = "SupplyBack";
        p.supplyRoleList = new[] { new PanelSupply.SupplyRole { itemEnum = (ItemEnum)ItemID.GetRoleItemID(RoleType.T_Tank, 5), waveBaseNum = 2, waveFlag = 1 } };
    }

    // an Animator whose Inspector Update Mode is Unscaled Time: its entry state plays on while the panel pauses the game
    static void UnscaledState(Animator animator, string state)
    {
        DefaultState(animator, state);
        animator.gameObject.AddComponent<Host.UnscaledState>().state = state;
    }

    // the endless settlement: the distance counts up over 1 s; goals, rewards, the suggested role and its buttons are the
    // chapter settlement's (copies of its parts); its buttons are BtnControlEndLessSettle's: Next goes back to the map and
    // the endless goal page; "EndLessSettleNext", "EndLessSettleBack", "EndLessSettleUnLock", "EndLessSettleUpLV", "EndLessSettleRepair"
    static void SetEndLessSettle(GameObject go)
    {
        PanelEndLessSettle p = go.GetComponent<PanelEndLessSettle>();
        p.distanceAniTM = 1f;
        p.distanceAniDelay = Frames.Step;
        PanelGameSuccess success = ((GameObject)Resources.Load("PanelSuccess")).GetComponent<PanelGameSuccess>();
        p.settleTarget = Use(p.settleTarget, CopyPart(success.settleTarget, go));
        p.settleReward = Use(p.settleReward, CopyPart(success.settleReward, go));
        p.sortCompent = Use(p.sortCompent, CopyPart(success.sortCompent, go));
        p.settleBtnContrl = Use(p.settleBtnContrl, CopyPart(success.settleBtnContrl, go));
        p.showTanks = Use(p.showTanks, CopyPart(success.showTanks, p.roleShowTF.gameObject));
        p.showPlanes = Use(p.showPlanes, CopyPart(success.showPlanes, p.roleShowTF.gameObject));
        BtnControlEndLessSettle c = Make<BtnControlEndLessSettle>("BtnControl", go.transform);
        c.panelEndLessSettle = Use(c.panelEndLessSettle, p);
        c.btnNext = Use(c.btnNext, AddButton(ref p.btnNextTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.settleBtnContrl.btnUnLock));
        c.btnUpLV = Use(c.btnUpLV, AddButton(p.settleBtnContrl.btnUpLv));
        c.btnRepair = Use(c.btnRepair, AddButton(p.settleBtnContrl.btnRepair));
        NameButtons(c, "EndLessSettle");
    }

    static T CopyPart<T>(T part, GameObject parent) where T : Component
    {
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(part.gameObject);
        copy.name = part.name;
        copy.transform.SetParent(parent.transform, false);
        return copy.GetComponent<T>();
    }

    static Transform[] Stands(Transform parent, int count)
    {
        Transform[] list = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = new GameObject("Role" + (i + 1)).transform;
            list[i].SetParent(parent, false);
        }
        return list;
    }

    // the endless goal page: as the level goal opens (1 s), the suggested role is the level goal's (a copy of its part);
    // its buttons are BtnControlLevelGoalEndLess's: Start (btnEndless, on the start mark with BtnEndless) starts (repair
    // check, 1 energy) as the level goal's does; "EndLessStart", "EndLessBack", "EndLessUnLock", "EndLessUpLv", "EndLessRepair"
    static void SetEndLessGoal(GameObject go)
    {
        PanelLevelGoalEndLess p = go.GetComponent<PanelLevelGoalEndLess>();
        DefaultState(p.initAni, "endlessgoal_in");
        p.rolesAniAppearTM = 0.3f;
        p.roleBuyBtnAniAppearTM = 0.5f;
        p.btnStartAniAppearTM = 0.7f;
        GoalPush push = ((GameObject)Resources.Load("Panellevelgoal")).GetComponent<PanelLevelGoal>().goalPush;
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(push.gameObject);
        copy.transform.SetParent(go.transform, false);
        p.goalPush = Use(p.goalPush, copy.GetComponent<GoalPush>());
        p.goalPush.name = "goalPush";
        p.btnStartTF.gameObject.AddComponent<BtnEndless>();
        pushBtnContrl buttons = p.goalPush.pushRoleShow.pushBtnContrl;
        BtnControlLevelGoalEndLess c = Make<BtnControlLevelGoalEndLess>("BtnControl", go.transform);
        c.panelLevelGoal = Use(c.panelLevelGoal, p);
        c.btnEndless = Use(c.btnEndless, AddButton(ref p.btnStartTF));
        c.btnBack = Use(c.btnBack, AddButton(ref p.btnExitTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(buttons.unLockBtn));
        c.btnUpLv = Use(c.btnUpLv, AddButton(buttons.upLVBtn));
        c.btnRepair = Use(c.btnRepair, AddButton(buttons.repairBtn));
        NameButtons(c, "EndLess");
        c.btnEndless.name = "EndLessStart";
    }

    // the teach texts sit in their dialogue boxes, so only the shown box's words are on screen
    static void SetTeach(GameObject go)
    {
        PanelTeach teach = go.GetComponent<PanelTeach>();
        teach.teachDialogDaTF = teach.teachDialogDaTF.gameObject.AddComponent<RectTransform>();
        teach.teachDialogErTF = teach.teachDialogErTF.gameObject.AddComponent<RectTransform>();
        teach.teachFingerTX = teach.teachFingerTX.gameObject.AddComponent<RectTransform>();
        teach.teachWordDaTX.transform.SetParent(teach.teachDialogDaTF, false);
        teach.teachWordErTX.transform.SetParent(teach.teachDialogErTF, false);
        teach.teachDialog1.transform.SetParent(teach.teachRole1TX, false);
        teach.teachDialog2.transform.SetParent(teach.teachRole2TX, false);
        teach.teachP.gameObject.AddComponent<Image>();
    }
    #endregion
}

namespace Host
{
    // an Animator's Update Mode "Unscaled Time" (the Inspector's, not the code's): while the game is paused its state
    // goes on in real time
    public class UnscaledState : MonoBehaviour
    {
        public string state;
        float time;

        void OnEnable()
        {
            time = 0f;
        }

        void Update()
        {
            time += Time.unscaledDeltaTime;
            if (Time.timeScale == 0f)
            {
                GetComponent<Animator>().Play(state, 0, time);
            }
        }
    }

    // the red packet's animator controller (missing): "RedParket_Idle" until the parameter Open is set, then
    // "RedParket_Open" (1 s), after which BtnYSQ opens its gift panel
    public class RedPacketController : MonoBehaviour
    {
        Animator animator;

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            bool open = animator.GetCurrentAnimatorStateInfo(0).IsName("RedParket_Open");
            if (animator.GetBool("Open") != open)
            {
                animator.Play(open ? "RedParket_Idle" : "RedParket_Open", 0, 0f);
            }
        }
    }

    // the supply station's animator controller (missing): the station stands still ("Null") until it is called in, then
    // "Transform" (1 s) and "Idle1", whose StationAni lets the tank move on
    public class StationController : MonoBehaviour
    {
        Animator animator;
        readonly StationAni behaviour = new StationAni();
        bool idle;

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("Null"))
            {
                idle = false;
                if (EndLessModeMgr.Instance.GetIsStationAni())
                {
                    animator.Play("Transform", 0, 0f);
                }
            }
            else if (state.IsName("Transform") && state.normalizedTime >= 1f)
            {
                animator.Play("Idle1", 0, 0f);
            }
            else if (state.IsName("Idle1") && !idle)
            {
                idle = true;
                behaviour.OnStateEnter(animator, state, 0);
            }
        }
    }
}
