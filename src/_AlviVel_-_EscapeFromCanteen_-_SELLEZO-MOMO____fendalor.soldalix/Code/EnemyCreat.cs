/*
 * Runs one room's combat encounter. When the player enters the trigger, the doors turn on and the
 * camera is bounded, and after FirstEnemyCreatTm FixedUpdate starts walking EnemyWaves one enemy
 * per step. Each spawn sets a countdown to the next spawn, or blocks until a dead-creat enemy
 * dies. A wave advances when its special enemy is dead or, failing that, when biontCreated (kept
 * by AddBiontCreated and RemoveBiontCreated) is empty. A wave with bosses also runs StartSetBoss
 * and keeps replaying its enemies until Data's boss count drops to zero. After the last wave, once
 * Data's enemy and boss counts are zero, FixedUpdate ends the mode: endless missions reset and
 * report to EndLessModeMgr, other chapters declare the win or just release the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Freedom places spawns relative to the player along z. Fix places them beyond the left or right
/// camera corner, and places bosses at a set Transform. Monster has the same value as Fix, so it
/// takes the Fix branch everywhere.
/// </summary>
public enum EnemyCreatType
{
    Freedom = 0,    //自由区域
    Fix,            //绑定区域
    Monster = Fix,  //Player.cs 的写法：攻击模式，两边来怪

}

public class EnemyCreat : MonoBehaviour
{
    /// <summary>
    /// Awake reads entries 0 and 1, so at least two are required; every other use toggles all
    /// entries together.
    /// </summary>
    public Transform[] DoorTFs; //[0]=left  [1]=right   左上角
    /// <summary>
    /// StartSpawnEnemy subtracts this from door 0 and adds it to door 1 before passing both to
    /// CameraMgr.SetDoor, so the default moves door 0's bound 10 lower on z and door 1's 10 higher.
    /// </summary>
    public Vector3 fixPos = new Vector3(0, 0, 10f);   //修正位置，使目标进入门内
    public EnemyCreatType enemyCreateType;  //敌人生成类型
    /// <summary>
    /// Read only by StartSetBoss, as the y offset of a boss spawned in Freedom mode.
    /// </summary>
    [KV.VisibilityWithEnumAttribute("enemyCreateType", true, (int)EnemyCreatType.Fix)]
    public float enemyCreatHigh;    //敌人高度偏移
    /// <summary>
    /// Used as the delay before StartSpawnEnemy sets isModeStart, so no enemy spawns until it has
    /// elapsed.
    /// </summary>
    public float FirstEnemyCreatTm;     //第一个敌人出生时间

    public Wave[] EnemyWaves;  //第几波
    //当前变量
    private Biont specialBiont;     //当前波地精怪
    /// <summary>
    /// While this one is alive, createEnemyWithWaves holds back the next spawn regardless of
    /// WaitTime.
    /// </summary>
    private Biont deadCreatBiont;   //当前死亡生成的精怪
    /// <summary>
    /// Set to the final enemy of a wave and cleared only in OnEnable; while it is alive, the spawn
    /// countdown does not run.
    /// </summary>
    private Biont LastBiontOfWave;     //当前波决定结束的精怪
    private bool ishaveSpecialBiont = false;    //是否存在精怪
    /// <summary>
    /// Once true, FixedUpdate stops spawning and only checks for the end of the room.
    /// </summary>
    private bool isSpawnOver = false;           //是否生成结束
    
    /// <summary>
    /// Set by StartSpawnEnemy's delayed callback; until then FixedUpdate does nothing, and
    /// afterwards OnTriggerEnter ignores the player.
    /// </summary>
    private bool isModeStart = false;           //是否开始模式
    private bool isModeOver = false;            //是否是模式结束

    /// <summary>
    /// isCreatingBoss turns on as soon as StartSetBoss starts, and isCreatBoss only after the boss
    /// exists; FixedUpdate needs both before it treats a zero boss count as a defeated boss.
    /// </summary>
    private bool isCreatBoss = false;           //是否有创建过Boss了
    private bool isCreatingBoss = false;        //是否正在创建Boss
    public bool isEndAttackRoom = false;        //到达boss房间
    private bool isDeadCreat = false;          //如果是死亡生成的，那么则在敌人生成完毕后创建小怪，然后goto boss
    private float WaitTime;         //等待时间
    private int CurWaveI;       //当前波
    private int CurBiontCreatI;     //当前波的生成的生物
    /// <summary>
    /// Index of the wave that started the boss. While the boss lives, CreatEnemy snaps CurWaveI
    /// back to it after every wave advance, so that wave's enemies repeat.
    /// </summary>
    private int bossEnemyCreatLoopI = 0;    //Boss房间当前的循环回数
    private Vector3 creatPos;   //生成位置

    //房间存储
    public List<Biont> biontCreated = new List<Biont>();    //当前被生成出来的怪物
    /// <summary>
    /// Door active states from Awake; OnEnable and the end of an endless mission restore them.
    /// </summary>
    private bool recordDoor0, recordDoor1;

    /// <summary>
    /// When true, finishing the spawn adds one more to ChapterMgr.CurResucedEnemyWaveNum.
    /// </summary>
    [System.NonSerialized]
    public bool isHaveSceneEnemy;   //场景内是否有敌人  使用EnemyWave里的下个波次append来控制增加场景内产生的敌人
    
    /// <summary>
    /// isCreated turns on when an enemy registers during the last wave, or when there are no waves;
    /// after that CheckToCloseDoor hides the doors at most once.
    /// </summary>
    private bool isClosedDoor = false;
    private bool isCreated = false;

    /// <summary>
    /// Awake runs before the first OnEnable, so these are the door states as placed in the scene,
    /// before this script toggles them.
    /// </summary>
    private void Awake()
    {
        recordDoor0 = DoorTFs[0].gameObject.activeSelf;
        recordDoor1 = DoorTFs[1].gameObject.activeSelf;
    }

    /// <summary>
    /// Resets the per-encounter state so a re-enabled room starts again from wave 0. The mode flags
    /// are cleared only in endless mode, so elsewhere a room that already finished stays finished.
    /// </summary>
    private void OnEnable()
    {
        //Init
        ishaveSpecialBiont = false;
        CurWaveI = 0;
        CurBiontCreatI = 0;
        isDeadCreat = false;
        LastBiontOfWave = null;
        biontCreated = new List<Biont>();
        isClosedDoor = false;
        isCreated = false;
        //Init End
        if (Data.self.endlessMode)
        {
            isModeStart = false;
            isModeOver = false;
            isSpawnOver = false;
        }
        DoorTFs[0].gameObject.SetActive(recordDoor0);
        DoorTFs[1].gameObject.SetActive(recordDoor1);
    }

    #region 逻辑

    /// <summary>
    /// Does one step per call: start a boss, spawn one enemy, try to advance the wave, or, after
    /// the last wave, detect completion. createEnemyWithWaves calls it only when the countdown has
    /// run out and no dead-creat enemy is alive.
    /// </summary>
    private void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)      //是否还存在敌人波次
        {
            // StartCoroutine runs StartSetBoss up to its first yield, and that sets
            // isCreatingBoss. Later calls for this wave therefore skip the boss and spawn the
            // wave's regular enemies.
            if (EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)  //是否存在BOSS
            {
                StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
                bossEnemyCreatLoopI = CurWaveI;
            }
            else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
            {
                if (enemyCreateType == EnemyCreatType.Freedom)  //创建精灵
                {
                    // The enemy spawns ahead of the player on z by a fraction of the camera's z
                    // span. With TheCameraZArea 20 and CreatPositionOfView 0.5, it spawns 10 units
                    // ahead.
                    creatPos = Player.self.myTF.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                }
                else
                {
                    // Left spawns go below corner 0's z and right spawns above corner 1's z, by
                    // the same fraction of the z span. With a span of 20 and 0.1, that is 2 units
                    // outside the view edge.
                    if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].IsLeft)    //左边
                    {
                        creatPos = new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y, CameraMgr.self.getCornersPos()[0].z - CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                    }
                    else
                    {
                        creatPos = new Vector3(Player.self.myTF.position.x, Player.self.myTF.position.y, CameraMgr.self.getCornersPos()[1].z + CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);
                    }
                }

                var biont = Data.self.objectPool.SetSpawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity, null, true).GetComponent<Biont>();
                biont.InitParent(this);   //初始化bigEnemy
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isSpecialEnemy)       //检测是否为地精怪物
                {
                    specialBiont = biont;
                    ishaveSpecialBiont = true;
                }
                // The countdown is zeroed, but isDeadCreat still blocks the next spawn until this
                // enemy is dead or gone.
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isDeadCreat)
                {
                    WaitTime = 0;
                    isDeadCreat = true;
                    deadCreatBiont = biont;
                }
                else
                {
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime + Tool.deltaTime;    //加上上帧残留时间    //添加下个生成的敌人时间
                    isDeadCreat = false;
                }
                if (biont != null && biont.GetComponent<Enemy>())
                {
                    biont.GetComponent<Enemy>().SpawnInit(false, IdleType.Idle0);
                }

                // When the index passes the end, the enemy just spawned becomes LastBiontOfWave,
                // which pauses the countdown until it dies.
                CurBiontCreatI++;
                if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    LastBiontOfWave = biont;
                }
            }
            else
            {
                // With a special enemy, the wave ends as soon as that enemy is dead, even if
                // others are still alive.
                if (ishaveSpecialBiont) //存在不死精怪，那么则在该精怪死亡后进入下一波
                {
                    if (specialBiont.isDead)
                    {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                        specialBiont = null;
                        ishaveSpecialBiont = false;
                        ChapterMgr.self.CurResucedEnemyWaveNum += 1;
                        if (CurWaveI < EnemyWaves.Length)
                        {
                            ShowEnemyWaves();
                        }
                    }
                }
                else    //如果当前索引位置已经结束
                {
                    // Without a special enemy, every registered enemy must be removed first.
                    if (biontCreated.Count <= 0)
                    {
                        CurWaveI++;
                        CurBiontCreatI = 0;
                        ChapterMgr.self.CurResucedEnemyWaveNum += 1;
                        if (CurWaveI < EnemyWaves.Length)
                        {
                            ShowEnemyWaves();
                        }
                    }
                }
                // While a boss is active, this undoes the advance above and replays the boss's
                // wave from CurBiontCreatI 0.
                if (isCreatingBoss)
                {
                    CurWaveI = bossEnemyCreatLoopI;
                }
            }
        }
        else
        {
            //当前场景已经没有怪物了
            if (Data.self.curAttakEnemyNum <= 0 && Data.self.curAttackBossNum <= 0)
            {
                // This tests Data's global counts, not biontCreated. It is reached only after all
                // waves are spent or FixedUpdate has forced CurWaveI past the end.
                isSpawnOver = true;
                //产生事件控制下一个可产生的事件  
                if (isHaveSceneEnemy)
                {
                    ChapterMgr.self.CurResucedEnemyWaveNum++;
                }
            }
        }
    }

    /// <summary>
    /// Spawns only BossEnemys[0]. It takes control from the player, shows the boss warning and
    /// music unless Data.isDirectStart is set, and waits 2.5 s before the boss appears.
    /// </summary>
    IEnumerator StartSetBoss(EnemyCreat.BossClass[] BossEnemys)
    {
        Player.self.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.SetShowBossCome();
            SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.BossBgAudio);
        }
        //先进入等待时间，出现提示
        isCreatingBoss = true;
        yield return new WaitForSeconds(2.5f);
        Data.self.beEndLessBoss = true;
        //计算生成boss的位置
        if (enemyCreateType == EnemyCreatType.Freedom)  //创建精灵
        {
            // A multipleOfCamera of zero or less counts as 1. With a z span of 20 and a multiple
            // of 1.5, the boss appears 30 units ahead of the player, raised by enemyCreatHigh.
            creatPos = Player.self.myTF.position + new Vector3(0, enemyCreatHigh, CameraMgr.self.TheCameraZArea * (BossEnemys[0].multipleOfCamera > 0 ? BossEnemys[0].multipleOfCamera : 1));
        }
        else
        {
            creatPos = BossEnemys[0].enemyCreatPosition.position;
        }
        // This is pooled with its last argument false, unlike regular enemies, and then activated
        // explicitly here.
        var boss = Data.self.objectPool.SetSpawn(BossEnemys[0].Obj, creatPos, Quaternion.identity, null, false).GetComponent<Biont>();
        boss.InitParent(this);   //初始化bigEnemy
        boss.gameObject.SetActive(true);
        if (boss.GetComponent<Enemy>())
        {
            boss.GetComponent<Enemy>().SpawnInit(false, IdleType.Idle0);
        }
        var BF = boss.GetComponent<BossFly>();
        if (BF)
        {
            BF.SetBossFlyInSky(false);
        }
        // Only a boss with Boss0_1 raises the boss count. FixedUpdate ends the boss phase once
        // that count is back at zero.
        if (boss.GetComponent<Boss0_1>() != null)
        {
            Data.self.curAttackBossNum++;
        }
        isCreatBoss = true;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The countdown runs only when the wave's final enemy is absent or dead. A dead-creat enemy is
    /// released once it is null or dead.
    /// </summary>
    private void createEnemyWithWaves()
    {
        if (LastBiontOfWave == null || LastBiontOfWave.isDead)
        {
            WaitTime -= Tool.deltaTime;
        }
        if (isDeadCreat)
        {
            if (deadCreatBiont == null || deadCreatBiont.isDead)
            {
                isDeadCreat = false;
                deadCreatBiont = null;
            }
        }
        if (WaitTime <= 0 && !isDeadCreat)
        {
            CreatEnemy();
        }

    }
    #endregion


    /// <summary>
    /// Returns early while the mode has not started or is over, when the game is won or lost, or
    /// when Data counts 20 or more attacking enemies. In that last case door closing and end checks
    /// also wait.
    /// </summary>
    private void FixedUpdate()
    {
        //未开始模式，或者游戏失败
        if (!isModeStart || isModeOver || Data.self.isGameOver || Data.self.isGameWin || Data.self.curAttakEnemyNum >= 20)
        {
            return;
        }
        CheckToCloseDoor();

        if (!isSpawnOver)   //关卡未生成结束
        {
            #region 生成结束，等待删除boss
            // The boss spawned and its count is back to zero. Jumping past the last wave makes the
            // next CreatEnemy take its completion branch.
            if (isCreatingBoss && isCreatBoss && Data.self.curAttackBossNum <= 0)
            {
                isCreatBoss = false;
                isCreatingBoss = false;
                CurWaveI = EnemyWaves.Length;
            }
            #endregion
            createEnemyWithWaves();
            if (!Data.self.isAttackMode)
            {
                Data.self.isAttackMode = true;
            }
        }
        else if (Data.self.curAttackBossNum <= 0 && Data.self.curAttakEnemyNum <= 0
            && Player.self.curStateType != Player.StateEnum.Skill
            && Player.self.curStateType != Player.StateEnum.SkillPre
            && Player.self.curStateType != Player.StateEnum.SkillEnd)  //怪物已经全部消灭
        {
            #region 生成结束，boss没杀完
            if (isEndAttackRoom)  // 怪物都杀完
            {
                if (Data.self.endlessMode)//无尽模式
                {
                    // The object two levels up is reported as the finished mission, so this
                    // spawner needs a parent and a grandparent.
                    EndLessModeMgr.Instance.SetMissionOver(transform.parent.parent.gameObject);
                    isModeStart = false;
                    isSpawnOver = false;
                    isModeOver = true;
                    ishaveSpecialBiont = false;
                    CurWaveI = 0;
                    CurBiontCreatI = 0;
                    isDeadCreat = false;
                    DoorTFs[0].gameObject.SetActive(recordDoor0);
                    DoorTFs[1].gameObject.SetActive(recordDoor1);
                    GamePanel.self.showGameWin();
                    StartSetPlayerCanControl();
                    CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
                    return;
                }
                else//闯关模式
                {
                    Data.self.isGameWin = true;
                    if (!Data.self.isDirectStart)
                    {
                        GamePanel.self.showGameWin();
                    }
                    else
                    {
                        Debug.Log("胜利了");
                    }
                    StartSetPlayerCanControl();
                }
            }
            else if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.Limit_Time)//排雷 闯关模式(排雷不会杀boss )
            {
                StartSetPlayerCanControl();
                isModeOver = true;
            }

            #endregion
        }
    }

    /// <summary>
    /// Restores free play after a room. It moves the camera only when the game is not won and the
    /// room is Freedom. It also hides all doors and passes zero bounds to CameraMgr.SetDoor.
    /// </summary>
    private void StartSetPlayerCanControl()
    {
        if (!Data.self.isGameWin && enemyCreateType == EnemyCreatType.Freedom)
        {
            CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
        }
        Player.self.SetRotation(true);
        Data.self.isAttackMode = false;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
        CameraMgr.self.SetDoor(true, Vector3.zero, Vector3.zero);
    }

    /// <summary>
    /// The layer test runs first, and only an object that also has a Player component starts the
    /// room.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (isModeStart)    //正在战斗模式
        {
            return;
        }
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            var player = other.gameObject.GetComponent<Player>();
            if (player != null)
            {
                StartSpawnEnemy();
                Data.self.isAttackMode = true;
                ChapterMgr.self.CurEnemyCreatType = enemyCreateType;
            }
        }
    }

    /// <summary>
    /// Doors and camera bounds switch on at once, while spawning waits FirstEnemyCreatTm. The wave
    /// counter shown is one-based, so with CurWaveI 0 the UI shows wave 1.
    /// </summary>
    private void StartSpawnEnemy()
    {
        Tool.SetCoroutine(this, () =>
        {
            ChapterMgr.self.CurResucedEnemyWaveNum = CurWaveI + 1;
            ShowEnemyWaves();
            isModeStart = true;
        }, this.FirstEnemyCreatTm);
        CameraMgr.self.SetDoor(Player.self.isOnPlane ? true : false, DoorTFs[0].position - fixPos, DoorTFs[1].position + fixPos);
        if (enemyCreateType == EnemyCreatType.Freedom)
        {
            CameraMgr.self.SetCameraMove(false, CameraMgr.self.Orideepth, CameraMgr.self.Oriheigh, 0f, 0.5f);
        }
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// UI only. Endless mode shows waves out of EnemyWaves.Length for Freedom rooms. Other modes
    /// show them only for Resuce_Animal_Mode chapters, against that chapter's resuceAnimalModeNums.
    /// </summary>
    private void ShowEnemyWaves()
    {
        if (Data.self.isDirectStart)
        {
            return;
        }
        if (Data.self.endlessMode)
        {
            if (enemyCreateType == EnemyCreatType.Freedom)
            {
                GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, EnemyWaves.Length);
            }
        }
        else
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Resuce_Animal_Mode)
            {
                GamePanel.self.showAnimalWavesNear(ChapterMgr.self.CurResucedEnemyWaveNum, ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].resuceAnimalModeNums);
            }
        }
    }

    /// <summary>
    /// A duplicate registration is ignored. isCreated turns on only when the enemy arrives during
    /// the final wave, or when there are no waves.
    /// </summary>
    public void AddBiontCreated(Biont biont)
    {
        if (biontCreated.Contains(biont))
        {
            return;
        }
        if (EnemyWaves.Length <= 0 || CurWaveI == EnemyWaves.Length - 1)
        {
            if (!isCreated)
            {
                isCreated = true;
            }
        }
        biontCreated.Add(biont);
    }
    public void RemoveBiontCreated(Biont biont)
    {
        if (!biontCreated.Contains(biont))
        {
            return;
        }
        biontCreated.Remove(biont);
    }

    /// <summary>
    /// The doors close once the final enemy has been spawned (or waves are exhausted) and every
    /// registered enemy is gone. The || short-circuits before EnemyWaves[CurWaveI] whenever
    /// CurWaveI is already past the end.
    /// </summary>
    private void CheckToCloseDoor()
    {
        if (isCreated && !isClosedDoor)
        {
            if (EnemyWaves.Length <= 0 || CurWaveI >= EnemyWaves.Length || (CurWaveI >= EnemyWaves.Length - 1 && CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length))
            {
                if (biontCreated.Count <= 0)
                {
                    isClosedDoor = true;
                    for (int i = 0; i < DoorTFs.Length; i++)
                    {
                        DoorTFs[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    #region 数据结构体
    /// <summary>
    /// A wave with any BossEnemys starts the boss sequence, but only entry 0 is spawned.
    /// </summary>
    [System.Serializable]
    public class Wave
    {
        public EnemyClass[] Enemys;
        public BossClass[] BossEnemys;
    }

    /// <summary>
    /// 当前波次的boss
    /// </summary>
    [System.Serializable]
    public class BossClass
    {
        /// <summary>
        /// enemyCreatPosition is used only in Fix rooms, and multipleOfCamera only in Freedom
        /// rooms.
        /// </summary>
        public GameObject Obj;  //敌人对象
        public Transform enemyCreatPosition;  //生成的对象的位置
        [CNName("出现位置,按照屏幕的比例来，默认1", false)]
        public float multipleOfCamera = 1;  //出现位置,按照屏幕的比例来 
    }
    #endregion
}
