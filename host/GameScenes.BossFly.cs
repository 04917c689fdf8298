// The start's content for the flying boss (BossFly, 光头强的飞行器): its prefab, its animator controller's sub-states and values, its chapter (a boss wave on the ground, FlyShootModel in the sky with the boss's wave) and its dialogues, in their plainest form.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScenes
{
    const string BossFlyPrefab = "Level/BossFly";
    const string BossEscapeCameraPrefab = "Level/BossEscapeCamera";

    // the flying boss's chapter: chapter 10, 0-based (the chapter table's Boss_LJT, the boss BossFly shows on the HP bar)
    public const int BossFlyChapter = 9;

    // called from RegisterModes (after the level's builders): the chapter, the prefabs, the controller's values
    static void RegisterBossFly()
    {
        Scene(ChapterScene(BossFlyChapter), () => { BuildChapter(BossFlyChapter); AddBossFly(); AddFlySky(); AddBossFlyWave(); });
        Frames.RegisterPrefab(BossFlyPrefab, BuildBossFly);
        Frames.RegisterPrefab(BossEscapeCameraPrefab, go => DefaultState(go.AddComponent<Animator>(), "boss_escape"));
        // it walks at 5; rises 10 units a second for 1 s before the sky
        Frames.RegisterBehaviour("MoveBossFly", b => ((MoveBossFly)b).MoveSpeed = 5f);
        Frames.RegisterBehaviour("HappyBossFly", b => ((HappyBossFly)b).happyACs = new[] { new AudioClip(), new AudioClip() });
        Frames.RegisterBehaviour("LandSkyBossFly", b =>
        {
            LandSkyBossFly sky = (LandSkyBossFly)b;
            sky.moveToSkyTime = 1f;
            sky.moveToSkySpeedV3 = new Vector3(0f, 10f, 0f);
        });
    }

    // the first scene's part (from SetModes): the chapter's dialogues (1-based chapter): the taunt at half HP, the flight
    // into the sky (then fly mode), the escape once the plane is up, its coming back in the sky
    static void SetBossFlyDialogs(StoryDialogMgr dialogs)
    {
        int chapter = BossFlyChapter + 1;
        System.Collections.Generic.List<StroyDialog> list = new System.Collections.Generic.List<StroyDialog>(dialogs.storyDialog);
        list.Add(Dialog(chapter, DialogPath.Path_LJProvocation, Line(DialogRole.Boss, "有本事到天上来打我！")));
        list.Add(Dialog(chapter, DialogPath.Path_FlySky, Line(DialogRole.XiongEr, "大哥，俺开飞机追上去！")));
        list.Add(Dialog(chapter, DialogPath.Path_LJEscape, Line(DialogRole.Boss, "追不上我吧，拜拜！")));
        list.Add(Dialog(chapter, DialogPath.Path_LJAppear, Line(DialogRole.Boss, "我又回来了，看招！")));
        dialogs.storyDialog = list.ToArray();
    }

    // the chapter's boss wave brings BossFly instead of the level's boss
    static void AddBossFly()
    {
        EnemyCreat room = Object.FindObjectOfType<EnemyCreat>();
        room.EnemyWaves[1].BossEnemys[0].Obj = (GameObject)Resources.Load(BossFlyPrefab);
    }

    // the sky's last wave (10 s after the coins) brings the escaped boss back (the pool's same BossFly) from the right of
    // the view, high over the plane's line: 12 units left, then its attacks (AttackStart, attacks 0 and 1); then round and
    // round: back a little, a laugh (Happy 1: AttackStart 1, attack 2 throws its enemies, AttackEnd); down, attacks 0 and 1
    // again; back to its place; the chapter is won once it is gone
    static void AddBossFlyWave()
    {
        FlyShootModel fly = Object.FindObjectOfType<FlyShootModel>();
        EnemyInitial boss = FlyItem(BossFlyPrefab, 1.2f, 0.8f);
        boss.movePaths = new List<AddMovePath>
        {
            SkyPath(fly, "BossFlyIn", new Vector3(0f, 0f, -12f), ObjectBase.StateEnum.AttackStart, 0),
            SkyLoop(fly, "BossFlyLoop", new SkyPoint(new Vector3(0f, 0f, 4f), ObjectBase.StateEnum.Happy, 1),
                new SkyPoint(new Vector3(0f, -3f, 0f), ObjectBase.StateEnum.AttackStart, 0)),
        };
        fly.flyEnemyWave.GetComponent<FlyEnemyWave>().enemyCreatWaves[1].enemyCreats = new[] { boss };
    }

    // BossFly: its model's Animator (the states find the boss as the model's parent; Host.BossFlyController plays the
    // controller's sub-states), a capsule on the Enemy layer, 2000 HP (one bar a 400), to the sky below half HP; a face
    // texture per FaceType; its escape camera's clip (1 s) carries it off; in the sky it follows its paths (MovePathControl),
    // attacks (fans of shots, then it throws its enemies), and at its death falls 20 units in 1 s
    static void BuildBossFly(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        go.tag = "FlyEnemy";   // what the fly skill's bullets hit
        Frames.Create("Model", go.transform, typeof(Animator), typeof(Host.BossFlyController));
        go.AddComponent<Rigidbody>();
        Body(go.AddComponent<CapsuleCollider>(), 2f);
        go.AddComponent<MovePathControl>();
        BossFly boss = go.GetComponent<BossFly>();   // the placeholder prefab of that name carries it
        boss.objEnum = ObjectEnum.OBJ_Boss;
        boss.isBoss = true;
        boss.baseHp = 2000;
        boss.MoveToSkyOnHp = 0.5f;
        boss.GasAniLoops = 1f;
        boss.FaceTextures = new Texture[System.Enum.GetValues(typeof(FaceType)).Length];
        for (int i = 0; i < boss.FaceTextures.Length; i++)
        {
            boss.FaceTextures[i] = new Texture { name = "face" + i };
        }
        boss.bossEscapeCamera = (GameObject)Resources.Load(BossEscapeCameraPrefab);
        boss.attacks = SkyAttacks(go, 3);
        // attacks 0 and 1 fire fans of shots at the plane below
        AttackGun(boss.attacks[0], SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero);
        AttackGun(boss.attacks[1], SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero);
        // attack 2 throws its enemies into the plane's line (7 units below it, give or take 1), a DaZuiEnemy, then 0.5 s
        // later an EliteEnemy, each flying 60 units ahead of it; the thrower hides itself when done, which ends the attack
        ThrowEnemys thrower = (ThrowEnemys)Frames.AddComponent(boss.attacks[2].gameObject, typeof(ThrowEnemys));
        thrower.throwPoint.localPosition = new Vector3(0f, -7f, 0f);
        thrower.bossTF = Use(thrower.bossTF, go.transform);
        thrower.throwHandEffect = Use(thrower.throwHandEffect, null);
        thrower.yRange = 1f;
        Transform path = new GameObject("ThrowPath").transform;
        path.SetParent(boss.attacks[2].transform, false);
        SkyPathPoint(path, new Vector3(0f, 0f, 60f));
        List<AddMovePath> ahead = new List<AddMovePath> { new AddMovePath { movePath = path, moveSpeed = 5f } };
        thrower.enemys = new[]
        {
            new ThrowEnemy { nomalEnemy = (GameObject)Resources.Load(DaZuiEnemyPrefab), ThrowNextTime = 0.5f, addMovePaths = ahead },
            new ThrowEnemy { nomalEnemy = (GameObject)Resources.Load(EliteEnemyPrefab), ThrowNextTime = 0.5f, addMovePaths = ahead },
        };
        boss.DeadMoveDistance = new Vector3(0f, -20f, 0f);
        boss.DeadMoveTime = 1f;
    }
}

