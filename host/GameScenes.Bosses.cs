// The start's content for the other bosses of the boss chapters (the Unity editor's boss prefabs and animator controllers, not in the repository): Boss_GTPHW (光头强's Boss0_0 and the big robot Boss0_1 it calls, chapter 5), BossShoePig (猪猪侠三兄弟的坦克, chapter 20) and Virus (chapter 15), their chapters' boss waves and the controllers' values, in their plainest form.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScenes
{
    const string GTPHWPrefab = "Level/Boss_GTPHW";
    const string GTPHWBigPrefab = "Level/Boss_GTPHW_Big";
    const string ShoePigPrefab = "Level/Boss_DDZ";
    const string BigMissilePrefab = "Level/BigDaoDan";
    const string PigShoeBulletsPrefab = "Level/PigShoeBullets";
    const string VirusPrefab = "Level/Boss_Virus";
    const string SkyBulletPrefab = "Level/SkyBullet";
    const string VenomPrefab = "Level/VirusVenom";
    const string VirusBuffPrefab = "Level/VirusBuff";

    // the chapters (0-based) whose chapter-table boss is Boss_GTPHW (Boss0_0, then Boss0_1), Boss_DDZ (BossShoePig) and
    // Boss_Virus (Virus); the table needs no change
    public const int GTPHWChapter = 4;
    public const int ShoePigChapter = 19;
    public const int VirusChapter = 14;

    static partial void RegisterBosses()
    {
        Scene(ChapterScene(GTPHWChapter), () => { BuildChapter(GTPHWChapter); SetBossWave(GTPHWPrefab, 1f); });
        Frames.RegisterPrefab(GTPHWPrefab, BuildBoss0_0);
        Frames.RegisterPrefab(GTPHWBigPrefab, BuildBoss0_1);
        // the robot's big missile: flies 12 a second, hurts the tank once, hides after 3 s; +2 a chapter
        Frames.RegisterPrefab(BigMissilePrefab, go => Hit(go, Bullet.SelfType.Enemy, 200, new Vector3(2f, 2f, 3f), false, 12f, 3f).AttackAddWithlevel = 2);
        // at Boss0_0's death its robot comes where it stood
        Frames.RegisterBehaviour("ShowRobotPreBoss0_0", b => ((ShowRobotPreBoss0_0)b).BigBoss = (GameObject)Resources.Load(GTPHWBigPrefab));

        Scene(ChapterScene(ShoePigChapter), () => { BuildChapter(ShoePigChapter); SetBossWave(ShoePigPrefab, 1f); });
        Frames.RegisterPrefab(ShoePigPrefab, BuildShoePig);
        Frames.RegisterPrefab(PigShoeBulletsPrefab, BuildPigShoeBullets);
        // it walks in to the middle of the view; then the camera goes back to the level's framing
        Frames.RegisterBehaviour("WalkBossShoePig", b =>
        {
            WalkBossShoePig walk = (WalkBossShoePig)b;
            walk.cameraMoveDelay = 0.5f;
            walk.cameraDeep = 20f;
            walk.camereHeight = 5f;
            walk.cameraWide = 5f;
        });

        Scene(ChapterScene(VirusChapter), () => { BuildChapter(VirusChapter); AddFlyMode(); AddVirusWave(); });
        Frames.RegisterPrefab(VirusPrefab, BuildVirus);
        // the fly panel's sky-boss warning: its pictures of BossFly (Boss_LJT's chapter) and of the other sky bosses
        Setter("GamePanel", go => go.GetComponent<GamePanel>().flyShootPanel.GetComponent<FlyRunPanel>().bossTexs = new[] { new Texture { name = "bossFly" }, new Texture { name = "bossSky" } });
        Frames.RegisterBehaviour("HappyVirus", b => ((HappyVirus)b).happyACs = new[] { new AudioClip(), new AudioClip() });
        // the sky's enemy shot: 30 (+1 a chapter), 15 units a second along its line, 3 s
        Frames.RegisterPrefab(SkyBulletPrefab, go =>
        {
            FlyBullet0 shot = go.AddComponent<FlyBullet0>();
            shot.selfType = FlyBullet.SelfType.Enemy;
            shot.Damage = 30;
            shot.DamageAddWithLevel = 1;
            shot.moveSpeed = 15f;
            shot.autoDestroyDelayTime = 3f;
        });
        // the Virus's venom: 20, 10 units a second in a wave 1 unit high; on the plane it leaves a VirusBuff (5 s: the plane
        // is slowed while it sticks)
        Frames.RegisterPrefab(VenomPrefab, go =>
        {
            FlyBullet1 venom = go.AddComponent<FlyBullet1>();
            venom.selfType = FlyBullet.SelfType.Enemy;
            venom.Damage = 20;
            venom.moveSpeed = 10f;
            venom.isAutoDestroy = true;
            venom.autoDestroyDelayTime = 4f;
            venom.a = 1f;
            venom.b = 0.5f;
            venom.hitBiontEffectObj = (GameObject)Resources.Load(VirusBuffPrefab);
        });
        Frames.RegisterPrefab(VirusBuffPrefab, go => go.AddComponent<VirusBuff>().buffTm = 5f);
    }

    // the chapter's boss wave brings that boss, that far into the view
    static void SetBossWave(string prefab, float ofView)
    {
        EnemyCreat room = Object.FindObjectOfType<EnemyCreat>();
        room.EnemyWaves[1].BossEnemys[0] = new EnemyCreat.BossClass { Obj = (GameObject)Resources.Load(prefab), multipleOfCamera = ofView };
    }

    // Boss0_0 (光头强's tank): its model's Animator first (the states find the boss as the model's parent; Host.BossGTPHWModel
    // plays the Attack sub-states), a capsule on the Enemy layer, 1000 HP; two attacks that fire a shell, the first twice;
    // at its death its robot comes (IsHaveBigBoss)
    static void BuildBoss0_0(GameObject go)
    {
        Frames.Create("Model", go.transform, typeof(Animator), typeof(Host.BossGTPHWModel));
        Boss0_0 boss = (Boss0_0)EnemyBody(go, typeof(Boss0_0), 2f);
        boss.isBoss = true;
        boss.bossType = BossType.Boss_GTPHW;
        boss.baseBlood = 1000;
        boss.MoveSpeed = 5f;
        boss.bodyWidth = 4f;
        boss.attacks = new[] { Shot(go, ShellPrefab, 1f), Shot(go, ShellPrefab, 1f) };
        boss.attackConfigs = new[] { new AttackConfig { repeatInternal = 1f, repeatTimes = 2 }, new AttackConfig { repeatInternal = 1f } };
        boss.IsHaveBigBoss = true;
    }

    // Boss0_1 (the big robot): as Boss0_0, 2000 HP, its camera at the level's framing; four attacks, each once, 1 s apart,
    // 2 s after the fourth: a shell each, then the big missile on its back (BigDaoDanTF, which the attack hides while it
    // fires one from there); no warning lights
    static void BuildBoss0_1(GameObject go)
    {
        Frames.Create("Model", go.transform, typeof(Animator), typeof(Host.BossGTPHWModel));
        Boss0_1 boss = (Boss0_1)EnemyBody(go, typeof(Boss0_1), 2f);
        boss.isBoss = true;
        boss.bossType = BossType.Boss_GTPHW;
        boss.baseBlood = 2000;
        boss.bodyWidth = 4f;
        boss.CameraSetDeepth = 20f;
        boss.CameraSetHeigh = 5f;
        boss.attacks = new[] { Shot(go, ShellPrefab, 1f), Shot(go, ShellPrefab, 1f), Shot(go, ShellPrefab, 1f), Shot(go, BigMissilePrefab, 1.5f) };
        boss.BigDaoDanTF = new GameObject("BigDaoDan").transform;
        boss.BigDaoDanTF.SetParent(go.transform, false);
        boss.BigDaoDanTF.localPosition = new Vector3(0f, 1.5f, 0f);
        boss.attackConfigs = new AttackConfig[4];
        boss.attackSigns = new Boss0_1.AttackSign[4];
        for (int i = 0; i < 4; i++)
        {
            boss.attackConfigs[i] = new AttackConfig { repeatInternal = 1f };
            boss.attackSigns[i] = new Boss0_1.AttackSign { LightSign = new Transform[0] };
        }
        boss.loopAttackInterval = 2f;
        boss.addRewardObj = new AddRewardObj { rewardObj = (GameObject)Resources.Load(CoinPrefab), RewardNum = 10 };
    }

    // BossShoePig: its model's Animator first (the states find the boss as the model's parent), a capsule on the Enemy
    // layer, 2000 HP; the car carries the three pigs (PigShow, ids 0-2, each a model whose Animator plays ShowEnum's
    // states; Host.PigShowController runs the states whose behaviours don't follow <State><Owner>); three attacks, each
    // throwing one of the pigs' random bullets from the car's top: the gun (0), the first special (1, twice), the second
    // (2, 1-2 times)
    static void BuildShoePig(GameObject go)
    {
        Frames.Create("Model", go.transform, typeof(Animator), typeof(Host.ShoePigModel));
        BossShoePig boss = (BossShoePig)EnemyBody(go, typeof(BossShoePig), 2f);
        boss.isBoss = true;
        boss.bossType = BossType.Boss_DDZ;
        boss.baseBlood = 2000;
        boss.bloodAdd = 0;
        boss.MoveSpeed = 5f;
        boss.bodyWidth = 4f;
        boss.provocationDelay = 0.5f;
        boss.specialAttack1Time = 2;
        boss.specialAttack1Interval = 0.5f;
        boss.specialAttack2Min = 1;
        boss.specialAttack2Max = 3;
        boss.specialAttack2Interval = 0.5f;
        boss.escapeSpeed = 10f;
        boss.attacks = new[] { Shot(go, PigShoeBulletsPrefab, 2f), Shot(go, PigShoeBulletsPrefab, 2f), Shot(go, PigShoeBulletsPrefab, 2f) };
        boss.addRewardObj = new AddRewardObj { rewardObj = (GameObject)Resources.Load(CoinPrefab), RewardNum = 10 };
        boss.carAni = Frames.Create("Car", go.transform, typeof(Animator)).GetComponent<Animator>();
        boss.gunAni = Frames.Create("Gun", boss.carAni.transform, typeof(Animator)).GetComponent<Animator>();
        ThreePigMgr pigs = go.AddComponent<ThreePigMgr>();
        pigs.pigShows = new PigShow[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject pig = new GameObject("Pig" + i);
            pig.transform.SetParent(boss.carAni.transform, false);
            Frames.Create("Model", pig.transform, typeof(Animator), typeof(Host.PigShowController));
            pigs.pigShows[i] = pig.AddComponent<PigShow>();
            pigs.pigShows[i].id = i;
        }
    }

    // BossShoePig's thrower (SpawnRandomBullet, pooled): where it is shown it throws one of the pigs' bullets (PigShoeBullet)
    // at the tank and hides: gas that lies low 22 ahead for 2 s and hurts 2 times a second, or garbage or an egg that
    // flies 1 up (under the plane) and onto the tank's place in 1 s and hurts it once; the tank takes half the gas's hurt
    static void BuildPigShoeBullets(GameObject go)
    {
        go.SetActive(false);   // the pool shows it where it throws
        SpawnRandomBullet thrower = go.AddComponent<SpawnRandomBullet>();
        thrower.firePoint = go.transform;
        System.Array kinds = System.Enum.GetValues(typeof(PigShoeBullet.BulletType));
        thrower.bullets = new GameObject[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            GameObject bullet = new GameObject("PigShoeBullet" + i);
            bullet.SetActive(false);
            BoxCollider box = bullet.AddComponent<BoxCollider>();
            box.isTrigger = true;
            PigShoeBullet shot = bullet.AddComponent<PigShoeBullet>();
            shot.type = (PigShoeBullet.BulletType)kinds.GetValue(i);
            shot.baseDamage = 100;
            shot.addDamage = 2;
            shot.hurtType = HurtType.Red;
            if (shot.type == PigShoeBullet.BulletType.毒气)
            {
                box.center = new Vector3(0f, -1f, -11f);
                box.size = new Vector3(4f, 3f, 22f);
                shot.exitTime = 2f;
                shot.hurtInterval = 0.5f;
            }
            else
            {
                box.size = new Vector3(0.5f, 0.5f, 0.5f);
                shot.MoveDistanceY = 1f;
                shot.MoveTm = 1f;
            }
            thrower.bullets[i] = bullet;
        }
    }

    // the Virus chapter: a fly chapter (take-off a few steps on) whose sky has one wave, 2 s after the take-off: the Virus,
    // coming in from the right of the view, high over the plane's line, along its paths, and an EyeEnemy; the chapter is won
    // once the Virus is gone
    static void AddVirusWave()
    {
        FlyShootModel fly = Object.FindObjectOfType<FlyShootModel>();
        FlyEnemyWave waves = fly.flyEnemyWave.GetComponent<FlyEnemyWave>();
        foreach (FlyEnemyWaveCreat old in waves.enemyCreatWaves)
        {
            Object.DestroyImmediate(old.gameObject);
        }
        EnemyInitial virus = FlyItem(VirusPrefab, 1.2f, 0.8f);
        virus.movePaths = new List<AddMovePath>
        {
            // in: 12 units left, then the wind-up of attack 0 (AttackStart)
            SkyPath(fly, "VirusIn", new Vector3(0f, 0f, -12f), ObjectBase.StateEnum.AttackStart, 0),
            // then round and round: back a little, a laugh (Happy, then attack 2); down, the venom's wind-up (attack 1); on
            // left, attack 0 again; back to its place
            SkyLoop(fly, "VirusLoop", new SkyPoint(new Vector3(0f, 0f, 4f), ObjectBase.StateEnum.Happy, 0),
                new SkyPoint(new Vector3(0f, -3f, 2f), ObjectBase.StateEnum.AttackStart, 1),
                new SkyPoint(new Vector3(0f, 0f, -2f), ObjectBase.StateEnum.AttackStart, 0)),
        };
        // 8 s after it an EyeEnemy
        virus.NextTime = 8f;
        waves.enemyCreatWaves = new[] { FlyWave(fly, "VirusWave", 2f, virus, SkyEnemyItem(fly, EyeEnemyPrefab, 0.75f, ObjectBase.StateEnum.Attack)) };
    }

    // a sky boss's path from its place to that point (5 units a second), where it changes to that state, then a step on (the
    // interpolator reads a point's change as it passes it)
    static AddMovePath SkyPath(FlyShootModel fly, string name, Vector3 to, ObjectBase.StateEnum state, int index)
    {
        return SkyRoute(fly, name, false, new SkyPoint(to, state, index));
    }

    // a path round those points that comes back to its start, which leads onto the path again (PathPointItem.BeTracker):
    // the flyer goes round it for good
    static AddMovePath SkyLoop(FlyShootModel fly, string name, params SkyPoint[] points)
    {
        return SkyRoute(fly, name, true, points);
    }

    // a point of a sky path (from where the path starts) where the flyer changes to that state (the index of an attack,
    // a laugh or a wind-up); at an attack, a laugh or a wind-up it waits out the state's clips (3.5 s), at a dialogue it
    // shows its speech bubble (FlyDialog)
    struct SkyPoint
    {
        public Vector3 to;
        public ObjectBase.StateEnum state;
        public int index;

        public SkyPoint(Vector3 to, ObjectBase.StateEnum state, int index)
        {
            this.to = to;
            this.state = state;
            this.index = index;
        }
    }

    // a path through those points (5 units a second), then a step on; a round one comes back to its start first
    static AddMovePath SkyRoute(FlyShootModel fly, string name, bool loop, params SkyPoint[] points)
    {
        Transform path = new GameObject(name).transform;
        path.SetParent(fly.transform, false);
        MovePathInformation info = path.gameObject.AddComponent<MovePathInformation>();
        for (int i = 0; i < points.Length; i++)
        {
            ObjectBase.StateEnum state = points[i].state;
            PathPointItem item = SkyPathPoint(path, points[i].to).AddComponent<PathPointItem>();
            item.BeChangeAni = true;
            item.changeAnimaType = new ChangeAnimaType { bossState = state, enemyState = state, index = points[i].index };
            bool act = state == ObjectBase.StateEnum.Attack || state == ObjectBase.StateEnum.AttackStart || state == ObjectBase.StateEnum.Happy;
            item.StopTime = act ? 3.5f : 0f;
            item.BeSpecialDialogAni = state == ObjectBase.StateEnum.Dialog;
        }
        Vector3 last = points[points.Length - 1].to;
        Vector3 before = points.Length > 1 ? points[points.Length - 2].to : Vector3.zero;
        if (loop)
        {
            PathPointItem back = SkyPathPoint(path, Vector3.zero).AddComponent<PathPointItem>();
            back.BeTracker = true;
            back.pathTracker = info;
            before = last;
            last = Vector3.zero;
        }
        SkyPathPoint(path, last + (last - before).normalized);
        return new AddMovePath { movePath = path, moveSpeed = 5f };
    }

    // a point of a path, that far from the path's start
    static GameObject SkyPathPoint(Transform path, Vector3 at)
    {
        Transform point = new GameObject("P" + path.childCount).transform;
        point.SetParent(path, false);
        point.localPosition = at;
        return point.gameObject;
    }

    // Virus (粉色病毒): its model's Animator first, a capsule on the Enemy layer, 3000 HP, moved by its paths
    // (MovePathControl); three summoning attacks (hidden until the attack state shows them); the Venom under it with its
    // own Animator (Host.VenomModel names its states)
    static void BuildVirus(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        go.tag = "FlyEnemy";   // what the fly skill's bullets hit
        Frames.Create("Model", go.transform, typeof(Animator));
        go.AddComponent<Rigidbody>().useGravity = false;
        Body(go.AddComponent<CapsuleCollider>(), 2f);
        go.AddComponent<MovePathControl>();
        Virus virus = go.AddComponent<Virus>();
        virus.objEnum = ObjectEnum.OBJ_Boss;
        virus.isBoss = true;
        virus.baseHp = 3000;
        virus.HurtAniDelayTime = 1f;
        virus.attacks = SkyAttacks(go, 3);
        // attacks 0 and 2 fire a fan of shots at the plane below, attack 1 a curtain of venom
        AttackGun(virus.attacks[0], SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero);
        AttackGun(virus.attacks[1], VenomPrefab, 5, Vector3.zero, new Vector3(0f, -2f, 0f));
        AttackGun(virus.attacks[2], SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero);
        Frames.Create("Venom", go.transform, typeof(Animator), typeof(Host.VenomModel), typeof(Venom));
    }

    // a flyer's attacks (hidden until the attack state shows them)
    static NormalSkill[] SkyAttacks(GameObject boss, int count)
    {
        NormalSkill[] attacks = new NormalSkill[count];
        for (int i = 0; i < count; i++)
        {
            GameObject attack = new GameObject("Attack" + i);
            attack.transform.SetParent(boss.transform, false);
            attack.SetActive(false);
            attacks[i] = attack.AddComponent<NormalSkill>();
        }
        return attacks;
    }

    // an attack's gun (SpawnBullet, shown and hidden with the attack): that many of the prefab, one a frame, each turned
    // (down: +x) and shifted (in the attacker's frame) by the step more than the one before
    static SpawnBullet AttackGun(NormalSkill attack, string prefab, int count, Vector3 turn, Vector3 shift)
    {
        SpawnBullet gun = Frames.Create("Gun", attack.transform, typeof(SpawnBullet)).GetComponent<SpawnBullet>();
        gun.isHideByOther = true;
        gun.SpawnObjs = new[] { (GameObject)Resources.Load(prefab) };
        gun._Spawns = new SpawnBullet.Spawn[count];
        for (int i = 0; i < count; i++)
        {
            gun._Spawns[i] = new SpawnBullet.Spawn { WaveNum = 1, SpawnNum = 1, AddRotateV3 = turn * i, addPositionV3 = shift * i };
        }
        return gun;
    }
}

