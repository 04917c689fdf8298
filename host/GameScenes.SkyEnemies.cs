// The start's content for fly mode's own enemies (the Unity editor's SpecialEnemy prefabs and their animator controllers, not in the repository): EyeEnemy, EliteEnemy, EliteEyeEnemy and DaZuiEnemy, their speech bubble (FlyDialog) and the fly chapters' waves that bring them, in their plainest form.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScenes
{
    const string EyeEnemyPrefab = "Modes/EyeEnemy";
    const string EliteEnemyPrefab = "Modes/EliteEnemy";
    const string EliteEyeEnemyPrefab = "Modes/EliteEyeEnemy";
    const string DaZuiEnemyPrefab = "Modes/DaZuiEnemy";
    const string FlyDialogPrefab = "Modes/FlyDialog";

    // called from RegisterModes: the enemies' prefabs and their bubble
    static void RegisterSkyEnemies()
    {
        // EyeEnemy fires a fan of shots; EliteEnemy flies into the plane; EliteEyeEnemy does both; DaZuiEnemy flies into it
        // and bursts (300 HP the small ones, 600 the elites)
        Frames.RegisterPrefab(EyeEnemyPrefab, go => AttackGun(Eyes(SkyEnemy(go, 300, 20, FlyDialog.FlyDialogType.KBW)), SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero));
        Frames.RegisterPrefab(EliteEnemyPrefab, go => Elite(SkyEnemy(go, 600, 3, FlyDialog.FlyDialogType.LD)));
        Frames.RegisterPrefab(EliteEyeEnemyPrefab, go => AttackGun(Eyes(Elite(SkyEnemy(go, 600, 3, FlyDialog.FlyDialogType.CYB))), SkyBulletPrefab, 10, new Vector3(5f, 0f, 0f), Vector3.zero));
        Frames.RegisterPrefab(DaZuiEnemyPrefab, BuildDaZui);
        // the bubble over an enemy: a picture of its words on one of three backs, shown for its clip (1 s)
        Frames.RegisterPrefab(FlyDialogPrefab, go =>
        {
            FlyDialog dialog = go.GetComponent<FlyDialog>();
            dialog.dialogTexts = new Texture[System.Enum.GetValues(typeof(FlyDialog.FlyDialogType)).Length];
            for (int i = 0; i < dialog.dialogTexts.Length; i++)
            {
                dialog.dialogTexts[i] = new Texture { name = "flyDialog" + i };
            }
            dialog.dialogBacks = new[] { new Texture { name = "flyDialogBack0" }, new Texture { name = "flyDialogBack1" }, new Texture { name = "flyDialogBack2" } };
            DefaultState(dialog.dialogAni, "fly_dialog");
        });
    }

    // a sky enemy (the placeholder prefab of its name carries its class): its model's Animator (the states find the enemy
    // as the model's parent), a trigger capsule on the Enemy layer (the plane flying into it is hit), moved by its paths;
    // that HP, that damage (+1 a chapter); shot down it drops a gold coin (its dead event)
    static SpecialEnemy SkyEnemy(GameObject go, int hp, int attack, FlyDialog.FlyDialogType dialog)
    {
        go.SetActive(false);   // the pool shows it when it spawns
        go.layer = LayerMask.NameToLayer("Enemy");
        go.tag = "FlyEnemy";   // what the fly skill's bullets hit
        Frames.Create("Model", go.transform, typeof(Animator));
        go.AddComponent<Rigidbody>();
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        Body(body, 1f);
        body.isTrigger = true;
        go.AddComponent<MovePathControl>();
        SpecialEnemy enemy = go.GetComponent<SpecialEnemy>();
        enemy.objEnum = ObjectEnum.OBJ_Enemy;
        enemy.baseHp = hp;
        enemy.baseAttack = attack;
        enemy.baseAttackAdd = 1;
        enemy.dialogType = dialog;
        enemy.deadEvent.pointEffects = new[] { Drop(go) };
        return enemy;
    }

    // a gold coin where the enemy is, at its death clip's start
    static AnimaPointEffect Drop(GameObject go)
    {
        return new AnimaPointEffect { beCreatObj = true, effectObj = (GameObject)Resources.Load(CoinPrefab), effectPos = go.transform };
    }

    // the elites hurt the plane (3 a frame) for 0.5 s in each second they touch it
    static SpecialEnemy Elite(SpecialEnemy enemy)
    {
        EliteEnemy elite = (EliteEnemy)enemy;
        elite.baseAttackAdd = 0;
        elite.attackTime = 0.5f;
        elite.attackDelayTime = 0.5f;
        return elite;
    }

    // the eyes' one attack (hidden until the attack state shows it)
    static NormalSkill Eyes(SpecialEnemy enemy)
    {
        NormalSkill[] attacks = SkyAttacks(enemy.gameObject, 1);
        if (enemy is EyeEnemy)
        {
            ((EyeEnemy)enemy).attacks = attacks;
        }
        else
        {
            ((EliteEyeEnemy)enemy).attacks = attacks;
        }
        return attacks[0];
    }

    // DaZuiEnemy (the big mouth): flies into the plane with its ball; shot down the ball bursts (ballBomEffect, which drops
    // its coin as the death clip starts), then it falls (Host.DaZui names its controller's Dead and Down behaviours)
    static void BuildDaZui(GameObject go)
    {
        SpecialEnemy enemy = SkyEnemy(go, 300, 60, FlyDialog.FlyDialogType.DDX);
        enemy.deadEvent.pointEffects = new AnimaPointEffect[0];
        Animator model = go.transform.Find("Model").GetComponent<Animator>();
        model.gameObject.AddComponent<Host.DaZui>();
        AddAnimaEffect burst = ((DaZuiEnemy)enemy).ballBomEffect.gameObject.AddComponent<AddAnimaEffect>();
        burst.beUpdateSelf = true;
        burst.myAnimator = model;
        burst.curAniName = "Dead";
        burst.pointEffects = new[] { Drop(go) };
    }

    // a sky enemy's way: in from the right of the view at that height, a dialogue (its bubble) 4 units in, then that state
    // (an attack, or Move) 14 units in, then on left out of the view
    static EnemyInitial SkyEnemyItem(FlyShootModel fly, string prefab, float viewY, ObjectBase.StateEnum state)
    {
        EnemyInitial item = FlyItem(prefab, 1.1f, viewY);
        item.movePaths = new List<AddMovePath>
        {
            SkyRoute(fly, prefab + "Path", false, new SkyPoint(new Vector3(0f, 0f, -4f), ObjectBase.StateEnum.Dialog, 0),
                new SkyPoint(new Vector3(0f, 0f, -14f), state, 0),
                new SkyPoint(new Vector3(0f, 0f, -60f), ObjectBase.StateEnum.Move, 0)),
        };
        return item;
    }

    // a fly chapter's enemy wave, that long after the wave before, after that wave of the sky (the wave's enemies come 1 s
    // apart): each enemy high over the plane's line fires at it, each in its line flies into it
    static void AddSkyEnemyWave(int after, float waitTime, params string[] prefabs)
    {
        FlyShootModel fly = Object.FindObjectOfType<FlyShootModel>();
        FlyEnemyWave waves = fly.flyEnemyWave.GetComponent<FlyEnemyWave>();
        EnemyInitial[] items = new EnemyInitial[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            bool shoots = prefabs[i] == EyeEnemyPrefab || prefabs[i] == EliteEyeEnemyPrefab;
            items[i] = SkyEnemyItem(fly, prefabs[i], shoots ? 0.75f : 0.5f, shoots ? ObjectBase.StateEnum.Attack : ObjectBase.StateEnum.Move);
            items[i].NextTime = 1f;
        }
        List<FlyEnemyWaveCreat> list = new List<FlyEnemyWaveCreat>(waves.enemyCreatWaves);
        list.Insert(after + 1, FlyWave(fly, "Enemies" + after, waitTime, items));
        waves.enemyCreatWaves = list.ToArray();
    }

    // the data: the bubble's prefab (from SetModes)
    static void SetSkyEnemyData(Data data)
    {
        data.FlyDialogObj = Use(data.FlyDialogObj, (GameObject)Resources.Load(FlyDialogPrefab));
    }
}

namespace Host
{
    // DaZuiEnemy's animator controller (missing): its Dead and Down states run DeadDaZui and DownDaZui, named after the model,
    // not the class; the other states are SpecialEnemy's (HurtSpecialEnemy ...)
    public class DaZui : MonoBehaviour
    {
    }
}
