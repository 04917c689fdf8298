// The chapters won by the other rules (the Unity editor's chapter scenes and their table entries, not in the repository): hold out for a time (Limit_Time), break the cages (SmashCage), reach the end (Reach_End), in their plainest form.
using UnityEngine;

public static partial class GameScenes
{
    // the chapters, 0-based: 12, 13 and 14 of the map
    public const int LimitTimeChapter = 11;
    public const int SmashCageChapter = 12;
    public const int ReachEndChapter = 13;

    const string CagePrefab = "Level/Cage";

    // hold out 15 s; break 3 cages
    const float LimitTime = 15f;
    const int CageNum = 3;

    static partial void RegisterWinRules()
    {
        Scene(ChapterScene(LimitTimeChapter), () => { BuildChapter(LimitTimeChapter); NotEndRoom(); });
        Scene(ChapterScene(SmashCageChapter), () => { BuildChapter(SmashCageChapter); NotEndRoom(); AddCages(); });
        Scene(ChapterScene(ReachEndChapter), () => { BuildChapter(ReachEndChapter); NotEndRoom(); AddWinPoint(); });
        Frames.RegisterPrefab(CagePrefab, BuildCage);
    }

    // the first scene's chapter table: the rule and its target
    static partial void SetWinRuleChapters(ChapterMgr chapters)
    {
        chapters.chaptersCtrl[LimitTimeChapter].chapterType = ChapterTargetType.Limit_Time;
        chapters.chaptersCtrl[LimitTimeChapter].limitTime = LimitTime;
        chapters.chaptersCtrl[SmashCageChapter].chapterType = ChapterTargetType.SmashCage;
        chapters.chaptersCtrl[SmashCageChapter].smashCageNum = CageNum;
        chapters.chaptersCtrl[ReachEndChapter].chapterType = ChapterTargetType.Reach_End;
    }

    // the room stays, but clearing it does not win: the chapter's own rule does
    static void NotEndRoom()
    {
        Object.FindObjectOfType<EnemyCreat>().isEndAttackRoom = false;
    }

    // the room's one wave: the cages, ahead of the tank where its shots go
    static void AddCages()
    {
        EnemyCreat room = Object.FindObjectOfType<EnemyCreat>();
        GameObject cage = (GameObject)Resources.Load(CagePrefab);
        room.EnemyWaves[0].Enemys = new EnemyClass[CageNum];
        for (int k = 0; k < CageNum; k++)
        {
            room.EnemyWaves[0].Enemys[k] = new EnemyClass { Obj = cage, CreatPositionOfView = 0.2f + 0.1f * k, NextTime = 0.5f };
        }
    }

    // the end: a trigger a few steps right of the start
    static void AddWinPoint()
    {
        GameObject end = Frames.Create("WinPoint", null, typeof(BoxCollider), typeof(WinPoint));
        end.transform.position = new Vector3(0f, 0f, 6f);
        BoxCollider box = end.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 0f);
        box.size = new Vector3(10f, 10f, 1f);
    }

    // a cage (Cage, its Animator: Up, Normal, Dead) with a squirrel inside (Squirrel, its own Animator), on the Enemy layer,
    // 200 HP +20 a chapter; broken, the squirrel drops and runs off and the cage is hidden
    static void BuildCage(GameObject go)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        go.AddComponent<Animator>();
        Body(go.AddComponent<CapsuleCollider>(), 1f);
        Cage cage = go.GetComponent<Cage>();   // the placeholder prefab of that name carries it
        cage.baseBlood = 200;
        cage.bloodAdd = 20;
        cage.bodyWidth = 2f;
        cage.delayHide = 0.5f;
        cage.hides = new[] { go };   // broken: the cage goes (its body no longer stops the shots), the squirrel has left it
        GameObject animal = Frames.Create("Squirrel", go.transform, typeof(Animator), typeof(Squirrel));
        animal.transform.localPosition = new Vector3(0f, 1f, 0f);
        Squirrel squirrel = animal.GetComponent<Squirrel>();
        squirrel.downSpeed = 5f;
        squirrel.escapeSpeed = 5f;
        squirrel.escapeTm = 1f;
    }
}