namespace Host
{
    // BossFly's animator controller (missing): the sky gas is a sub-state machine, "SkyGas" enters "SkyGas_01"; GasI 1 and 2
    // (set by SkyGasBossFly at the clip's end, after GasAniLoops clips) lead to "SkyGas_02" and "SkyGas_03", whose
    // SkyGasBossFly runs as the sub-machine's behaviour; the death is one too: "DeadReady" enters "DeadReady1", DeadReadyI 1
    // and 2 (after DeadReadyLoops clips) lead to "DeadReady2" and "DeadReady3", whose DeadReadyBossFly runs
    public class BossFlyController : MonoBehaviour
    {
        Animator animator;
        BossFly boss;
        readonly SkyGasBossFly gas = new SkyGasBossFly();
        readonly DeadReadyBossFly deadReady = new DeadReadyBossFly();

        void Awake()
        {
            animator = GetComponent<Animator>();
            boss = transform.parent.GetComponent<BossFly>();
        }

        void Update()
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            SubStates(state, "SkyGas", "SkyGas_0", boss.GasAniLoops, gas);
            SubStates(state, "DeadReady", "DeadReady", boss.DeadReadyLoops, deadReady);
        }

        // the sub-state machine <name>: it enters <step>1, whose clip leads to <step>2, whose loops lead to <step>3
        void SubStates(AnimatorStateInfo state, string name, string step, float loops, StateMachineBehaviour behaviour)
        {
            if (state.IsName(name))
            {
                animator.Play(step + 1, 0, 0f);
            }
            else if (state.IsName(step + 1) || state.IsName(step + 2) || state.IsName(step + 3))
            {
                behaviour.OnStateUpdate(animator, state, 0);
                if (state.IsName(step + 1) && state.normalizedTime >= 1f)
                {
                    animator.Play(step + 2, 0, 0f);
                }
                else if (state.IsName(step + 2) && state.normalizedTime >= loops)
                {
                    animator.Play(step + 3, 0, 0f);
                }
            }
        }
    }
}
