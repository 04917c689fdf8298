/*
 * Holds game state shared across scenes in one MonoBehaviour, reached through the static self
 * field that Awake sets, with the object kept alive across scene loads. SetSaveData and
 * SetLoadData persist selection indices and purchase flags in PlayerPrefs. Per-role hit points
 * live in the _savePlayers and _saveFollowC arrays, which UpdateLvRoleHp and UpdateGamePlayRoleHp
 * keep in step with levels and live combat. Role unlocks and level-ups first try to spend a
 * currency item; if that fails, they open a recharge panel whose success callback retries the
 * spend. Some purchase paths go straight to a paid charge. The object also tracks spawned enemies,
 * flag monsters and attract targets, throttles clicks on real time, and raises the month delegate
 * events.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class Data : MonoBehaviour 
{
	/// <summary>
	/// Many methods read fields through self rather than this. It is assigned in Awake, so it is
	/// null until this object's Awake has run.
	/// </summary>
	public static Data self;
    /// <summary>
    /// Sets the length of chapterStars in Awake and is the unlock cap in Start and ShowKeyAchieve.
    /// Changing it after Awake does not resize chapterStars.
    /// </summary>
    [System.NonSerialized]
    public int ChapterMaxNum = 25;

    /// <summary>
    /// Persisted under the key selectChapterI. GetChapterLv uses it as an index into chaptersCtrl.
    /// </summary>
    [System.NonSerialized]
	public int selectChapterI;

    /// <summary>
    /// Allocated in Awake with one slot per chapter, so it is ChapterMaxNum long.
    /// </summary>
    [System.NonSerialized]
    public int[] chapterStars;

    public Pool objectPool;

    public Pool uiPool;

    public Pool pathPool;

    public GameObject uiHurtNumObj;

    public GameObject uiCriticalHurtNumObj;

    public GameObject BiontHpObj;

    public GameObject PlayerDialogue;

    public GameObject FlyDialogObj;

    public GameObject FlyModelChangeAni;

    public GameObject RepairAni;

    public GameObject ChangeRoleAni;

    public Transform[] UiRole_Tank;

    public Transform[] UiRole_Plane;


    /// <summary>
    /// Layer indices are looked up by name in Awake. LayerMask.NameToLayer returns -1 for a layer
    /// name that does not exist.
    /// </summary>
    [NonSerialized]
    public int playerLayer;

    [NonSerialized]
    public int enemyLayer;

    [NonSerialized]
    public int sceneLayer;

    /// <summary>
    /// Each mask is a single bit built in Awake as 1 &lt;&lt; layer. For example, layer 9 gives the
    /// mask 512.
    /// </summary>
    [NonSerialized]
    public LayerMask enemyLayerMask;

    [NonSerialized]
    public LayerMask sceneLayerMask;

    [NonSerialized]
    public LayerMask playerLayerMask;


    /// <summary>
    /// Stat tables for tanks, indexed by role index. UpdateLvRoleHp reads them when roleType is
    /// T_Tank.
    /// </summary>
    public PlayerProperty[] PlayerPropertys;

    /// <summary>
    /// Stat tables for planes, read by UpdateLvRoleHp for non-tank roles and by CreatNewPlane.
    /// </summary>
    public PlayerProperty[] FollowCPropertys;

    [NonSerialized]
    public bool isGameWin=false;
    [NonSerialized]
    public bool isGameOver = false;

	/// <summary>
	/// Index of the selected tank. It is persisted under its own name and indexes _savePlayers in
	/// UpdateGamePlayRoleHp.
	/// </summary>
	[System.NonSerialized]
	public int curPlayerI=0;
    /// <summary>
    /// Index of the selected plane. CreatNewPlane overwrites it with the new plane's index after
    /// copying the old value to tryLastFollowCI.
    /// </summary>
    [System.NonSerialized]
	public int curFollowCI=0;

    [System.NonSerialized]
    public int curReviveNum = 0;


    public float curAttakEnemyNum;

    public float curAttackBossNum;

    public bool isAttackMode = false;

	[System.NonSerialized]
	public float passGameUseTime=0;

    /// <summary>
    /// Starts at -1, which is outside the valid index range. CreatNewPlane stores the outgoing
    /// plane index in tryLastFollowCI.
    /// </summary>
    [System.NonSerialized]
    public int tryLastPlayerI = -1;

    [System.NonSerialized]
    public int tryLastFollowCI = -1;

    /// <summary>
    /// These counts fix the lengths of _savePlayers and _saveFollowC when the object is
    /// constructed. The ownership scans and gift checks take their loop bounds from those array
    /// lengths.
    /// </summary>
    public static int MaxPlayer = 6;
    public static int MaxFollowC = 6;

    /// <summary>
    /// Per-tank saved hit points. Awake fills every slot with a new SavePlayer, so no slot is null
    /// after Awake.
    /// </summary>
    [System.NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[MaxPlayer];
    [System.NonSerialized]
    public SavePlayer[] _saveFollowC = new SavePlayer[MaxFollowC];

    [NonSerialized]
    public ObscuredBool beGiftYSQPayment;         //已支付岩石枪礼包
    [NonSerialized]
    public int saveGiftYSQPassChapter;                  //支付岩石枪礼包时的关卡进度
    [NonSerialized]
    public int saveGetGiftYSQFree;                      //领取岩石枪的次数

    /// <summary>
    /// CheckBuyGiftCJ sets and saves this once every tank is owned. After that, CheckBuyGiftCJ
    /// returns true without rescanning.
    /// </summary>
    [NonSerialized]
    public ObscuredBool beBuyGiftCJ;
    [NonSerialized]
    public ObscuredBool beBuyGiftWD;

	[System.NonSerialized]
	public bool beChangeRole1=false;
	[System.NonSerialized]
	public bool beChangeRole2=false;

    [System.NonSerialized]
    public bool beBtnDisable = false;

    [System.NonSerialized]
    public bool beLogin360 = false;


    [System.NonSerialized]
    public bool beFlyModel = false;

   [System.NonSerialized]
    public bool IsPlayerInSkill=false;
    [System.NonSerialized]
    public bool isNonShowHpTF = false;


    [NonSerialized]
    public int EnterEndLessModelNum = 0;

    /// <summary>
    /// When true, GetChapterLv reads the endless-mode enemy level instead of the selected chapter's
    /// level.
    /// </summary>
    public bool endlessMode = false;
    [NonSerialized]
    public bool beEndLessBoss = false;
    [NonSerialized]
    public int EndLessBossWave = 0;
    [NonSerialized]
    public bool BeBossComeCamera=false;
    public bool beGameRunning=false;

    public bool isDirectStart = false;

    /// <summary>
    /// ClearFlagMonsterDir resets this to 0 together with the flag-monster table.
    /// </summary>
    [NonSerialized]
    public int curFlagNum = 0;
    public GameObject[] deadLines;

    [NonSerialized]
    public bool isHideMonth = false;  //是否已经触发了限时礼包 月卡礼包的立即飘出功能
    public List<Biont> curGroundEnemyBionts = new List<Biont>();       //已生成的地面敌人
    public List<Biont> curSkyEnemyBionts = new List<Biont>();       //已生成的空中敌人

	public List<Biont> curCages=new List<Biont>();    //笼子

    /// <summary>
    /// Maps a flag number to its monster. setFlagMonster keeps the first entry for a key and
    /// ignores later ones.
    /// </summary>
    Dictionary<int, MonsterFlag> d_FlagMonster = new Dictionary<int, MonsterFlag>();
    [Tooltip("对象出屏销毁范围（x:距离屏幕上边，y:距离屏幕底部，z:距离屏幕左侧，w:距离屏幕右侧）")]
    public Vector4 ObjOutCameraRectV4=new Vector4(30,-30,-10,30);

    [NonSerialized]
    public int[] endLessRewardItemData = new int[3];

    /// <summary>
    /// ItemChangedEvent raises this when item 1, 2 or 3 changes by a nonzero amount.
    /// </summary>
    public delegate void ItemChange();
    public event ItemChange ItemChangedHandler = null;

    /// <summary>
    /// Three events share this signature. CallMonthDel invokes only the first one with subscribers,
    /// checking monthDel, then monthDelForGold, then monthDelForDiamond.
    /// </summary>
    public delegate void MonthDel();
    public event MonthDel monthDel = null;
    public event MonthDel monthDelForGold = null;
    public event MonthDel monthDelForDiamond = null;

    /// <summary>
    /// Awake runs before Start, so self, the save slots and the layer masks are ready before Start
    /// loads saved data. DontDestroyOnLoad keeps this object and its state through scene changes.
    /// </summary>
    void Awake()
	{
		self = this;
        chapterStars = new int[ChapterMaxNum];

		DontDestroyOnLoad(this.gameObject);
		// Allocates every slot so that later Hp and MaxHp writes through an index never hit a null
		// entry.
		for(int i = 0; i < _savePlayers.Length; ++i)
		{
			_savePlayers[i] = new SavePlayer();
		}
		for(int i = 0; i < _saveFollowC.Length; ++i)
		{
			_saveFollowC[i] = new SavePlayer();
		}

		playerLayer = LayerMask.NameToLayer("Player");
		enemyLayer = LayerMask.NameToLayer("Enemy");
		sceneLayer = LayerMask.NameToLayer("Scene");
        sceneLayerMask = 1 << sceneLayer;
		enemyLayerMask = 1 << enemyLayer;
		playerLayerMask = 1 << playerLayer;
	}

	/// <summary>
	/// Registers the item listener, applies the InitSet switches, then loads saved fields.
	/// DeleteAll must come before SetLoadData so that the load sees only defaults.
	/// </summary>
	void Start()
    {
        RegisterItemCountChanged(ItemChangedEvent);

        if (InitSet.self != null && InitSet.self.beClearAllData)
        {
            PlayerPrefs.DeleteAll();
        }

        if (InitSet.self != null && InitSet.self.passAllChapter)
        {
            // Zeroing the count before adding makes the result independent of the earlier count,
            // and the amount added equals ChapterMaxNum, for example 25.
            LItemManager.Instance.GetItem(4).Count = 0;
            LItemManager.Instance.AddItem(4, self.ChapterMaxNum);
        }
        SetLoadData();
    }

    /// <summary>
    /// Writes the selection indices and purchase flags, storing each bool as 1 or 0. It also has
    /// the seven-login, teach and story-dialog managers save their own data. Every key written here
    /// must match the key SetLoadData reads.
    /// </summary>
    public void SetSaveData()
    {
        PlayerPrefs.SetInt("selectChapterI", selectChapterI);
        PlayerPrefs.SetInt("curPlayerI", curPlayerI);
        PlayerPrefs.SetInt("curFollowCI", curFollowCI);
        PanelSevenLogin.saveSevenLoginData();

        PlayerPrefs.SetInt("beGiftYSQPayment", beGiftYSQPayment ? 1 : 0);
        PlayerPrefs.SetInt("saveGiftYSQPassChapter", saveGiftYSQPassChapter);
        PlayerPrefs.SetInt("saveGetGiftYSQFree", saveGetGiftYSQFree);

        TeachMgr.SaveTeachItemTimes();

        PlayerPrefs.SetInt("beLogin360", beLogin360 ? 1 : 0);
        PlayerPrefs.SetInt("beBuyGiftCJ", beBuyGiftCJ ? 1 : 0);
        PlayerPrefs.SetInt("beBuyGiftWD", beBuyGiftWD ? 1 : 0);

        StoryDialogMgr.SaveDialogFlag();
    }    

    /// <summary>
    /// Reads back what SetSaveData writes. Missing int keys return 0, so a fresh install selects
    /// chapter, tank and plane 0. Only a stored value of exactly 1 turns a flag on, so a missing
    /// key reads as false.
    /// </summary>
    public void SetLoadData()
    {
        selectChapterI = PlayerPrefs.GetInt("selectChapterI", 0);
        curPlayerI = PlayerPrefs.GetInt("curPlayerI", 0);
        curFollowCI = PlayerPrefs.GetInt("curFollowCI", 0);
        PanelSevenLogin.getSevelLoginData();
        PanelOnlineReward.getOnlineRewardData();
        beGiftYSQPayment = PlayerPrefs.GetInt("beGiftYSQPayment") == 1? true : false;
        saveGiftYSQPassChapter = PlayerPrefs.GetInt("saveGiftYSQPassChapter");
        saveGetGiftYSQFree = PlayerPrefs.GetInt("saveGetGiftYSQFree");

        TeachMgr.GetTeachItemTimes();

        beLogin360 = PlayerPrefs.GetInt("beLogin360") == 1 ? true : false;
        beBuyGiftCJ = PlayerPrefs.GetInt("beBuyGiftCJ") == 1 ? true : false;
        beBuyGiftWD = PlayerPrefs.GetInt("beBuyGiftWD") == 1 ? true : false;

        // When isDirectStart is set, dialog flags are not loaded and StoryDialogMgr keeps whatever
        // state it already has.
        if(!isDirectStart)
        {
            StoryDialogMgr.GetDialogFlag();
        }
    }

    /// <summary>
    /// Looks up the role's price by roleI in the tank or plane cost table. RMB prices go through a
    /// paid charge, and the role is granted only on a success result. Other currencies are spent
    /// from the item store. If UseItem returns false, the recharge panel opens, and a successful
    /// recharge retries the same spend before granting the role.
    /// </summary>
    public void unLockGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        RoleCost roleCost = (roleType == RoleType.T_Tank) ? RoleCostData.self.buyTankCost[roleI] : RoleCostData.self.buyPlaneCost[roleI];
        PayTypeEnum costType = roleCost.buyRoleCost.costType;
        int costnums = roleCost.buyRoleCost.costNum;
        // Item id of the role itself. It is the target in the spend log and is passed to the
        // recharge panel.
        int costi = ItemID.GetRoleItemID(roleType, roleI);

        if (costType == PayTypeEnum.RMB)
        {
            Payment.GetInstance.CallBuyItemCharge((int)roleCost.buyRoleCost.buyItemId, (payResult,num,payType) => {
                if (payResult.code == PayResultCode.PAYRESULT_SUCCESS)
                {
                    GameDataSave.BuyRole(roleType, roleI);

                    if( successAction != null)
                    {
                        successAction();
                    }
                }
            }, (int)roleCost.buyRoleCost.buyItemId, 1, LPayReason.GetRole, true, true);
        }
        else
        {
            if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(costType), costnums, LogData.Get(LPayReason.GetRole, costi, 1)))
            {
                GameDataSave.BuyRole(roleType, roleI);
                if( successAction != null)
                {
                    successAction();
                }
            }
            else
            {
                // Picks the recharge panel entry by currency: 53 for diamonds, 51 for any other
                // currency.
                int payI = (costType != PayTypeEnum.Diamond) ? 51 : 53;
                PanelRMBTips.OpenPanel(payI, costi, (payResule) => {
                    if (payResule == PayResultCode.PAYRESULT_SUCCESS)
                    {
                        if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(costType), costnums, LogData.Get(LPayReason.GetRole, costi, 1)))
                        {
                            GameDataSave.BuyRole(roleType, roleI);
                        }

                        if( successAction != null)
                        {
                            successAction();
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Prices the next level from upLVCost, indexed by the role's current level, so a role at level
    /// 3 pays upLVCost[3]. When beFree is true, the || short-circuits, UseItem is never called, and
    /// nothing is deducted before the level rises.
    /// </summary>
    public void upLVGameRoleBuy(RoleType roleType, int roleI, bool beFree, Action successAction, Action failAction)
    {
        int lv = GameDataSave.GetLevel(roleType, roleI);
        PayTypeEnum costType = RoleCostData.self.upLVCost[lv].costType;
        int costnums = RoleCostData.self.upLVCost[lv].costNum;
        int costi = ItemID.GetRoleItemID(roleType, roleI);

        if( beFree || LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(costType), costnums, LogData.Get(LPayReason.UpdateRole, costi, 1)))
        {
            UPRoleLv(roleType, roleI, false);
            if (successAction != null)
            {
                successAction();
            }
        }
        else
        {
            // If the spend fails, a successful recharge retries the same spend. The role levels up
            // only if that second spend succeeds.
            int payI = (costType != PayTypeEnum.Diamond) ? 51 : 53;
            PanelRMBTips.OpenPanel(payI, costi, (payResule) =>
            {
                if (payResule == PayResultCode.PAYRESULT_SUCCESS)
                {
                    if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(costType), costnums, LogData.Get(LPayReason.UpdateRole, costi, 1)))
                    {
                        UPRoleLv(roleType, roleI, false);

                        if( successAction != null)
                        {
                            successAction();
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Charges through the payment service with a fixed charge id and logs costi as the item. On a
    /// success result, UPRoleLv with beMax true raises the role straight to its top level; any
    /// other result does nothing.
    /// </summary>
    public void maxLVGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        int costi = ItemID.GetRoleItemID(roleType, roleI);

        Payment.GetInstance.CallBuyItemCharge(49, (payResult,num,payType) => {
            if (payResult.code == PayResultCode.PAYRESULT_SUCCESS)
            {
                UPRoleLv(roleType, roleI, true);
                
                if( successAction != null)
                {
                    successAction();
                }
            }
        }, costi, 1, LPayReason.GetRole, true, true);
    }

    /// <summary>
    /// Changes the stored level first, then recomputes HP and refreshes any open panels.
    /// UpdateLvRoleHp reads the level back from GameDataSave, so it must run after the level
    /// change.
    /// </summary>
    public void UPRoleLv(RoleType roleType, int roleI, bool beMax)
    {
        if (!beMax)
        {
            GameDataSave.AddLevel(roleType, roleI);
        }
        else
        {
            GameDataSave.AddMaxLevel(roleType, roleI);
        }
		UpdateLvRoleHp(roleType, roleI,true);
        ShowUpdateUI();
    }

    /// <summary>
    /// Refreshes each role-related panel only if it is currently active, so with no panel open the
    /// call does nothing.
    /// </summary>
    public void ShowUpdateUI()
    {
        if (PanelSelectTank.bePanelActive())
        {
            PanelSelectTank.self.showDetials(false);
        }
        if (PanelTankUpdate.bePanelActive())
        {
            PanelTankUpdate.self.showDetials(false);
        }

        if(PanelSelectPlane.bePanelActive())
        {
            PanelSelectPlane.self.showDetials(false);
        }
        if(PanelPlaneUpdate.bePanelActive())
        {
            PanelPlaneUpdate.self.showDetials(false);
        }

        if (PanelUpdate.bePanelActive())
        {
            PanelUpdate.self.showDetials();
        }

        if (PanelGameSuccess.bePanelActive())
        {
            PanelGameSuccess.self.settleBtnContrl.updateBtn();
        }

        if (PanelGameFail.bePanelActive())
        {
            PanelGameFail.self.settleBtnContrl.updateBtn();
        }
    }

	/// <summary>
	/// Computes MaxHp = BaseHp + HpAddWithLevel * level; with BaseHp 100, HpAddWithLevel 20 and
	/// level 3 that gives 160. At level 1 the role is healed to full. Above level 1, current Hp
	/// rises by the MaxHp gain, so 90 of 140 rising to 160 ends at 110 and keeps earlier damage.
	/// beUpLv only decides whether the level-up animation plays, and it can only play above level
	/// 1.
	/// </summary>
	public void UpdateLvRoleHp(RoleType roleType, int roleI, bool beUpLv)
	{
		// Tank roles use PlayerPropertys and _savePlayers, and any other type uses the plane
		// tables. roleI must be a valid index into the chosen pair.
		PlayerProperty proper=(roleType == RoleType.T_Tank)?PlayerPropertys[roleI]:FollowCPropertys[roleI];
		SavePlayer savePlayer=(roleType == RoleType.T_Tank)?_savePlayers[roleI]:_saveFollowC[roleI];

        int beforeMaxHp = savePlayer.MaxHp;
		savePlayer.MaxHp=proper.BaseHp+proper.HpAddWithLevel * GameDataSave.GetLevel(roleType, roleI); ;
		if(GameDataSave.GetLevel(roleType, roleI)==1)
		{
			savePlayer.Hp = savePlayer.MaxHp;
		}
		else
		{
            savePlayer.Hp = savePlayer.Hp + (savePlayer.MaxHp - beforeMaxHp);
			if(beUpLv)
			{
				UiMgr.self.panelShowTips.ShowRoleUpLvAni();
			}
		}
        GameDataSave.SaveRoleProperty();
	}

    /// <summary>
    /// Copies live combat HP into the saved slot for the selected tank and plane. This happens only
    /// when that role is owned and is the one actually in play. Player.self and FollowC.self are
    /// dereferenced once the ownership check passes, so they must exist at that point. Negative HP
    /// is clamped to 0 before saving.
    /// </summary>
    public void UpdateGamePlayRoleHp()
    {
        if(GameDataSave.BeHas(RoleType.T_Tank,self.curPlayerI) && curPlayerI == Player.self.id)
        {
            self._savePlayers[self.curPlayerI].Hp = Player.self.curHp;
            if(self._savePlayers[self.curPlayerI].Hp< 0)
            {
                self._savePlayers[self.curPlayerI].Hp = 0;
            }
        }

        if(GameDataSave.BeHas(RoleType.T_Plane, self.curFollowCI) && curFollowCI == FollowC.self.id)
        {
            self._saveFollowC[self.curFollowCI].Hp = FollowC.self.curHp;
            if(self._saveFollowC[self.curFollowCI].Hp < 0)
            {
                self._saveFollowC[self.curFollowCI].Hp = 0;
            }
        }

        GameDataSave.SaveRoleProperty();
    }

	/// <summary>
	/// Gate for beCanClick. It stays false while the half-second cooldown coroutine runs.
	/// </summary>
	private bool CanClick = true;
	/// <summary>
	/// Returns true at most once per 0.5 seconds of real time. The first call closes the gate and
	/// starts delayClick, and any call inside the window gets false. Because the cooldown runs on
	/// real time, it still ends when timeScale is 0.
	/// </summary>
	public bool beCanClick()
	{
		if (!CanClick)
		{
			return false;
		}
		CanClick = false;
		StartCoroutine(delayClick());
		return true;
	}
	IEnumerator delayClick()
	{
		CanClick = false;
		yield return StartCoroutine(self.ClickDelayTime(0.5f));
		CanClick = true;
	}

    /// <summary>
    /// 真实平秒
    /// </summary>
    /// <param name="delaytime"></param>
    /// <returns></returns>
    IEnumerator ClickDelayTime(float delaytime)
    {
        // Polls realtimeSinceStartup once per frame until delaytime seconds have passed,
        // regardless of timeScale.
        float starttime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup < starttime + delaytime)
        {
            yield return null;
        }
    }

    /// <summary>
    /// With timeScale at 0, WaitForSeconds would never finish, so the wait runs on real time;
    /// otherwise it waits in scaled time. The choice is made once at the start, so a timeScale
    /// change during the wait does not switch modes.
    /// </summary>
    public IEnumerator GameDelayTime(float delaytime)
    {
        if (Time.timeScale == 0)
        {
            float starttime = Time.realtimeSinceStartup;

            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }

    /// <summary>
    /// Per-role stat block edited in the Inspector, with obscured int and float fields from the
    /// anti-cheat library. BaseHp and HpAddWithLevel feed the HP formula used in UpdateLvRoleHp and
    /// CreatNewPlane.
    /// </summary>
    [System.Serializable]
    public class PlayerProperty
    {
        public ObscuredInt BaseHp;
        public ObscuredInt HpAddWithLevel;
        public ObscuredInt BaseDamage;
        public ObscuredInt DamageAddWithLevel;
        public ObscuredInt ColliderDamage;
        public ObscuredInt ColliderDamageAddWithLevel;
        public ObscuredFloat MinDamagePercent;
        public ObscuredFloat MaxDamagePercent;
        public ObscuredInt MaxAngry;
        public ObscuredInt AngleAddWithCombo;
        public SkillProperty[] SkillPropertys;
        
        [System.Serializable]
        public class SkillProperty
        {
            public ObscuredFloat SkillCD;
            public AudioClip SkillAudioClip;
        }
    }

    /// <summary>
    /// Saved HP state for one role. UpdateLvRoleHp recomputes MaxHp from the level, and
    /// UpdateGamePlayRoleHp writes Hp back from combat.
    /// </summary>
    [System.Serializable]
    public class SavePlayer
    {
        public ObscuredInt Hp;
        public ObscuredInt MaxHp;
        public ObscuredInt beTry;
    }

	/// <summary>
	/// Runs only while a plane is in play, and replaces it with the prefab at index id in the old
	/// plane's position. The lines after Instantiate go through FollowC.self, make that plane
	/// invincible and set it to full HP from the level formula. The old curFollowCI is stored in
	/// tryLastFollowCI before curFollowCI becomes id.
	/// </summary>
	public void CreatNewPlane(int id)
	{
		if(FollowC.self!=null)
		{
			Vector3 pos=FollowC.self.myTF.position;
			Destroy(FollowC.self.gameObject);
			Instantiate(GamePlayers.self.followCs[id],pos,Quaternion.identity);
			FollowC.self.BeInvincible=true;
            FollowC.self.maxHp=FollowCPropertys[id].BaseHp+FollowCPropertys[id].HpAddWithLevel * GameDataSave.GetLevel(RoleType.T_Plane, id); ;
            FollowC.self.curHp=FollowC.self.maxHp;
            tryLastFollowCI=curFollowCI;
            FollowC.self.myTF.position=pos;
            curFollowCI=id;
			GamePanel.self.GetSkillCD();
            if (beFlyModel)
            {
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Try);
            }
        }
    }

    /// <summary>
    /// Parses three integer fields: reward type, item id and count. int.Parse throws on non-numeric
    /// text, and an array shorter than three throws on indexing. For the daily type, item 1 unlocks
    /// up to count only when count exceeds the passed chapter by more than two: with 5 passed, 8
    /// unlocks and 7 does not. Item -1 unlocks every chapter and reports ChapterMaxNum. The message
    /// names count, and any other type takes its text from PaymentConfig.
    /// </summary>
    public string ShowKeyAchieve(string[] data)
    {
        int type = int.Parse(data[0]);
        int itemId = int.Parse(data[1]);
        int count = int.Parse(data[2]);
        
        if(type == (int)RevRewardType.RevRewardType_EveryDay)
        {
            if (itemId == 1)
            {
                if (GameDataSave.GetPassChapterI() + 2 < count)
                    GameDataSave.AddPassChapterI(count, true);
            }
            else if (itemId == -1)
            {
                GameDataSave.AddPassChapterI(ChapterMaxNum, true);
                count = ChapterMaxNum;
            }
            return "解锁到第" + count + "关";
        }
        else
        {
            string a = PaymentConfig.GetItemBuyBack(itemId, count);
            return a;
        }

    }

    /// <summary>
    /// An index divisible by 3 picks a plane and any other index picks a tank, so 0 and 3 give
    /// planes while 1, 2, 4 and 5 give tanks. When bePopRole is off, the current role is returned.
    /// Otherwise the method prefers the highest unowned index, then the highest index below
    /// MaxLevel, and falls back to the current role.
    /// </summary>
    public Role getSettlePushRole(int index)
    {
        Role role = new Role();
        if (index % 3 == 0)
        {
            role.roleType = RoleType.T_Plane;
            if (!AldeniaManager.GetInstance.bePopRole)
            {
                role.roleI = curFollowCI;
                return role;
            }

            // Scans downward, so higher-index roles are offered before lower ones.
            for (int i= self._saveFollowC.Length-1;i>=0;i--)
            {
                if(!GameDataSave.BeHas(RoleType.T_Plane,i))
                {
                    role.roleI = i;
                    return role;
                }
            }

            for (int i= self._saveFollowC.Length-1;i>=0;i--)
            {
                if(GameDataSave.GetLevel(RoleType.T_Plane,i)< RoleCostData.self.MaxLevel)
                {
                    role.roleI = i;
                    return role;
                }
            }
            role.roleType = RoleType.T_Plane;
            role.roleI = self.curFollowCI;
            return role;
        }
        else
        {
            role.roleType = RoleType.T_Tank;
            if (!AldeniaManager.GetInstance.bePopRole)
            {
                role.roleI = curPlayerI;
                return role;
            }

            for (int i = self._savePlayers.Length - 1; i >= 0; i--)
            {
                if (!GameDataSave.BeHas(RoleType.T_Tank, i))
                {
                    role.roleI = i;
                    return role;
                }
            }

            for (int i = self._savePlayers.Length - 1; i >= 0; i--)
            {
                if (GameDataSave.GetLevel(RoleType.T_Tank, i) < RoleCostData.self.MaxLevel)
                {
                    role.roleI = i;
                    return role;
                }
            }
            role.roleType = RoleType.T_Tank;
            role.roleI = self.curPlayerI;
            return role;
        }
    }

    /// <summary>
    /// Loops over copies of both enemy lists, so the loops are unaffected if a kill changes the
    /// live lists. Each biont with an Enemy component takes int.MaxValue damage; bionts without one
    /// are skipped.
    /// </summary>
    public void setAllEnemyDead()
    {
        List<Biont> enemys = new List<Biont>(self.curGroundEnemyBionts);
        for (int i = 0; i < enemys.Count; i++)
        {
            if (enemys[i].GetComponent<Enemy>() != null)
                enemys[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON, 0);
        }

        List<Biont> enemys1 = new List<Biont>(self.curSkyEnemyBionts);
        for (int i = 0; i < enemys1.Count; i++)
        {
            if (enemys1[i].GetComponent<Enemy>() != null)
                enemys1[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON, 0);
        }
    }

    /// <summary>
    /// Returns the lowest owned index of the given type, or 0 when none is owned. A result of 0
    /// therefore means either that index 0 is owned or that nothing is owned.
    /// </summary>
    public int GetRoleILock(RoleType roleType)
    {
        if (roleType == RoleType.T_Tank)
        {
            for (int i = 0; i < self._savePlayers.Length; ++i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < self._saveFollowC.Length; ++i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the highest owned index of the type and falls back to 0 in the same way as
    /// GetRoleILock.
    /// </summary>
    public int GetBestRole(RoleType roleType)
    {
        if (roleType == RoleType.T_Tank)
        {
            for (int i = _savePlayers.Length - 1; i >= 0; --i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = _saveFollowC.Length - 1; i >= 0; --i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// A duplicate flag number is refused with a console print, and the monster registered first
    /// stays in place.
    /// </summary>
    public void setFlagMonster(int flagNum, MonsterFlag enemy)
    {
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            print("can not store into dic----" + d_FlagMonster[flagNum]);
            return;
        }
        d_FlagMonster.Add(flagNum, enemy);
    }

    /// <summary>
    /// Returns null for an unregistered flag number instead of throwing.
    /// </summary>
    public MonsterFlag getFlagMonster(int flagNum)
    {
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            return d_FlagMonster[flagNum];
        }
        return null;
    }

    /// <summary>
    /// Resets both the counter and the table, so flag numbers can be registered again from scratch.
    /// </summary>
    public void ClearFlagMonsterDir()
    {
        self.curFlagNum = 0;
        d_FlagMonster.Clear();
    }
	
	/// <summary>
	/// In endless mode the level comes from EndLessModeMgr. Otherwise it comes from the chapter at
	/// selectChapterI, which must be a valid index into chaptersCtrl.
	/// </summary>
	public int GetChapterLv()
	{
		if(self.endlessMode)
		{
            return EndLessModeMgr.Instance.curEnemyLevel ;
		}
		return ChapterMgr.self.chaptersCtrl[self.selectChapterI].chapterLv;
	}
    /// <summary>
    /// Retargets only ground enemies; sky enemies keep their current target.
    /// </summary>
    public void SetEnemyTarget()
    {
        for (int i = 0; i < this.curGroundEnemyBionts.Count; i++)
        {
            this.curGroundEnemyBionts[i].SetAttackTarget();
        }
    }

    /// <summary>
    /// Used like a set: AddToAttract ignores duplicates and RemoveFromAttract ignores absent items.
    /// As long as only those two methods change the list, each item appears at most once.
    /// </summary>
    public List<IAttract> attracts = new List<IAttract>();
    public void AddToAttract(IAttract attract)
    {
        if (this.attracts.Contains(attract))
            return;

        this.attracts.Add(attract);
    }

    public void RemoveFromAttract(IAttract attract)
    {
        if (!this.attracts.Contains(attract))
            return;

        this.attracts.Remove(attract);
    }

    /// <summary>
    /// Collects live ground enemies of the type and searches sky enemies only when no ground match
    /// exists, so a mixed wave returns ground matches only. The as cast leaves a null entry for any
    /// match that is not an Enemy.
    /// </summary>
    public List<Enemy> GetEnemyByType(BiontType biontType)
    {
        List<Enemy> result = new List<Enemy>();
        for (int i = 0; i < this.curGroundEnemyBionts.Count; i++)
        {
            if (this.curGroundEnemyBionts[i].biontType == biontType && !this.curGroundEnemyBionts[i].isDead)
                result.Add(this.curGroundEnemyBionts[i] as Enemy);
        }

        if (result.Count <= 0)
        {
            for (int i = 0; i < this.curSkyEnemyBionts.Count; i++)
            {
                if (this.curSkyEnemyBionts[i].biontType == biontType && !this.curSkyEnemyBionts[i].isDead)
                    result.Add(this.curSkyEnemyBionts[i] as Enemy);
            }
        }
        return result;
    }

    /// <summary>
    /// Subscribes to the dispatcher's item-count event and forwards the item id and change amount
    /// to callback, always with null LogData. Each call adds another listener.
    /// </summary>
    public void RegisterItemCountChanged(Action<int,int, LogData> callback)
    {
        LGameEventDispatcher.addListener("LItemCountChangeEvent", (sender, e) => {
            LItemCountChangeEvent eve = (LItemCountChangeEvent)e;
            if (callback != null)
            {
                callback(eve.itemId, eve.nums, null);
            }
        });
    }

    /// <summary>
    /// Ignores changes of zero. Only items 1, 2 and 3 raise ItemChangedHandler, and the handler
    /// receives no argument saying which item changed.
    /// </summary>
    void ItemChangedEvent(int itemId, int nums, LogData logData)
    {
        if (nums != 0)
        {
            if(itemId == 1 || itemId == 2 || itemId == 3)
            {
                if (ItemChangedHandler != null)
                {
                    ItemChangedHandler();
                }
            }
        }
    }

    /// <summary>
    /// Scans every tank index; a single unowned tank returns false without saving. Once all are
    /// owned, the method grants item 45, sets the flag and saves, so later calls return true
    /// straight away.
    /// </summary>
    public bool CheckBuyGiftCJ()
    {
        if (beBuyGiftCJ)
        {
            return true;
        }
        else
        {
            bool beGetAllCJ = true;
            for(int i = 0; i < _savePlayers.Length; ++i)
            {
                if(!GameDataSave.BeHas(RoleType.T_Tank,i))
                {
                    beGetAllCJ = false;
                    break;
                }
            }
            if (beGetAllCJ)
            {
                GameDataSave.BuyItem(45);
                beBuyGiftCJ = true;
                SetSaveData();
            }
            return beGetAllCJ;
        }
    }

    /// <summary>
    /// Works like CheckBuyGiftCJ, but for planes and item 46.
    /// </summary>
    public bool CheckBuyGiftWD()
    {
        if(beBuyGiftWD)
        {
            return true;
        }
        else
        {
            bool beGetAllWD = true;
            for(int i = 0; i < _saveFollowC.Length; ++i)
            {
                if(!GameDataSave.BeHas(RoleType.T_Plane,i))
                {
                    beGetAllWD = false;
                    break;
                }
            }
            if (beGetAllWD)
            {
                GameDataSave.BuyItem(46);
                beBuyGiftWD = true; ;
                SetSaveData();
            }
            return beGetAllWD;
        }
    }

    /// <summary>
    /// ShowNewGift chooses which of the two panel variants opens, and the arguments are passed
    /// through unchanged.
    /// </summary>
    public void ShowGiftRole1CJ(bool successpop, Action successAction = null)
    {
        if (AldeniaManager.GetInstance.ShowNewGift)
        {
            PanelGiftRole1CJ_new.OpenPanel(successpop, successAction);
        }
        else
        {
            PanelGiftRole1CJ.OpenPanel(successpop, successAction);
        }
    }

    /// <summary>
    /// ShowNewGift chooses between the two panel variants, as in ShowGiftRole1CJ.
    /// </summary>
    public void ShowGiftRole2WD(bool successpop, Action successAction = null)
    {
        if (AldeniaManager.GetInstance.ShowNewGift)
        {
            PanelGiftRole2WD_new.OpenPanel(successpop, successAction);
        }
        else
        {
            PanelGiftRole2WD.OpenPanel(successpop, successAction);
        }
    }

    public void ShowSingleBag(RoleType roleType,int roleI, Action<bool> callback=null)
    {
        PanelSingleBag.OpenPanel(roleType, roleI,callback);
    }

    /// <summary>
    /// Sets isHideMonth and raises only one event: monthDel if it has subscribers, otherwise the
    /// gold event, otherwise the diamond event.
    /// </summary>
    public void CallMonthDel()
    {
        isHideMonth = true;

        if (monthDel != null)
        {
            monthDel();
        }
        else if (monthDelForGold != null) 
        {
            monthDelForGold();
        }
        else if (monthDelForDiamond != null)
        {
            monthDelForDiamond();
        }
    }

    /// <summary>
    /// Fires only the gold event. isHideMonth is set even when the event has no subscribers.
    /// </summary>
    public void CallMonthDelForGold()
    {
        isHideMonth = true;

        if (monthDelForGold != null)
        {
            monthDelForGold();
        }
    }

    /// <summary>
    /// Fires only the diamond event. isHideMonth is set even when the event has no subscribers.
    /// </summary>
    public void CallMonthDelForDiamond()
    {
        isHideMonth = true;

        if (monthDelForDiamond != null)
        {
            monthDelForDiamond();
        }
    }
}
