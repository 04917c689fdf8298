// The start's content for the other bosses of the boss chapters (the Unity editor's boss prefabs and animator controllers, not in the repository): BossShoePig (猪猪侠三兄弟的坦克, chapter 20) and Virus (chapter 15), their chapters' boss waves and the controllers' values, in their plainest form.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScenes
{
    const string ShoePigPrefab = "Level/Boss_DDZ";
    const string VirusPrefab = "Level/Boss_Virus";

    // the chapters (0-based) whose chapter-table boss is Boss_DDZ (BossShoePig) and Boss_Virus (Virus); the table needs no change
    public const int ShoePigChapter = 19;
    public const int VirusChapter = 14;

    static partial void RegisterBosses()
    {
        Scene(ChapterScene(ShoePigChapter), () => { BuildChapter(ShoePigChapter); SetBossWave(ShoePigPrefab, 1f); });
        Frames.RegisterPrefab(ShoePigPrefab, BuildShoePig);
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
    }

    // the chapter's boss wave brings that boss, that far into the view
    static void SetBossWave(string prefab, float ofView)
    {
        EnemyCreat room = Object.FindObjectOfType<EnemyCreat>();
        room.EnemyWaves[1].BossEnemys[0] = new EnemyCreat.BossClass { Obj = (GameObject)Resources.Load(prefab), multipleOfCamera = ofView };
    }

    // BossShoePig: its model's Animator first (the states find the boss as the model's parent), a capsule on the Enemy
    // layer, 2000 HP; the car carries the three pigs (PigShow, ids 0-2, each a model whose Animator plays ShowEnum's
    // states; Host.PigShowController runs the states whose behaviours don't follow <State><Owner>); three attacks: the gun
    // (0), the first special (1, twice), the second (2, 1-2 times)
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
        boss.attacks = new[] { Bite(go, 150), Bite(go, 100), Bite(go, 100) };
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

    // the Virus chapter: a fly chapter (take-off a few steps on) whose sky has one wave, 2 s after the take-off: the Virus,
    // coming in from the right of the view along its paths; the chapter is won once it is gone
    static void AddVirusWave()
    {
        FlyShootModel fly = Object.FindObjectOfType<FlyShootModel>();
        FlyEnemyWave waves = fly.flyEnemyWave.GetComponent<FlyEnemyWave>();
        foreach (FlyEnemyWaveCreat old in waves.enemyCreatWaves)
        {
            Object.DestroyImmediate(old.gameObject);
        }
        EnemyInitial virus = FlyItem(VirusPrefab, 1.2f, 0.5f);
        virus.movePaths = new List<AddMovePath>
        {
            // in: 12 units left, then the attack's wind-up (AttackStart, attack 0)
            SkyPath(fly, "VirusIn", new Vector3(0f, 0f, -12f), ObjectBase.StateEnum.AttackStart, 0),
            // back a little: a laugh (Happy), then attack 2
            SkyPath(fly, "VirusHover", new Vector3(0f, 0f, 3f), ObjectBase.StateEnum.Happy, 0),
        };
        waves.enemyCreatWaves = new[] { FlyWave(fly, "VirusWave", 2f, virus) };
    }

    // a sky boss's path from its place to that point (5 units a second), where it changes to that state, then a step on (the
    // interpolator reads a point's change as it passes it)
    static AddMovePath SkyPath(FlyShootModel fly, string name, Vector3 to, ObjectBase.StateEnum state, int index)
    {
        Transform path = new GameObject(name).transform;
        path.SetParent(fly.transform, false);
        Vector3[] points = { Vector3.zero, to, to + new Vector3(0f, 0f, -1f) };
        for (int i = 0; i < points.Length; i++)
        {
            Transform point = new GameObject("P" + i).transform;
            point.SetParent(path, false);
            point.localPosition = points[i];
        }
        PathPointItem item = path.GetChild(1).gameObject.AddComponent<PathPointItem>();
        item.BeChangeAni = true;
        item.changeAnimaType = new ChangeAnimaType { bossState = state, index = index };
        return new AddMovePath { movePath = path, moveSpeed = 5f };
    }

    // Virus (粉色病毒): its model's Animator first, a capsule on the Enemy layer, 3000 HP, moved by its paths
    // (MovePathControl); three summoning attacks (hidden until the attack state shows them); the Venom under it with its
    // own Animator (Host.VenomModel names its states)
    static void BuildVirus(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        Frames.Create("Model", go.transform, typeof(Animator));
        go.AddComponent<Rigidbody>().useGravity = false;
        Body(go.AddComponent<CapsuleCollider>(), 2f);
        go.AddComponent<MovePathControl>();
        Virus virus = go.AddComponent<Virus>();
        virus.objEnum = ObjectEnum.OBJ_Boss;
        virus.isBoss = true;
        virus.baseHp = 3000;
        virus.HurtAniDelayTime = 1f;
        virus.attacks = SkyAttacks(go);
        Frames.Create("Venom", go.transform, typeof(Animator), typeof(Host.VenomModel), typeof(Venom));
    }

    // a sky boss's three attacks (hidden until the attack state shows them)
    static NormalSkill[] SkyAttacks(GameObject boss)
    {
        NormalSkill[] attacks = new NormalSkill[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject attack = new GameObject("Attack" + i);
            attack.transform.SetParent(boss.transform, false);
            attack.SetActive(false);
            attacks[i] = attack.AddComponent<NormalSkill>();
        }
        return attacks;
    }
}

namespace Host
{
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
