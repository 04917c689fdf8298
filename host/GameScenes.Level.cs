// The levels' content (the Unity editor's chapter scenes, role, enemy and boss prefabs and the animator controllers' values, not in the repository): what the level code finds by name and reads, in its plainest form.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    // the level's prefab assets, made once a world (Frames.Reset forgets them)
    const string PigPrefab = "Level/Pig";
    const string BossPrefab = "Level/BlueBear";
    const string TankBulletPrefab = "Level/TankBullet";
    const string PlaneBulletPrefab = "Level/PlaneBullet";
    const string CoinPrefab = "Level/CoinGold";
    const string HpBarPrefab = "Level/HpBar";
    const string HurtNumPrefab = "Level/HurtNum";
    const string DialoguePrefab = "Level/PlayerDialogue";
    const string ShellPrefab = "Level/BossShell";
    const string YuJingPrefab = "Level/YuJing";
    const string TornadoPrefab = "Level/Tornado";
    const string PlaneMissilePrefab = "Level/PlaneSkillBullet";
    const string WingmanPrefab = "Level/FlySkillObj";
    const string WingmanBulletPrefab = "Level/FlySkillBullet";

    static partial void RegisterLevel()
    {
        for (int i = 0; i < ChapterNum; i++)
        {
            int chapter = i;
            Scene(ChapterScene(chapter), () => BuildChapter(chapter));
        }
        Setter("GamePanel", SetGamePanel);
        Setter("PanelSuccess", SetSuccess);
        Setter("PanelFail", SetFail);
        Setter("PanelGameRelive", SetRelive);

        Frames.RegisterPrefab(PigPrefab, BuildPig);
        Frames.RegisterPrefab(BossPrefab, BuildBoss);
        Frames.RegisterPrefab(TankBulletPrefab, go => Hit(go, Bullet.SelfType.Player, 100, new Vector3(1f, 1f, 4f), false, 20f, 1.5f).hurtType = HurtType.Red);
        Frames.RegisterPrefab(PlaneBulletPrefab, go => go.AddComponent<FollowCBullet>().attackspeed = 30f);
        Frames.RegisterPrefab(CoinPrefab, BuildCoin);
        Frames.RegisterPrefab(HpBarPrefab, go =>
        {
            BiontHp hp = go.AddComponent<BiontHp>();
            hp.HpSprite = Sprites("hp", 3);
        });
        Frames.RegisterPrefab(HurtNumPrefab, go => go.AddComponent<UINumber>().showTime = 0.5f);
        Frames.RegisterPrefab(DialoguePrefab, BuildDialogue);
        // the bosses' shell: flies 20 a second, hurts the tank once, hides after 2 s; +2 a chapter
        Frames.RegisterPrefab(ShellPrefab, go => Hit(go, Bullet.SelfType.Enemy, 80, new Vector3(1f, 1f, 1f), false, 20f, 2f).AttackAddWithlevel = 2);
        // BOSS_lpz's mark where it will land: gone about when it lands
        Frames.RegisterPrefab(YuJingPrefab, go => go.AddComponent<BRARIRA.Pooling.DelayRecycleOrDestroy>().delayTime = 1f);
        Frames.RegisterPrefab(TornadoPrefab, BuildTornado);
        Frames.RegisterPrefab(PlaneMissilePrefab, BuildPlaneMissile);
        Frames.RegisterPrefab(WingmanPrefab, BuildWingman);
        Frames.RegisterPrefab(WingmanBulletPrefab, BuildWingmanBullet);

        // the animator controllers' behaviour values: the plane flies in for 1 s, stands 3 s before its idle pose, moves at 10
        Frames.RegisterBehaviour("ComeFollowC", b =>
        {
            ComeFollowC come = (ComeFollowC)b;
            come.enterPosZ = 10f;
            come.enterSpeed = 10f;
        });
        Frames.RegisterBehaviour("StandFollowC", b => ((StandFollowC)b).timeChangeToSpecial = 3f);
        Frames.RegisterBehaviour("MoveToPlayerFollowC", b => ((MoveToPlayerFollowC)b).moveSpeed = 10f);
        Frames.RegisterBehaviour("MoveToAttackFollowC", b => ((MoveToAttackFollowC)b).toAttackSpeed = 10f);
        Frames.RegisterBehaviour("MoveToAnotherSideFollowC", b => ((MoveToAnotherSideFollowC)b).moveSpeed = 10f);
        Frames.RegisterBehaviour("AwayEnemyFollowC", b => ((AwayEnemyFollowC)b).awaySpeed = 10f);
        Frames.RegisterBehaviour("RotateFollowC", b => ((RotateFollowC)b).rotateSpeed = 10f);

        // BOSS_lpz's attack 1 charges up to 3 from the tank; attack 2 jumps 10 up, marks the tank's place, waits 0.5 s and
        // comes down on it
        Frames.RegisterBehaviour("MoveToAttackBoss_lpz", b => ((MoveToAttackBoss_lpz)b).attackRs = new[] { 0f, 3f, 0f });
        Frames.RegisterBehaviour("UpBoss_lpz", b =>
        {
            UpBoss_lpz up = (UpBoss_lpz)b;
            up.moveTarget = new Vector3(0f, 10f, 0f);
            up.moveSpeed = 20f;
            up.yuJing = (GameObject)Resources.Load(YuJingPrefab);
        });
        Frames.RegisterBehaviour("DownBoss_lpz", b =>
        {
            DownBoss_lpz down = (DownBoss_lpz)b;
            down.waitTm = 0.5f;
            down.downSpeed = 30f;
        });
    }

    #region 关卡场景
    // a chapter: the start point, the camera between two end doors, one combat room (the last) just ahead of the start;
    // boss chapters (ChapterMgr: every fifth) end with a boss wave
    static void BuildChapter(int chapter)
    {
        new GameObject("StartPoint");

        CameraMgr cam = Make<CameraMgr>("Main Camera", null);
        cam.gameObject.AddComponent<Camera>();
        cam.gameObject.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(0f, -90f, 0f);   // looks along -x: the level runs along +z, left to right
        cam.Orideepth = 20f;
        cam.Oriheigh = 5f;
        cam.Oriwide = 5f;
        cam.lookTarget = Use(cam.lookTarget, null);                 // the camera finds Player.self
        cam.doorS = Use(cam.doorS, new GameObject("DoorS").transform);
        cam.doorS.position = new Vector3(0f, 0f, -20f);
        cam.doorE = Use(cam.doorE, new GameObject("DoorE").transform);
        cam.doorE.position = new Vector3(0f, 0f, 200f);

        EnemyCreat room = Make<EnemyCreat>("EnemyCreat", null);
        BoxCollider area = room.gameObject.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.center = new Vector3(0f, 1f, 12f);
        area.size = new Vector3(10f, 10f, 20f);                     // from z 2 on: a few steps right of the start
        room.DoorTFs = new Transform[] { new GameObject("DoorLeft").transform, new GameObject("DoorRight").transform };
        room.DoorTFs[0].SetParent(room.transform, false);
        room.DoorTFs[0].gameObject.SetActive(false);
        room.DoorTFs[0].localPosition = new Vector3(0f, 0f, -5f);
        room.DoorTFs[1].SetParent(room.transform, false);
        room.DoorTFs[1].gameObject.SetActive(false);
        room.DoorTFs[1].localPosition = new Vector3(0f, 0f, 40f);
        room.fixPos = new Vector3(0f, 0f, 10f);
        room.enemyCreateType = EnemyCreatType.Freedom;
        room.FirstEnemyCreatTm = 1f;
        room.isEndAttackRoom = true;
        SetRoomWaves(room, ChapterMgr.self.chaptersCtrl[chapter].chapterType == ChapterTargetType.Resuce_Boss, null);
    }

    // a room's waves: three of the level's pigs; a boss room's last wave brings the level's boss (BOSS_lpz), with the wall
    // ("zudang") its entry puts behind it
    static void SetRoomWaves(EnemyCreat room, bool boss, Transform parent)
    {
        GameObject pig = (GameObject)Resources.Load(PigPrefab);
        room.EnemyWaves = new EnemyCreat.Wave[boss ? 2 : 1];
        room.EnemyWaves[0] = new EnemyCreat.Wave { BossEnemys = new EnemyCreat.BossClass[0], Enemys = new EnemyClass[3] };
        for (int k = 0; k < 3; k++)
        {
            room.EnemyWaves[0].Enemys[k] = new EnemyClass { Obj = pig, CreatPositionOfView = 0.4f, NextTime = 1f };
        }
        if (boss)
        {
            room.EnemyWaves[1] = new EnemyCreat.Wave
            {
                Enemys = new EnemyClass[0],
                BossEnemys = new[] { new EnemyCreat.BossClass { Obj = (GameObject)Resources.Load(BossPrefab), multipleOfCamera = 0.4f } },
            };
            GameObject wall = new GameObject("zudang");
            wall.transform.SetParent(parent, false);
            wall.AddComponent<BoxCollider>().size = new Vector3(20f, 10f, 1f);
        }
    }

    // the first scene's level content (its Inspector): Data's HP bar, hurt numbers and arrival speech bubble; the level's sounds
    static void SetLevelData(UiMgr ui, SoundEffectMgr sounds, Data data)
    {
        sounds.E_Pass_Level = new[] { new AudioClip() };
        sounds.E_Settle_Star = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        ui.playerSkillAudios = new[] { new UiMgr.SkillAudio { audioClips = new[] { new AudioClip(), new AudioClip() } } };   // the skill buttons' sounds
        data.BiontHpObj = Use(data.BiontHpObj, (GameObject)Resources.Load(HpBarPrefab));
        data.uiHurtNumObj = Use(data.uiHurtNumObj, (GameObject)Resources.Load(HurtNumPrefab));
        data.uiCriticalHurtNumObj = Use(data.uiCriticalHurtNumObj, data.uiHurtNumObj);
        data.PlayerDialogue = Use(data.PlayerDialogue, (GameObject)Resources.Load(DialoguePrefab));
    }

    // the image digits 0-9 of each colour (UiMgr.NumSpriteEnum): the hurt numbers, the boss HP, the task numbers
    static void SetNumbers(SpriterNumberMgr numbers)
    {
        string[] colours = Enum.GetNames(typeof(UiMgr.NumSpriteEnum));
        numbers.numSprites = new SpriterNumberMgr.NumSprites[colours.Length];
        for (int i = 0; i < colours.Length; i++)
        {
            numbers.numSprites[i] = new SpriterNumberMgr.NumSprites { nums = Sprites(colours[i], 10) };
        }
    }

    // the speech bubbles of the tank (熊大) and the plane (熊二) when they arrive, one line each, 1 s
    static void BuildDialogue(GameObject go)
    {
        Conversation talk = go.AddComponent<Conversation>();
        Array kinds = Enum.GetValues(typeof(ChapterTargetType));
        talk.PlayerDialogues = new Conversation.Dialoue[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            talk.PlayerDialogues[i] = new Conversation.Dialoue
            {
                kind = (ChapterTargetType)kinds.GetValue(i),
                typeDias = new[]
                {
                    new Conversation.TypeDia { type = RoleType.T_Tank, word = "冲啊！", speakSecond = 1f },
                    new Conversation.TypeDia { type = RoleType.T_Plane, word = "俺来掩护！", speakSecond = 1f },
                },
            };
        }
    }
    #endregion

    #region 角色
    // a tank: a capsule body on the Player layer, its Animator (states by Player.StateEnum), the garage bear, the gun that
    // fires pooled bullets while attacking, a skill and a special attack that hit the room's enemies
    static GameObject Tank(int id, Transform parent)
    {
        GameObject go = Frames.Create("Tank" + (id + 1), parent, typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(Player));
        go.layer = LayerMask.NameToLayer("Player");
        Body(go.GetComponent<CapsuleCollider>(), 1f);
        Player p = go.GetComponent<Player>();
        p.id = id;
        p.WalkSpeed = 5f;
        p.RunSpeed = 20f;
        p.comePosZ = -10f;
        p.MaxStayTm = 5f;
        p.temporaryHpMutiple = 0.5f;
        p.BiontHpAddHeigh = 1f;
        p.hurtAcCD = 0.5f;
        p.GunRAnimator = Use(p.GunRAnimator, null);
        p.GunLAnimator = Use(p.GunLAnimator, null);
        p.TransformRobotAni = Use(p.TransformRobotAni, null);
        p.AutoAttackEnemy = Use(p.AutoAttackEnemy, null);          // found at run time
        p.HardHurtAudio = new[] { new AudioClip() };
        p.DeadAudio = new[] { new AudioClip() };
        p.reviveAC = new[] { new AudioClip() };
        p.CoinEffectObj = (GameObject)Resources.Load("Level/CoinEffect");   // prefab fields are assets: the pool keeps them across levels
        Frames.Create("CarBear", go.transform, typeof(Animator), typeof(CarBear));

        // the gun: a bullet every 0.25 s while the attack state lasts
        p.NormalAttackTF.localPosition = new Vector3(0f, 1f, 1.5f);
        p.NormalAttackTF.gameObject.SetActive(false);
        Gun(p.NormalAttackTF.gameObject);

        // skill 1: a blast over the screen ahead; the special attack (Space): a wider one
        GameObject skill = new GameObject("Skill1");
        skill.transform.SetParent(go.transform, false);
        skill.SetActive(false);
        Hit(skill, Bullet.SelfType.Player, 300, new Vector3(4f, 4f, 30f), true, 0f, 0.5f).hurtType = HurtType.HardHurt;   // knocks them into their hurt state
        p.MySkill = new[] { new Player.TSkill { SkillTF = skill.transform, delay = 0.2f } };
        p.MySpecialAttack.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
        p.MySpecialAttack.SpecialAttackAnima = 0.3f;
        p.MySpecialAttack.SpecialAttackTF.gameObject.SetActive(false);
        Hit(p.MySpecialAttack.SpecialAttackTF.gameObject, Bullet.SelfType.Player, 500, new Vector3(4f, 4f, 40f), true, 0f, 0f).hurtType = HurtType.HardHurt;
        return go;
    }

    // the last tank: a car and the robot it turns into (Player_CarAndRobot), each a tank that can transform; the car turns
    // as the game starts and when its transform CD is full (3 hits of its flame), the robot back on key 9, each in 1 s (states
    // Transform, TransformCar); the robot strikes a pose after 5 s standing
    static GameObject CarAndRobot(int id, Transform parent)
    {
        GameObject go = Frames.Create("Tank" + (id + 1), parent, typeof(Player_CarAndRobot));
        Player_CarAndRobot pair = go.GetComponent<Player_CarAndRobot>();
        pair.playerCar = Use(pair.playerCar, Transforming(Tank(id, go.transform), "Car", false));
        pair.playerRobort = Use(pair.playerRobort, Transforming(Tank(id, go.transform), "Robot", true));
        return go;
    }

    // one of the pair: the car's or the robot's form, both at scale 1
    static Player Transforming(GameObject tank, string name, bool robot)
    {
        tank.name = name;
        Player p = tank.GetComponent<Player>();
        p.BePlayerTransform = true;
        p.BeTransformRobot = robot;
        p.MaxTransformCD = 3;
        p.initScale_Car = Vector3.one;
        p.initScale_Robot = Vector3.one;
        p.MaxSpecialPoseDelayTM = 5;
        if (!robot)
        {
            // the car's gun is a flame thrower (FireBullet): while it attacks, each 0.3 s it burns the enemies up to 8 ahead,
            // each hit counting towards its transform (Player.SetAddAnger)
            UnityEngine.Object.DestroyImmediate(p.NormalAttackTF.GetComponent<SpawnBullet>());
            FireBullet fire = p.NormalAttackTF.gameObject.AddComponent<FireBullet>();
            fire.AttackDistance = 8f;
            fire.FireCd = 0.3f;
        }
        return p;
    }

    // a plane: a body, the Animator (states by FollowC.StateEnum), its bear
    static GameObject Plane(int id, Transform parent)
    {
        GameObject go = Frames.Create("Plane" + (id + 1), parent, typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(FollowC));
        Body(go.GetComponent<CapsuleCollider>(), 0.8f);
        Frames.Create("PlaneBear", go.transform, typeof(Animator), typeof(PlaneBear));
        FollowC plane = go.GetComponent<FollowC>();
        plane.id = id;
        plane.existShootBiont = Use(plane.existShootBiont, null);   // found at run time
        plane.distanceWithHero = -4;   // its place: 4 behind the tank, facing the tank's way
        plane.standHightVal = 4;
        plane.reviveAC = new[] { new AudioClip() };
        // it flies in from 10 behind its place; finds enemies within 20, shoots from 12, 0.2 s after each
        // shot (its 1 s clip)
        plane.EnterPosZ = -10f;
        plane.FoundMonsterDis = 20f;
        plane.CanAttackDis = 12f;
        plane.LockSceneDis = 15f;
        plane.perShootTime = 0.2f;
        plane.shootpoint = new[] { go };
        plane.normalAttack.gameObject.SetActive(false);
        plane.normalAttack.bullet = (GameObject)Resources.Load(PlaneBulletPrefab);
        plane.normalAttack.shootNum = 1;
        // its skill (button 2): the tornado from the tank's place, the tank held 1 s; its missile after every 2 shots; in the
        // sky (button 3) three wingmen
        plane.skillEffect = Use(plane.skillEffect, (GameObject)Resources.Load(TornadoPrefab));
        plane.ContrlSkillCanMoveTime = 1f;
        plane.ShootNumToMissile = 2;
        plane.followCskill.gameObject.SetActive(false);   // shown by MissileSkill
        plane.followCskill.bullet = (GameObject)Resources.Load(PlaneMissilePrefab);
        plane.flySkill.gameObject.SetActive(false);       // shown by SetFlySkill
        plane.flySkill.flySkillObj = Use(plane.flySkill.flySkillObj, Resources.Load<FlySkillObj>(WingmanPrefab));
        plane.flySkill.addFlySkills = new[] { Wingman(0.25f, 0.5f), Wingman(0.5f, 1f), Wingman(0.75f, 1.5f) };
        FlyGun(plane);
        return go;
    }

    // a wingman's place, a fifth into the view from its left at that height of it, and when it turns to track
    static FollowCFlySkill.AddFlySkill Wingman(float viewY, float trackDelay)
    {
        return new FollowCFlySkill.AddFlySkill { CreatPositionOfViewX = 0.2f, CreatPositionOfViewY = viewY, TrackDelayTime = trackDelay };
    }

    // the plane's skill (Tornado): from 2 ahead of the tank it moves 16 further on in 3 s and is gone; it draws in the enemies
    // it meets (they turn with its middle) and hurts them 200 (+20 a plane level) each second; those it can't draw in (the
    // bosses) it hurts once
    static void BuildTornado(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 2f, 0f);
        box.size = new Vector3(4f, 4f, 4f);
        Tornado tornado = go.GetComponent<Tornado>();   // the placeholder prefab of that name carries it
        tornado.damageBase = 200;
        tornado.damageAddWithLevel = 20;
        tornado.MiddleCenterTF.localPosition = new Vector3(0f, 1f, 0f);
        TornadoRotate spin = tornado.MiddleCenterTF.gameObject.AddComponent<TornadoRotate>();
        spin.RotateV3 = new Vector3(0f, 360f, 0f);
        spin.IsLoop = true;
        spin._looptype = DG.Tweening.LoopType.Restart;
        spin.ease = DG.Tweening.Ease.Linear;
        TornadoMove move = go.AddComponent<TornadoMove>();
        move.disPositionV3 = new Vector3(0f, 0f, 2f);
        move.addLocalMoveV3 = new Vector3(0f, 0f, 18f);
        move.time = 3f;
        move.ease = DG.Tweening.Ease.Linear;
        go.AddComponent<BRARIRA.Pooling.DelayRecycleOrDestroy>().delayTime = 3f;
    }

    // the plane's missile (FollowCSkillBullet): drops 2, then flies at the plane's target faster and faster and hits it for
    // 300 (+30 a plane level); gone after 5 s if it finds nothing
    static void BuildPlaneMissile(GameObject go)
    {
        go.SetActive(false);
        go.AddComponent<BoxCollider>().isTrigger = true;
        FollowCSkillBullet missile = go.AddComponent<FollowCSkillBullet>();
        missile.hurtval = 300;
        missile.attacksadd = 30;
        missile.movedownspeed = 10f;
        missile.skilldowndis = 2f;
        missile.a = 0.3f;
        missile.hurttype = HurtType.HardHurt;
        go.AddComponent<BRARIRA.Pooling.DelayRecycleOrDestroy>().delayTime = 5f;
    }

    // a wingman of the fly skill (FlySkillObj): moves in 3 a second for 1 s, fires its bullets 2 s, 4 a second, then
    // tracks a sky enemy at 30 and hits it for 300 (+30 a plane level)
    static void BuildWingman(GameObject go)
    {
        go.SetActive(false);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2f, 2f, 2f);
        FlySkillObj wingman = go.GetComponent<FlySkillObj>();
        wingman.moveSpeed = 3f;
        wingman.moveTime = 1f;
        wingman.ShootBulletAllTime = 2f;
        wingman.shootBulletDelayTime = 0.25f;
        wingman.moveTrackSpeed = 30f;
        wingman.attack = 300;
        wingman.addAttack = 30;
        wingman.bulletObj = Use(wingman.bulletObj, (GameObject)Resources.Load(WingmanBulletPrefab));
    }

    // the wingman's bullet (FlySkillBullet): flies on 30 a second and hits a sky enemy for 20
    static void BuildWingmanBullet(GameObject go)
    {
        go.SetActive(false);
        go.AddComponent<BoxCollider>().isTrigger = true;
        FlySkillBullet bullet = go.GetComponent<FlySkillBullet>();
        bullet.moveSpeed = 30f;
        bullet.attackDamage = 20;
    }

    // the plane's gun in the sky (FollowC.flyShoot, shown while the player steers it): a bullet ahead every 0.25 s, as the
    // tank's gun
    static void FlyGun(FollowC plane)
    {
        plane.flyShoot.SetActive(false);
        Gun(plane.flyShoot);
    }

    // a role's gun: the tank's bullet every 0.25 s while it is shown; the role hides it (isHideByOther), else SpawnBullet
    // would destroy it while the relive panel shows
    static void Gun(GameObject go)
    {
        SpawnBullet gun = go.AddComponent<SpawnBullet>();
        gun._Spawns = new[] { new SpawnBullet.Spawn { WaveNum = 10000, WaveInterval = 0.25f, SpawnNum = 1 } };
        gun.SpawnObjs = new[] { (GameObject)Resources.Load(TankBulletPrefab) };
        gun.isHideByOther = true;
    }

    static void Body(CapsuleCollider body, float radius)
    {
        body.center = new Vector3(0f, 1f, 0f);
        body.radius = radius;
        body.height = 2f;
        body.direction = 1;
    }

    // a damaging box (Bullet0 on a trigger): who it belongs to, its damage, its size ahead of it, whether it goes through
    // targets, its speed and when it hides itself (0: never)
    static Bullet0 Hit(GameObject go, Bullet.SelfType who, int attack, Vector3 size, bool penetrate, float speed, float hideAfter)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        box.center = new Vector3(0f, 0f, speed > 0f ? 0f : size.z / 2f);   // a bullet around itself, a blast ahead
        if (go.GetComponentInParent<Rigidbody>() == null)
        {
            go.AddComponent<Rigidbody>().useGravity = false;
        }
        Bullet0 hit = go.AddComponent<Bullet0>();
        hit.selfType = who;
        hit.AttackBase = attack;
        hit.AttackAddWithlevel = attack / 10;
        hit.MinDamagePercent = 0.9f;
        hit.MaxDamagePercent = 1.1f;
        hit.isPenetrateTarget = penetrate;
        hit.speed = speed;
        hit.attackMode = Bullet0.AttackMode.Collider;
        hit.isAutoDestroy = hideAfter > 0f;
        hit.autoDestroyDelayTime = hideAfter;
        return hit;
    }
    #endregion

    #region 敌人
    // the pig soldier (PigNormal): its model's Animator first (the states find the pig as the model's parent), a capsule on
    // the Enemy layer, 300 HP, a bite ahead of it that hurts the tank, 2 coins when it dies
    static void BuildPig(GameObject go)
    {
        Frames.Create("Model", go.transform, typeof(Animator));
        Enemy pig = EnemyBody(go, typeof(PigNormal), 0.8f);
        pig.baseBlood = 300;
        pig.bloodAdd = 30;
        pig.MoveSpeed = 4f;
        pig.canAttackDisMin = 2;
        pig.canAttackDisMax = 4;
        pig.bodyWidth = 1.6f;
        pig.attacks = new[] { Bite(go, 80) };
        pig.addRewardObj = new AddRewardObj { rewardObj = (GameObject)Resources.Load(CoinPrefab), RewardNum = 2 };
    }

    // the boss of boss chapters: BOSS_lpz (the blue bear), 2000 HP, walks in; three attacks, picked at random: a shell from
    // where it stands (0), a charge that ends in a bite (1), a jump onto the tank's place whose landing bites (2: attack3)
    static void BuildBoss(GameObject go)
    {
        Frames.Create("Model", go.transform, typeof(Animator));
        BOSS_lpz boss = (BOSS_lpz)EnemyBody(go, typeof(BOSS_lpz), 1.5f);
        boss.isBoss = true;
        boss.bossType = BossType.Boss_LPZ;
        boss.baseBlood = 2000;
        boss.bloodAdd = 100;
        boss.MoveSpeed = 3f;
        boss.canAttackDisMin = 3;
        boss.canAttackDisMax = 3;
        boss.bodyWidth = 3f;
        boss.attacks = new[] { Shot(go, ShellPrefab, 1f), Bite(go, 80), Bite(go, 120) };
        boss.attack3 = boss.attacks[2].gameObject;
        boss.addRewardObj = new AddRewardObj { rewardObj = (GameObject)Resources.Load(CoinPrefab), RewardNum = 10 };
    }

    static Enemy EnemyBody(GameObject go, Type cls, float radius)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        go.AddComponent<Rigidbody>();
        Body(go.AddComponent<CapsuleCollider>(), radius);
        Enemy e = (Enemy)go.AddComponent(cls);
        e.space = 1;
        e.attackHurtval = 50;
        return e;
    }

    // an enemy's attack: shown by the attack state, it hides itself when the clip ends; its box ahead hits the tank
    static NormalSkill Bite(GameObject enemy, int attack)
    {
        NormalSkill skill = EnemyAttack(enemy);
        GameObject box = new GameObject("Bite");
        box.transform.SetParent(skill.transform, false);
        box.transform.localPosition = new Vector3(0f, 1f, 0f);
        Hit(box, Bullet.SelfType.Enemy, attack, new Vector3(2f, 2f, 5f), true, 0f, 0f).AttackAddWithlevel = 2;   // +2 a chapter
        return skill;
    }

    // an enemy's attack, hidden until its attack state shows it, 1.5 s apart: what it does sits under it
    static NormalSkill EnemyAttack(GameObject enemy)
    {
        GameObject go = new GameObject("Attack0");
        go.transform.SetParent(enemy.transform, false);
        go.SetActive(false);
        NormalSkill skill = go.AddComponent<NormalSkill>();
        skill.skillCd = 1.5f;
        return skill;
    }

    // an enemy's shot: shown by the attack state, its gun (that high) fires one of the pooled bullet ahead; it hides itself
    // when the clip ends
    static NormalSkill Shot(GameObject enemy, string bullet, float height)
    {
        NormalSkill skill = EnemyAttack(enemy);
        AttackGun(skill, bullet, 1, Vector3.zero, Vector3.zero).transform.localPosition = new Vector3(0f, height, 0f);
        return skill;
    }

    // a gold coin: flies up when dropped, then to the tank, +3 coins on touch
    static void BuildCoin(GameObject go)
    {
        go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        go.AddComponent<Rigidbody>();
        Coin coin = go.AddComponent<Coin>();
        coin._coinEnum = Coin.CoinEnum.GoldCoin;
        coin.MoveTm = 0.5f;
        coin.speed = 30f;
        coin.attractDis = 30f;
        coin.ExplodeRadiusMin = 1f;
        coin.ExplodeRadiusMax = 2f;
        coin.ExplodeHighMin = 1f;
        coin.ExplodeHighMax = 2f;
        go.SetActive(false);
    }
    #endregion

    #region 游戏面板
    // the level's HUD: three skill buttons with their cooldown images, the joystick's arrows, the win animation's clip
    static void SetGamePanel(GameObject go)
    {
        GamePanel panel = go.GetComponent<GamePanel>();
        panel.playerSkillBtn = new Button[3];
        panel.playerSkillCDTmImage = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            panel.playerSkillBtn[i] = Frames.Create("BtnSkill" + (i + 1), panel.nomalPanel.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            panel.playerSkillCDTmImage[i] = Make<Image>("CD", panel.playerSkillBtn[i].transform);
        }
        // the buttons the Inspector wires to the panel: the tank's skill, the plane's skill, the fly skill; pause, continue, quit
        Wire(panel.playerSkillBtn[0].gameObject, panel, "SetReleaseSkills");
        Wire(panel.playerSkillBtn[1].gameObject, panel, "SetFollowCReleaseSkills");
        Wire(panel.playerSkillBtn[2].gameObject, panel, "SetFlySkill");
        panel.pauseObj.name = "BtnPause";
        Wire(panel.pauseObj, panel, "stopGame");
        Wire(Frames.Create("BtnContinue", panel.stopPanel, typeof(Button)), panel, "continueGame");
        Wire(Frames.Create("BtnQuit", panel.stopPanel, typeof(Button)), panel, "reStartGame");
        panel.taskShow.taskStart.taskShow = Use(panel.taskShow.taskStart.taskShow, panel.taskShow);
        panel.taskShow.resuceBossImg = Sprites("resuceBoss", Enum.GetValues(typeof(ChapterBossEnum)).Length);
        Joystick stick = panel.joystick;
        stick.joystickCenter.gameObject.AddComponent<Image>();
        foreach (Transform flag in new[] { stick.leftFlag, stick.rightFlag })
        {
            new GameObject("Flag1").transform.SetParent(flag, false);
            new GameObject("Flag2").transform.SetParent(flag, false);
        }
        panel.stopPanel.gameObject.SetActive(false);
        panel.backMainMenuTip.gameObject.SetActive(false);
        panel.BossComePanel.gameObject.SetActive(false);
        panel.bossHp.gameObject.SetActive(false);
        panel.gameDoubleHit.hitAni.aniImgs = Sprites("hit", Enum.GetValues(typeof(HitAniType)).Length);
        panel.bossHp.nameImg = Sprites("bossName", Enum.GetValues(typeof(ChapterBossEnum)).Length);
        panel.bossHp.hpImgs = Sprites("bossHp", 6);   // the bar colours, cycling over the last three
        panel.goRightAni.gameObject.SetActive(false);
        panel.skillTipAni.gameObject.SetActive(false);
        panel.backMainMenuTip.name = "BackMainMenuTip";
        BackMainMenuTip quit = panel.backMainMenuTip.gameObject.AddComponent<BackMainMenuTip>();
        quit.btnOK = Use(quit.btnOK, Make<Button>("QuitOK", quit.transform));
        quit.btnBack = Use(quit.btnBack, Make<Button>("QuitBack", quit.transform));
    }

    // a button's persistent call (the Inspector's OnClick list): method of target, with the int argument if it takes one
    static void Wire(GameObject button, MonoBehaviour target, string method, int arg = 0)
    {
        AddButton(button.transform);
        ButtonCall call = button.AddComponent<ButtonCall>();
        call.target = target;
        call.method = method;
        call.arg = arg;
    }

    // host content, not a game class: the persistent call behind a Button (the scene files that held it are missing); set up on Awake
    public class ButtonCall : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;
        public int arg;

        void Awake()
        {
            System.Reflection.MethodInfo m = target.GetType().GetMethod(method);
            object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
            GetComponent<Button>().onClick.AddListener(() =>
            {
                try
                {
                    m.Invoke(target, args);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();   // the game's own exception
                }
            });
        }
    }
    #endregion

    #region 结算、复活
    // success: 3 stars, 3 goals, 3 rewards (coins, debris, diamonds), the suggested role and its buttons; Next is "SuccessNext"
    static void SetSuccess(GameObject go)
    {
        PanelGameSuccess p = go.GetComponent<PanelGameSuccess>();
        p.settleStars.starsTF = Children(p.settleStars.transform, "Star", 3);
        p.settleStars.particle_stars = Children(p.settleStars.transform, "StarParticle", 3);
        SetGoals(p.settleTarget);
        SettleReward reward = p.settleReward;
        reward.rewardItems = Children(reward.transform, "Reward", 3);
        reward.rewardImgs = new Image[3];
        reward.rewardNums = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            reward.rewardImgs[i] = Make<Image>("Icon", reward.rewardItems[i]);
            reward.rewardNums[i] = Make<Text>("Num", reward.rewardItems[i]);
        }
        reward.particles = Children(reward.transform, "Particle", 3);
        SetSettleRoles(p.showTanks, p.showPlanes, p.sortCompent, p.settleBtnContrl);
        BtnControlGameSuccess c = Make<BtnControlGameSuccess>("BtnControl", go.transform);
        c.panelGameSuccess = Use(c.panelGameSuccess, p);
        c.btnNext = Use(c.btnNext, AddButton(ref p.btnNextTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.settleBtnContrl.btnUnLock));
        c.btnUpLV = Use(c.btnUpLV, AddButton(p.settleBtnContrl.btnUpLv));
        c.btnRepair = Use(c.btnRepair, AddButton(p.settleBtnContrl.btnRepair));
        p.btnNextTF.name = "SuccessNext";
    }

    // fail: the goals, the suggested role and its buttons; Back (再来一次) is "FailBack"
    static void SetFail(GameObject go)
    {
        PanelGameFail p = go.GetComponent<PanelGameFail>();
        SetGoals(p.settleTarget);
        SetSettleRoles(p.showTanks, p.showPlanes, p.sortCompent, p.settleBtnContrl);
        BtnControlGameFail c = Make<BtnControlGameFail>("BtnControl", go.transform);
        c.panelGameFail = Use(c.panelGameFail, p);
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.settleBtnContrl.btnUnLock));
        c.btnUpLV = Use(c.btnUpLV, AddButton(p.settleBtnContrl.btnUpLv));
        c.btnRepair = Use(c.btnRepair, AddButton(p.settleBtnContrl.btnRepair));
        c.btnNext.name = "FailBack";
        c.btnVip.name = "FailVip";
    }

    // relive: the dead role shown, the relive price; buttons "Relive", "ReliveBack", "ReliveUpLv"
    static void SetRelive(GameObject go)
    {
        PanelGameRelive p = go.GetComponent<PanelGameRelive>();
        SetSettleRoles(p.showTanks, p.showPlanes, null, null);
        p.btnRepair.name = "Relive";
        p.btnBack.name = "ReliveBack";
        p.btnUpLv.name = "ReliveUpLv";
        go.SetActive(false);   // openPanel shows it, after it has taken the dead role
    }

    // the three goal lines of a settlement, each with its tick
    static void SetGoals(SettleTarget target)
    {
        target.targetList = Children(target.transform, "Goal", 3);
        target.targetTexts = new Text[3];
        target.targetGet = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            target.targetTexts[i] = Make<Text>("Text", target.targetList[i]);
            target.targetGet[i] = new GameObject("Tick").transform;
            target.targetGet[i].SetParent(target.targetList[i], false);
        }
    }

    // the suggested role's stand (a place per tank and plane), its level stars, its unlock/upgrade/repair buttons
    static void SetSettleRoles(ShowTanks tanks, ShowPlanes planes, SortCompent sort, SettleBtnContrl buttons)
    {
        tanks.uiTanks = Children(tanks.transform, "Tank", Data.MaxPlayer);
        tanks.tanksItem = tanks.uiTanks;
        planes.uiPlane = Children(planes.transform, "Plane", Data.MaxFollowC);
        planes.planesItems = planes.uiPlane;
        if (sort != null)
        {
            SetSort(sort);
        }
        if (buttons != null)
        {
            SetCostButton(buttons.btnUnLock);
            SetCostButton(buttons.btnUpLv);
            SetCostButton(buttons.btnRepair);
        }
    }

    static Transform[] Children(Transform parent, string name, int count)
    {
        Transform[] list = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = new GameObject(name + (i + 1)).transform;
            list[i].SetParent(parent, false);
        }
        return list;
    }
    #endregion
}