namespace Host
{
    // the animator controller of Boss0_0 and Boss0_1 (missing): "Attack" is a sub-state machine that AttackI (the boss's
    // curAttackI) enters at "Attack0".."Attack3", whose states run the sub-machine's behaviour (AttackBoss0_0,
    // AttackBoss0_1; the empty one below keeps it off "Attack" itself); the other states follow <State><Owner> (Dead: the
    // enemies' DeadPigNormal)
    public class BossGTPHWModel : MonoBehaviour
    {
        Animator animator;
        Enemy boss;
        StateMachineBehaviour attack;
        string current;
        AnimatorStateInfo last;

        void Awake()
        {
            animator = GetComponent<Animator>();
            boss = transform.parent.GetComponent<Enemy>();
            attack = boss is Boss0_0 ? (StateMachineBehaviour)new AttackBoss0_0() : new AttackBoss0_1();
        }

        void Update()
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("Attack"))
            {
                animator.Play("Attack" + boss.curAttackI, 0, 0f);
            }
            string now = null;
            for (int i = 0; i < boss.attacks.Length; i++)
            {
                if (state.IsName("Attack" + i)) now = "Attack" + i;
            }
            if (current != null && now != current)
            {
                attack.OnStateExit(animator, last, 0);
            }
            if (now != null && now != current)
            {
                attack.OnStateEnter(animator, state, 0);
            }
            else if (now != null)
            {
                attack.OnStateUpdate(animator, state, 0);
            }
            current = now;
            last = state;
        }
    }

    public class AttackBossGTPHWModel : StateMachineBehaviour
    {
    }

    // the Venom's animator controller (missing): its StateI enters Venom.StateType's states (the Animator stand-in reads the
    // names from the closest owner's StateEnum: this one, not the Virus's ObjectBase.StateEnum above it); its states have no
    // behaviours (the empty ones below keep the Virus's own, e.g. AttackVirus, off this Animator)
    public class VenomModel : MonoBehaviour
    {
        public enum StateEnum
        {
            None, SkyMove, FlyMoveIn, AttackStart, Attack, Happy, Hurt, Dead
        }
    }

    public class FlyMoveInVenomModel : StateMachineBehaviour { }
    public class AttackStartVenomModel : StateMachineBehaviour { }
    public class AttackVenomModel : StateMachineBehaviour { }
    public class HappyVenomModel : StateMachineBehaviour { }
    public class HurtVenomModel : StateMachineBehaviour { }
    public class DeadVenomModel : StateMachineBehaviour { }

    // BossShoePig's animator controller (missing): its Idle state has no behaviour (the boss waits there for the pigs'
    // special attacks); without this the Animator stand-in would give it the plain pig's (IdlePigNormal, which walks)
    public class ShoePigModel : MonoBehaviour
    {
    }

    public class IdleShoePigModel : StateMachineBehaviour
    {
    }

    // a pig's animator controller (missing): its StateI transitions enter PigShow.ShowEnum's states (the Animator stand-in
    // reads the names from the closest owner's StateEnum: this one, not the boss's Enemy.StateEnum above it); the states
    // whose behaviours are named without their owner (ComeProvocation, SpecialStart, SpecialEnd) run here; "LandEscape" is
    // a sub-state machine that enters "LandEscape1", whose LandEscape runs
    public class PigShowController : MonoBehaviour
    {
        public enum StateEnum
        {
            None, SpecialEnd, SpecialStart, Hurt, Idle, ComeProvocation, CarProvocation, Down, LandEscape, LandProvocation, SpecialMiddle
        }

        static readonly string[] s_States = { "ComeProvocation", "SpecialStart", "SpecialEnd", "LandEscape1" };

        Animator animator;
        string current;
        readonly Dictionary<string, StateMachineBehaviour> behaviours = new Dictionary<string, StateMachineBehaviour>
        {
            { "ComeProvocation", new ComeProvocation() },
            { "SpecialStart", new SpecialStart() },
            { "SpecialEnd", new SpecialEnd() },
            { "LandEscape1", new LandEscape() },
        };

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("LandEscape"))
            {
                animator.Play("LandEscape1", 0, 0f);
            }
            string now = null;
            foreach (string s in s_States)
            {
                if (state.IsName(s)) now = s;
            }
            if (now == null)
            {
                current = null;
                return;
            }
            StateMachineBehaviour b = behaviours[now];
            if (now != current)
            {
                current = now;
                b.OnStateEnter(animator, state, 0);
            }
            else
            {
                b.OnStateUpdate(animator, state, 0);
            }
        }
    }
}
