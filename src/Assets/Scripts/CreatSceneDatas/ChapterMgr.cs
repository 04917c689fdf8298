/*
 * Persistent singleton that holds per-chapter settings and runs a chapter session. loadGameLevel
 * loads the chapter scene in a coroutine. SetInitData then resets the shared Data state, and the
 * player and follower prefabs are spawned at the scene's StartPoint object. Each frame Update
 * ticks the rescue-combo timer and, for Limit_Time chapters outside endless mode, counts down
 * CurLimitTm and decides between win and relive. SetEnemyComboNum is called once per rescue to
 * count combos and show combo animations. The reward methods turn a zero-based chapter index into
 * coin, diamond and debris rewards from the serialized tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChapterMgr : MonoBehaviour
{
    public static ChapterMgr self;

    [System.Serializable]
    public class LevelStarsCondition
    {
        public int conditionNum;
    }

    [System.Serializable]
    public class ChapterContrl
    {
        public string chapterName;
        public int chapterLv;
        public ChapterTargetType chapterType;
        [KV.VisibilityWithEnum("chapterType", true, 1)]
        public int resuceAnimalModeNums;
        [KV.VisibilityWithEnum("chapterType", true, 0)]
        public int resuceAnimalNum;
        [KV.VisibilityWithEnum("chapterType", true, 2)]
        public float limitTime;
        [KV.VisibilityWithEnum("chapterType", true, 3)]
        public ChapterBossEnum bossEnum;
        [KV.VisibilityWithEnum("chapterType", true, 5)]
        public int smashCageNum;
        [KV.VisibilityWithEnum("chapterType", true, 6)]
        public int targetDis;
        public BossHPConf[] BossHpConfigues;
        public LevelStarsCondition[] levelStarsCondition;

        [System.Serializable]
        public class BossHPConf
        {
            public BossType bossType;
            public int BossHpOfOne;
        }
    }

    /// <summary>
    /// Indexed by Data.self.selectChapterI in Update and SetInitData and by levelid in goIntoLevel,
    /// so element order must follow chapter numbering.
    /// </summary>
    public ChapterContrl[] chaptersCtrl;
    ///////////////////////////////////////////////////////////////////

    //连续攻击敌人的信息
    [System.Serializable]
    public class ComboEnemyConfs
    {
        /// <summary>
        /// Must be ordered by rising ComboNum: SetEnemyComboNum treats the last entry's ComboNum as
        /// the highest and alternates the last two entries past it, so at least two entries are
        /// needed there.
        /// </summary>
        public ComboEnemyConfigue[] ComboEnemyConf;//连击敌人数量配置
        [System.Serializable]
        public class ComboEnemyConfigue
        {
            public HitAniType hitAniType;
            public int ComboNum;
            public AudioClip audioclip_Combo;
        }
        public float ComboEnemyIntervalTm;//两次连击的间隔时间，用于判断两次是不是连击
        /// <summary>
        /// Step size above the last ComboNum: an animation is shown every this-many extra combos;
        /// it is used as a divisor, so it must not be zero.
        /// </summary>
        public int MaxComboIntervalAdd;
         
        //超过最大ComboNum判断间隔增加
    }
    public ComboEnemyConfs ComboEnemyConfigues;

    /////////////////////////

    [System.NonSerialized]
    public EnemyCreatType CurEnemyCreatType;//用于pause场景时继续播放之前的

    //奖励相关
    //碎片
    [System.Serializable]
    public class ChapterRewardDebris
    {
        [CNName("获得关卡", false)]
        public int chapterI;
        [CNName("获得类型", false)]
        public ItemEnum debrisType;
        [CNName("最小获得数", false)]
        public int minDebris;
        [CNName("最大获得数", false)]
        public int maxDebris;
    }
    /// <summary>
    /// chapterI here is one-based; getChapterRewardDebris matches entries against its zero-based
    /// argument plus one.
    /// </summary>
    public List<ChapterRewardDebris> chapterRewardDebris;

    //钻石
    [System.Serializable]
    public class ChapterRewardDiamond
    {
        public int chapterI;
        public int rewardNum;
        public int percent;
    }
    /// <summary>
    /// chapterI is one-based as in chapterRewardDebris; percent is compared against a roll of 1 to
    /// 99 in getChapterRewardDiamond.
    /// </summary>
    public List<ChapterRewardDiamond> chapterRewardDiamond;

    //金币

    #region Coins
    public int chapterRewardBaseCoins;
    /// <summary>
    /// Range inputs for getChapterRewardCoins; chapterCoinsAddNum widens both bounds by a
    /// triangular-number term that grows with the chapter.
    /// </summary>
    public int minRewardCoinsRange;
    public int maxRewardCoinsRange;
    public int chapterCoinsAddNum;
    #endregion


    [System.NonSerialized]
    public int CurResucedEnemyWaveNum;
    [System.NonSerialized]
    public int CurResucedEnemyNum;
    [System.NonSerialized]
    public float CurLimitTm;
    [System.NonSerialized]
    public int CurSmashCageNum;
    [System.NonSerialized]
    public int CurEnemyComboNum;
    [System.NonSerialized]
    public bool GameStart;
    /// <summary>
    /// Seconds left in which another rescue still extends the current combo; reset to
    /// ComboEnemyIntervalTm on each combo step and counted down in SetTemoComboEnemyTm.
    /// </summary>
    float tempEnemyComboTm;


    //星际大战相关
    public GameObject NewPlayerEffect;

    //测试代码
    public bool isDirectStart;
    /// <summary>
    /// These three values replace the saved player, follower and chapter selection, and only when
    /// Start runs with isDirectStart set.
    /// </summary>
    [KV.VisibilityWithBool("isDirectStart", true)]
    public int playerI;
    [KV.VisibilityWithBool("isDirectStart", true)]
    public int followCI;

    [KV.VisibilityWithBool("isDirectStart", true)]
    public int chapterI;

    void Awake()
    {
        self = this;
        // Surviving scene loads keeps the loadChapterScene coroutine, which runs on this object,
        // alive across the scene change.
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start ()
    {
        // Test path that sets up the chapter in the scene already open, in the same order as
        // loadChapterScene: reset state, then spawn player and follower at StartPoint.
        if (isDirectStart)
        {
            GameDataSave.ReadGameData();
            Data.self.curPlayerI = playerI;
            Data.self.curFollowCI = followCI;

            Data.self.selectChapterI = chapterI;
            Data.self.beGameRunning = true;
            Data.self.endlessMode = false;

            WeatherMgr.Instance.Init();
            SetInitData();

            Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity);
            Player.self.IsShiYong = false;
            Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // SetInitData sets GameStart to false, so nothing here runs until it is set true again.
        if (!GameStart) { return; }
        if (Data.self.isGameOver) { return; }
        // The combo timer ticks before the endless check, so combos also time out in endless mode.
        SetTemoComboEnemyTm();
        if (Data.self.endlessMode) { return; }//无尽模式不结束
        // Only Limit_Time chapters have an end condition checked here; other target types fall
        // through the switch.
        ChapterTargetType targetType = chaptersCtrl[Data.self.selectChapterI].chapterType;
        switch (targetType)
        {
            case ChapterTargetType.Limit_Time:
                if (CurLimitTm <= 0)
                {
                    // While the player is in any of the three skill states the timeout is held
                    // off; the check repeats every frame until it passes.
                    if (Player.self.curStateType != Player.StateEnum.Skill &&
                        Player.self.curStateType != Player.StateEnum.SkillPre &&
                        Player.self.curStateType != Player.StateEnum.SkillEnd)//主角施放必杀技后会赢
                    {
                        // A win needs both the player and the follower present and alive;
                        // otherwise the relive panel opens.
                        if (Player.self && !Player.self.isDead && FollowC.self && !FollowC.self.isDead)
                        {
                            Data.self.isGameWin = true;
                            GamePanel.self.showGameWin();
                        }
                        else
                        {
                            PanelGameRelive.OpenPanel();
                        }
                    }
                }
                else
                {
                    CurLimitTm -= Tool.deltaTime;
                }
                break;
        }

    }


    //加载关卡
	public void loadGameLevel(int levelid)
    {
        StartCoroutine(goIntoLevel(levelid));
    }

    IEnumerator goIntoLevel(int levelid)
    {
        // The chapter name is used as the scene name to load.
        string chapterName = chaptersCtrl[levelid].chapterName;
        yield return StartCoroutine(loadChapterScene(chapterName));
        // The game panel opens only after the scene has loaded and the characters have been
        // spawned.
        GamePanel.OpenPanel();
	}

    IEnumerator loadChapterScene(string levelstr)
    {
        UiMgr.self.panelLoading.openPanel();
        // Endless mode is cleared before loading, so a normal chapter never inherits it.
        Data.self.endlessMode = false;
        WeatherMgr.Instance.Init();
        System.GC.Collect();
		Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.LoadScene(levelstr));
        yield return LoadCoroutine;

        // Runs after the new scene is loaded and before spawning, so the characters start from
        // cleared lists and counters.
        SetInitData();
        //体验游戏
        if (Data.self.selectChapterI == 0)//新手引导关卡
        {
            if (Data.self.curPlayerI != Data.MaxPlayer - 1)//是否是老猎人
            {
                if (GameDataSave.BeHas(RoleType.T_Tank, Data.MaxPlayer - 1))//老猎人
                {
                    if (Data.self._savePlayers[Data.MaxPlayer - 1].beTry == BeTry.Try_ing)//是否是体验
                    {
                        if (GamePlayers.self.tryGameObj==null)
                        {
                            GamePlayers.self.tryGameObj = (GameObject)Instantiate(GamePlayers.self.players[Data.MaxPlayer - 1], Vector3.zero, Quaternion.identity);
                            GamePlayers.self.tryGameObj.SetActive(false);
                        }
                        
                    }
                }
                else//未拥有老猎人
                {
                    if (GamePlayers.self.tryGameObj == null)
                    {
                        GamePlayers.self.tryGameObj = (GameObject)Instantiate(GamePlayers.self.players[Data.MaxPlayer - 1], Vector3.zero, Quaternion.identity);
                        GamePlayers.self.tryGameObj.SetActive(false);
                    }
                }
            }
        }

        // GameObject.Find runs after the load, so it finds the StartPoint of the new scene.
        Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity);
        Player.self.IsShiYong = false;
        Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Resets Data flags, the enemy, cage and attract lists and this manager's counters; CurLimitTm
    /// is reloaded only for Limit_Time chapters, so other types keep the old value.
    /// </summary>
    public void SetInitData()
    {
        Data.self.ClearFlagMonsterDir();

        Data.self.isGameOver = false;
        Data.self.isGameWin = false;
        Data.self.isAttackMode = false;
        Data.self.curGroundEnemyBionts.Clear();
        Data.self.curSkyEnemyBionts.Clear();
        Data.self.curCages.Clear();
        Data.self.attracts.Clear();
        Data.self.curAttakEnemyNum = 0;
        Data.self.curAttackBossNum = 0;
        Data.self.IsPlayerInSkill = false;
        if (Data.self.objectPool.move != null)
        {
            Data.self.objectPool.move.SetMove(null);
        }
        CurResucedEnemyWaveNum = 0;
        CurResucedEnemyNum = 0;
        CurSmashCageNum = 0;
        CurEnemyComboNum = 0;
        GameStart = false;
        if (chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Limit_Time)
        {
            CurLimitTm = chaptersCtrl[Data.self.selectChapterI].limitTime;
        }
    }

    /// <summary>
    /// 设置分组怪物
    /// </summary>
    public void SetEnemyComboNum()
    {


        // Counts every rescue, even when the guide card and the combo logic below are skipped.
        CurResucedEnemyNum++;

        if (Data.self.isDirectStart) { return; }//跳过引导关卡
        // The guide card opens on exactly the fourth rescue of chapter 0 outside endless mode.
        if (Data.self.selectChapterI == 0 && CurResucedEnemyNum == 4&&!Data.self.endlessMode)//营救第一只动物弹出引导卡片
        {
            PanelTeach.OpenPanel(TeachEnum.Teach_SaveAnimal1, null, Data.self.selectChapterI);
        }

        // A rescue extends the combo while the timer runs, or starts one when the combo is zero;
        // otherwise it leaves the combo unchanged.
        if (tempEnemyComboTm > 0 || CurEnemyComboNum == 0)
        {
            CurEnemyComboNum++;
            tempEnemyComboTm = ComboEnemyConfigues.ComboEnemyIntervalTm;

            // Past the last ComboNum an animation shows only every MaxComboIntervalAdd steps,
            // alternating entries: with last ComboNum 10 and step 5, combo 15 gives cha 1
            // (second-to-last entry), 20 gives cha 2 (last entry) and 25 the second-to-last again,
            // while 11 to 14 show nothing.
            if (CurEnemyComboNum > ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum)
            {
                if ((CurEnemyComboNum - ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum) % ComboEnemyConfigues.MaxComboIntervalAdd == 0)
                {
                    int cha = (CurEnemyComboNum - ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum) / ComboEnemyConfigues.MaxComboIntervalAdd;
                    if (cha % 2 == 0)
                    {
                        GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].hitAniType, ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].audioclip_Combo);
                    }
                    else
                    {
                        GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 2].hitAniType, ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 2].audioclip_Combo);
                    }
                }
            }
            else
            {
                // Up to the last ComboNum only exact matches show an animation; combos between
                // configured numbers show nothing.
                for (int i = 0; i < ComboEnemyConfigues.ComboEnemyConf.Length; i++)
                {
                    if (CurEnemyComboNum == ComboEnemyConfigues.ComboEnemyConf[i].ComboNum)
                    {
                        GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[i].hitAniType, ComboEnemyConfigues.ComboEnemyConf[i].audioclip_Combo);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置时间
    /// </summary>
    void SetTemoComboEnemyTm()
    {

        // Called each frame from Update; once the timer reaches zero it clamps it and clears the
        // combo, so the next rescue starts again from one.
        if (tempEnemyComboTm > 0)
        {
            tempEnemyComboTm -= Tool.deltaTime;
        }
        else
        {
            tempEnemyComboTm = 0;
            CurEnemyComboNum = 0;
        }
    }

    /// <summary>
    /// 拿到金钱奖励
    /// </summary>
    /// <returns></returns>
    public int getChapterRewardCoins(int chapterI)
    {
        // With base 100, minRewardCoinsRange 10, maxRewardCoinsRange 20, chapterCoinsAddNum 5 and
        // chapterI 3: upRange = 5*2*3/2 = 15, coinsMin = 30+15 = 45, coinsMax = 80+15+10 = 105, so
        // the result lies in 145 to 204.
        int upRange = chapterCoinsAddNum * (chapterI - 1) * chapterI / 2;
        upRange = chapterI == 0 ? 0 : upRange;
        // Chapter 0 uses the unscaled ranges: with the numbers above, min 110 and max 130.
        int coinsMin = (chapterI == 0 ? minRewardCoinsRange : minRewardCoinsRange * chapterI) + upRange;
        int coinsMax = (chapterI == 0 ? maxRewardCoinsRange : maxRewardCoinsRange * (chapterI + 1)) + upRange + minRewardCoinsRange;
        int min = chapterRewardBaseCoins + coinsMin;
        int max = chapterRewardBaseCoins + coinsMax;
        // The integer overload of Random.Range never returns max.
        return Random.Range(min, max);

    }

    /// <summary>
    /// 获得对应的奖励钻石
    /// </summary>
    /// <returns></returns>
    public int getChapterRewardDiamond(int chapterI)
    {
        // A failed roll moves on to any later entry that has the same chapter number.
        for (int i = 0; i < chapterRewardDiamond.Count; i++)
        {
            if (chapterI + 1 == chapterRewardDiamond[i].chapterI)
            {
                // When chapterI equals GetPassChapterI()+2, the matching entry pays out without a
                // roll.
                if (chapterI == GameDataSave.GetPassChapterI() + 2)
                {
                    return chapterRewardDiamond[i].rewardNum;
                }
                else
                {
                    // ratio runs from 1 to 99, so percent 30 pays on 29 of 99 values and percent
                    // 100 always pays.
                    int ratio = Random.Range(1, 100);
                    if (ratio < chapterRewardDiamond[i].percent)
                    {
                        return chapterRewardDiamond[i].rewardNum;
                    }
                }
            }
        }
        return 0;
    }

    //获得对应的奖励碎片
    public GameItemData getChapterRewardDebris(int chapterI)
    {
        // itemNum starts at 0, so a chapter without an entry yields zero debris with itemEnum left
        // at its default.
        GameItemData gameItemdata = new GameItemData();
        gameItemdata.itemNum = 0;
        for (int i = 0; i < chapterRewardDebris.Count; i++)
        {
            if (chapterI + 1 == chapterRewardDebris[i].chapterI)
            {
                gameItemdata.itemEnum = chapterRewardDebris[i].debrisType;
                // Only the first matching entry counts; maxDebris is excluded, and equal min and
                // max yield min.
                gameItemdata.itemNum = Random.Range(chapterRewardDebris[i].minDebris, chapterRewardDebris[i].maxDebris);
                return gameItemdata;
            }
        }
        return gameItemdata;
    }


    /// <summary>
    /// 飞行关卡切换飞机
    /// </summary>
    public void SwitchPlayer()
    {
        Data.self.beBtnDisable = true;
        // The effect is spawned from the object pool 30 units above the player.
        Data.self.objectPool.SetSpawn(NewPlayerEffect, Player.self.myTF.position + new Vector3(0, 30, 0), Quaternion.identity, null, true);
    }

    public void ShowDialogue(RoleType type, Vector3 pos)
    {
        // When Data.self.isDirectStart is not set, a pooled dialogue object is placed at pos and
        // its Conversation component is started with the role type.
        if (!Data.self.isDirectStart)
        {
            Data.self.uiPool.SetSpawn(Data.self.PlayerDialogue, pos, Quaternion.identity, null, true).GetComponent<Conversation>().conversation(type, pos); 
        }
    }

    /// <summary>
    /// 飞行关卡飞行模式
    /// </summary>
    public void ShowFlyShootModel()
    {
        // GameObject.Find returns only active objects, so the fly model object must already be
        // active when this is called.
        GameObject flyObj = GameObject.Find("FlyShootModel");
        FlyShootModel flyMode = flyObj != null ? flyObj.GetComponent<FlyShootModel>() : null;
        if (flyMode)
        {
            flyMode.gameObject.SetActive(true);
            flyMode.SetFlyModel(FlyModelState.Fly_Start);
        }
        else
        {
            Debug.LogError("当前场景中么有飞行模式，请检查");
        }
    }

}
