// The start's content for the flying boss (BossFly, 光头强的飞行器): its prefab, its animator controller's sub-states and values, its chapter (a boss wave on the ground, FlyShootModel in the sky) and its dialogues, in their plainest form.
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
        Scene(ChapterScene(BossFlyChapter), () => { BuildChapter(BossFlyChapter); AddBossFly(); AddFlySky(); });
        Frames.RegisterPrefab(BossFlyPrefab, BuildBossFly);
        Frames.RegisterPrefab(BossEscapeCameraPrefab, go => DefaultState(go.AddComponent<Animator>(), "boss_escape"));
        // it walks at 5; rises 10 units a second for 1 s before the sky
        Frames.RegisterBehaviour("MoveBossFly", b => ((MoveBossFly)b).MoveSpeed = 5f);
        Frames.RegisterBehaviour("LandSkyBossFly", b =>
        {
            LandSkyBossFly sky = (LandSkyBossFly)b;
            sky.moveToSkyTime = 1f;
            sky.moveToSkySpeedV3 = new Vector3(0f, 10f, 0f);
        });
    }

    // the first scene's part (from SetModes): the chapter's dialogues (1-based chapter): the taunt at half HP, the flight
    // into the sky (then fly mode), the escape once the plane is up
    static void SetBossFlyDialogs(StoryDialogMgr dialogs)
    {
        int chapter = BossFlyChapter + 1;
        System.Collections.Generic.List<StroyDialog> list = new System.Collections.Generic.List<StroyDialog>(dialogs.storyDialog);
        list.Add(Dialog(chapter, DialogPath.Path_LJProvocation, Line(DialogRole.Boss, "有本事到天上来打我！")));
        list.Add(Dialog(chapter, DialogPath.Path_FlySky, Line(DialogRole.XiongEr, "大哥，俺开飞机追上去！")));
        list.Add(Dialog(chapter, DialogPath.Path_LJEscape, Line(DialogRole.Boss, "追不上我吧，拜拜！")));
        dialogs.storyDialog = list.ToArray();
    }

    // the chapter's boss wave brings BossFly instead of the level's boss
    static void AddBossFly()
    {
        EnemyCreat room = Object.FindObjectOfType<EnemyCreat>();
        room.EnemyWaves[1].BossEnemys[0].Obj = (GameObject)Resources.Load(BossFlyPrefab);
    }

    // BossFly: its model's Animator (the states find the boss as the model's parent; Host.BossFlyController plays the
    // controller's sub-states), a capsule on the Enemy layer, 2000 HP (one bar a 400), to the sky below half HP; a face
    // texture per FaceType; its escape camera's clip (1 s) carries it off
    static void BuildBossFly(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        Frames.Create("Model", go.transform, typeof(Animator), typeof(Host.BossFlyController));
        go.AddComponent<Rigidbody>();
        Body(go.AddComponent<CapsuleCollider>(), 2f);
        BossFly boss = go.GetComponent<BossFly>();   // the placeholder prefab of that name carries it
        boss.objEnum = ObjectEnum.OBJ_Boss;
        boss.baseHp = 2000;
        boss.MoveToSkyOnHp = 0.5f;
        boss.GasAniLoops = 1f;
        boss.FaceTextures = new Texture[System.Enum.GetValues(typeof(FaceType)).Length];
        for (int i = 0; i < boss.FaceTextures.Length; i++)
        {
            boss.FaceTextures[i] = new Texture { name = "face" + i };
        }
        boss.bossEscapeCamera = (GameObject)Resources.Load(BossEscapeCameraPrefab);
    }
}

namespace Host
{
    // BossFly's animator controller (missing): the sky gas is a sub-state machine, "SkyGas" enters "SkyGas_01"; GasI 1 and 2
    // (set by SkyGasBossFly at the clip's end, after GasAniLoops clips) lead to "SkyGas_02" and "SkyGas_03", whose
    // SkyGasBossFly runs as the sub-machine's behaviour
    public class BossFlyController : MonoBehaviour
    {
        Animator animator;
        BossFly boss;
        readonly SkyGasBossFly gas = new SkyGasBossFly();

        void Awake()
        {
            animator = GetComponent<Animator>();
            boss = transform.parent.GetComponent<BossFly>();
        }

        void Update()
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("SkyGas"))
            {
                animator.Play("SkyGas_01", 0, 0f);
            }
            else if (state.IsName("SkyGas_01") || state.IsName("SkyGas_02") || state.IsName("SkyGas_03"))
            {
                gas.OnStateUpdate(animator, state, 0);
                if (state.IsName("SkyGas_01") && state.normalizedTime >= 1f)
                {
                    animator.Play("SkyGas_02", 0, 0f);
                }
                else if (state.IsName("SkyGas_02") && state.normalizedTime >= boss.GasAniLoops)
                {
                    animator.Play("SkyGas_03", 0, 0f);
                }
            }
        }
    }
}
