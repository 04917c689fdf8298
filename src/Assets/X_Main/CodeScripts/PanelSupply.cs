/*
 * Runs an in-game supply pop-up that offers either a repair of the current player and follower
 * roles or the purchase of a role not yet owned. OpenPanel finds the instance, and openPanel picks
 * the offer (a purchase wins when both apply) before activating the object. OnEnable pauses time,
 * pushes a close action and starts ShowBtn to reveal buttons after a delay, while ShowDetials
 * fills in the sprite, lights and texts. Clicks are ignored until the background animation ends.
 * Repairing or buying changes player state and closes the panel, and OnDisable undoes the pause
 * and clears the offer flags.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelSupply : MonoBehaviour
{
    public const string panelName = "PanelEndLessSupply";

    /// <summary>
    /// Cached instance, filled lazily by OpenPanel from UiMgr; bePanelActive treats a null value as
    /// closed.
    /// </summary>
    public static PanelSupply self;

    /// <summary>
    /// Mirrors the BeHasRepairFree PlayerPrefs key; once it is true the one free repair has been
    /// used and later repairs cost repairCostNum.
    /// </summary>
    public static bool BeHasRepairFree;

    /// <summary>
    /// When true, a completed purchase also swaps the in-game role for the bought one; when false
    /// the purchase callback only closes the panel.
    /// </summary>
    public bool BeChangeBuyRole;

    public Image ShowSupplyItem;

    public GameObject ShowRepairWord;

    public GameObject ShowBuyWord;

    public Transform[] roleLightAni;

    public Transform[] RewardTipWords;

    public Text[] RepairTX;

    public Text[] BuyTX;

    public Animator BgAni;

    public Transform BtnRepairTF;

    public Transform BtnBuyTF;

    public Transform TipWords;

    public Animator repairRoleAni;

    public ShowCostBtn btnBuyCost;

    public Button btnRepair;

    public Button btnBuy;

    public Button btnGet;

    public Button btnBack;

    public Sprite[] SupplyItemIMGs;

    public SupplyRole[] supplyRoleList;

    /// <summary>
    /// True for a repair offer and false for a purchase offer; reset in OnDisable.
    /// </summary>
    private bool beSupplyRepair;

    /// <summary>
    /// Set only by openPanel for the first repair offer ever made; it lets BtnRepair skip payment.
    /// </summary>
    private bool beRepairFree;

    /// <summary>
    /// True from opening until the BgAni state's normalizedTime reaches 1; clicks are blocked
    /// meanwhile.
    /// </summary>
    private bool initAni;

    /// <summary>
    /// True while the repair animation plays. Update closes the panel when it finishes, and clicks
    /// are blocked until then.
    /// </summary>
    private bool beRepairRoleAni;

    /// <summary>
    /// Price set in ShowDetials from the average HP ratio of both roles.
    /// </summary>
    private int repairCostNum;

    /// <summary>
    /// buyRoleType, buyRoleI and buyRolePayItem are set by CheckBuyRole from the matching
    /// SupplyRole entry and read by ShowDetials and BtnBuy.
    /// </summary>
    private RoleType buyRoleType;

    private int buyRoleI;

    private LPayItem buyRolePayItem;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        // Looks the panel up by panelName only on first use and caches its PanelSupply component.
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelSupply>();
            }
        }
        self.openPanel();
    }

    private void Awake()
    {
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnGet.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
    }

    /// <summary>
    /// Runs when openPanel activates the object, after the offer flags are set, so the ShowBtn
    /// coroutine reads the final beSupplyRepair and beRepairFree.
    /// </summary>
    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(base.gameObject);
        TimeScale.SetPause(true);
        // Pushes a close action onto UiMgr's shared PanelAction list. OnDisable removes the last
        // entry rather than this delegate, so the pairing holds only if no other entry was added
        // after it.
        UiMgr.self.PanelAction.Add(delegate
        {
            exitPanel();
        });
        repairRoleAni.gameObject.SetActive(false);
        beRepairRoleAni = false;
        GamePanel.self.SetJoySticMove();
        StartCoroutine(ShowBtn());
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        // Clearing these forces every opening to re-evaluate the offer from scratch.
        beRepairFree = false;
        beSupplyRepair = false;
    }

    private void Update()
    {
        if (initAni)
        {
            // Only layer 0 is checked; a normalizedTime of 1 means the current state has played
            // through once.
            AnimatorStateInfo currentAnimatorStateInfo = BgAni.GetCurrentAnimatorStateInfo(0);
            if (currentAnimatorStateInfo.normalizedTime >= 1f)
            {
                initAni = false;
            }
        }
        // The activeSelf check keeps a hidden repair animator from triggering the close.
        if (beRepairRoleAni && repairRoleAni.gameObject.activeSelf)
        {
            AnimatorStateInfo currentAnimatorStateInfo2 = repairRoleAni.GetCurrentAnimatorStateInfo(0);
            if (currentAnimatorStateInfo2.normalizedTime >= 1f)
            {
                beRepairRoleAni = false;
                repairRoleAni.gameObject.SetActive(false);
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Repair);
                // Closing here rather than in BtnRepair lets the repair animation finish first.
                exitPanel();
            }
        }
    }

    /// <summary>
    /// Yields on Data.self.GameDelayTime(0.8f), then reveals Back and one of the Repair or Buy
    /// button groups that HideTransform had hidden.
    /// </summary>
    private IEnumerator ShowBtn()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.8f));
        btnBack.gameObject.SetActive(true);
        if (beSupplyRepair)
        {
            BtnRepairTF.gameObject.SetActive(true);
            if (beRepairFree)
            {
                // The teaching finger is pointed at the repair button again once that button is
                // visible.
                PanelTeach.self.SetFreeTeach(btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
            }
        }
        else
        {
            BtnBuyTF.gameObject.SetActive(true);
        }
    }

    private void openPanel()
    {
        // The repair check runs first but is overridden: if a purchase is also available, the
        // purchase offer is shown instead. If neither applies, the method returns and the panel
        // stays closed.
        beSupplyRepair = CheckRepairRole();
        bool flag = CheckBuyRole();
        if (!beSupplyRepair && !flag)
        {
            return;
        }
        if (flag)
        {
            beSupplyRepair = false;
        }
        // The first repair offer ever is free. The flag is read from PlayerPrefs, and if it is
        // unset it is stored as 1 at once, so the free repair is used up by being offered even if
        // the player backs out.
        BeHasRepairFree = (PlayerPrefs.GetInt("BeHasRepairFree", 0) == 1);
        if (beSupplyRepair && !BeHasRepairFree)
        {
            BeHasRepairFree = true;
            beRepairFree = true;
            PlayerPrefs.SetInt("BeHasRepairFree", (!BeHasRepairFree) ? 0 : 1);
        }
        if (beRepairFree)
        {
            PanelTeach.self.SetFreeTeach(btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
        }
        // Activation triggers OnEnable, which pauses time and starts ShowBtn before ShowDetials
        // runs.
        gameObject.SetActive(true);
        ShowDetials();
        // Blocks clicks until Update sees BgAni finish.
        initAni = true;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }

    private void exitPanel()
    {
        gameObject.SetActive(false);
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);
    }

    /// <summary>
    /// Builds the offer display. For a repair, the role with the lower HP ratio supplies the
    /// sprite, and sprites hold player roles at 0..MaxPlayer-1 followed by follower roles. For
    /// example, a player at 50/100 = 0.5 and a follower at 30/100 = 0.3 picks the follower at
    /// MaxPlayer + curFollowCI; ties also pick the follower.
    /// </summary>
    private void ShowDetials()
    {
        HideTransform();
        int index = 0;
        if (beSupplyRepair)
        {
            float tankHpRate = Player.self.curHp * 1f / (int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp;
            float planeHpRate = FollowC.self.curHp * 1f / (int)Data.self._saveFollowC[Data.self.curFollowCI].MaxHp;
            if (tankHpRate < planeHpRate)
            {
                index = Data.self.curPlayerI;
                ShowSupplyItem.sprite = SupplyItemIMGs[Data.self.curPlayerI];
            }
            else
            {
                index = Data.self.curFollowCI + Data.MaxPlayer;
                ShowSupplyItem.sprite = SupplyItemIMGs[Data.MaxPlayer + Data.self.curFollowCI];
            }
            float averageHpRate = (tankHpRate + planeHpRate) / 2f;
            // An average ratio below 0.5 costs 5000, otherwise 3000; with 0.5 and 0.3 the average
            // is 0.4, giving 5000.
            repairCostNum = ((!(averageHpRate < 0.5f)) ? 3000 : 5000);
        }
        else
        {
            // A nonzero buyRoleType offsets the index by MaxPlayer into the follower part of the
            // sprite array.
            index = ((buyRoleType != 0) ? Data.MaxPlayer : 0) + buyRoleI;
            ShowSupplyItem.sprite = SupplyItemIMGs[index];
        }
        // At most one light slot turns on, and only when at least four slots exist. Index 4,
        // indices 5/6/11 and index 1 each have their own slot, and every other index uses slot 3.
        // A null slot is skipped, not replaced by another slot.
        if (roleLightAni.Length >= 4)
        {
            if (index == 4)
            {
                if (roleLightAni[0])
                {
                    roleLightAni[0].gameObject.SetActive(true);
                }
            }
            else if (index == 5 || index == 6 || index == 11)
            {
                if (roleLightAni[1])
                {
                    roleLightAni[1].gameObject.SetActive(true);
                }
            }
            else if (index == 1)
            {
                if (roleLightAni[2])
                {
                    roleLightAni[2].gameObject.SetActive(true);
                }
            }
            else if (roleLightAni[3])
            {
                roleLightAni[3].gameObject.SetActive(true);
            }
        }
        // Waves up to 10 without BeHas(T_Plane, 1) show tip 1, and waves 11–20 without
        // BeHas(T_Tank, 3) show tip 2. Any other case shows tip 0.
        if (EndLessModeMgr.Instance.waveNum <= 10 && !GameDataSave.BeHas(RoleType.T_Plane, 1))
        {
            RewardTipWords[1].gameObject.SetActive(true);
        }
        else if (EndLessModeMgr.Instance.waveNum <= 20 && EndLessModeMgr.Instance.waveNum > 10 && !GameDataSave.BeHas(RoleType.T_Tank, 3))
        {
            RewardTipWords[2].gameObject.SetActive(true);
        }
        else
        {
            RewardTipWords[0].gameObject.SetActive(true);
        }
        if (beSupplyRepair)
        {
            ShowRepairWord.SetActive(true);
            // A free repair shows entries 0 and 1; a paid repair shows entry 2 with repairCostNum
            // inserted into the text.
            if (beRepairFree)
            {
                RepairTX[0].text = "装备破损，全部修复至满耐久？";
                RepairTX[0].gameObject.SetActive(true);
                RepairTX[1].gameObject.SetActive(true);
            }
            else
            {
                RepairTX[2].gameObject.SetActive(true);
                RepairTX[2].text = "装备破损，是否花费" + repairCostNum + "金币，全部修复至满耐久？";
            }
        }
        else
        {
            ShowBuyWord.SetActive(true);
            // The role's display name comes from the item table through its role item ID; each buy
            // text is skipped if it is unassigned.
            string name = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(buyRoleType, buyRoleI)).name;
            if (BuyTX[0])
            {
                BuyTX[0].text = name + "，仅需" + buyRolePayItem.priceInRMB + "元哦！";
            }
            if (BuyTX[1])
            {
                BuyTX[1].text = name + "，超强助战！";
            }
        }
        if (!beSupplyRepair)
        {
            // The price is cast to int for the cost button, while the text above uses the
            // unconverted value.
            btnBuyCost.setShowBtn(PayTypeEnum.RMB, (int)buyRolePayItem.priceInRMB);
        }
    }

    private void HideTransform()
    {
        // Hides every optional element so that ShowDetials and ShowBtn can enable just the parts
        // for the current offer.
        for (int i = 0; i < RewardTipWords.Length; i++)
        {
            RewardTipWords[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < RepairTX.Length; j++)
        {
            RepairTX[j].gameObject.SetActive(false);
        }
        for (int k = 0; k < roleLightAni.Length; k++)
        {
            if (roleLightAni[k])
            {
                roleLightAni[k].gameObject.SetActive(false);
            }
        }
        BtnRepairTF.gameObject.SetActive(false);
        BtnBuyTF.gameObject.SetActive(false);
        ShowBuyWord.SetActive(false);
        ShowRepairWord.SetActive(false);
    }

    private void OnButtonClick(GameObject go)
    {
        // Clicks count only after the opening animation ends and outside the repair animation; Buy
        // and Get both run BtnBuy.
        if (!initAni && !beRepairRoleAni)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnRepair.gameObject)
            {
                BtnRepair();
            }
            else if (go == btnBuy.gameObject || go == btnGet.gameObject)
            {
                BtnBuy();
            }
            else if (go == btnBack.gameObject)
            {
                exitPanel();
            }
        }
    }

    private void BtnBuy()
    {
        // The role swap and the panel close happen only inside the callback passed to
        // Data.self.unLockGameRoleBuy, so the panel stays open until that callback runs.
        Data.self.unLockGameRoleBuy(buyRoleType, buyRoleI, delegate
        {
            if (BeChangeBuyRole)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_BuyChange);
                Data.self.UpdateGamePlayRoleHp();
                // T_Plane replaces the Player object and any other type replaces the FollowC
                // object; the new role is placed at the old position.
                if (buyRoleType == RoleType.T_Plane)
                {
                    Vector3 position = Player.self.transform.position;
                    UnityEngine.Object.Destroy(Player.self.gameObject);
                    // If a try object exists and the last player index was bought, that object is
                    // reactivated instead of instantiating a prefab. tryGameObj is then cleared so
                    // it is reused only once.
                    if ((bool)GamePlayers.self.tryGameObj && buyRoleI == Data.MaxPlayer - 1)
                    {
                        GamePlayers.self.tryGameObj.SetActive(true);
                        Player.self = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
                        GamePlayers.self.tryGameObj = null;
                        Player.self.myTF.position = position;
                        if (GamePanel.self.transformBar)
                        {
                            GamePanel.self.transformBar.SetTransformBar();
                        }
                    }
                    else
                    {
                        UnityEngine.Object.Instantiate(GamePlayers.self.players[buyRoleI], position, Quaternion.identity);
                    }
                    Player.self.SetChangeRoleInGameRun();
                    Data.self.curPlayerI = buyRoleI;
                    if (GamePanel.self.transformBar)
                    {
                        GamePanel.self.transformBar.SetTransformBar();
                    }
                    // The camera, the follower's target and the skill cooldowns are pointed at the
                    // current Player.self after the swap.
                    CameraMgr.self.SetFollowTarget(Player.self.transform);
                    FollowC.self.SetPlayerTarget(Player.self);
                    GamePanel.self.GetSkillCD();
                    if (Data.self.ChangeRoleAni)
                    {
                        Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, Player.self.myTF.position, Quaternion.identity, Player.self.myTF, true);
                    }
                }
                else
                {
                    Vector3 position2 = FollowC.self.myTF.position;
                    UnityEngine.Object.Destroy(FollowC.self.gameObject);
                    UnityEngine.Object.Instantiate(GamePlayers.self.followCs[buyRoleI], position2, Quaternion.identity);
                    FollowC.self.myTF.position = position2;
                    Data.self.curFollowCI = buyRoleI;
                    GamePanel.self.GetSkillCD();
                    if (Data.self.ChangeRoleAni)
                    {
                        Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF, true);
                    }
                }
            }
            exitPanel();
        }, null);
    }

    public void BtnRepair()
    {
        // A free offer skips payment. Otherwise UseItem must succeed in deducting repairCostNum,
        // or else the payment tips panel opens and nothing is repaired.
        if (beRepairFree || LItemManager.Instance.UseItem(2, repairCostNum, LogData.Get(LPayReason.BuyNom, 41, 1)))
        {
            PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
            // Both roles are restored to their saved MaxHp whichever one the sprite showed. The
            // data is then saved and the HP displays are reinitialised.
            Player.self.curHp = (int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp;
            FollowC.self.curHp = (int)Data.self._saveFollowC[Data.self.curFollowCI].MaxHp;
            Data.self.UpdateGamePlayRoleHp();
            Data.self.SetSaveData();
            Player.self.SetHpInit();
            FollowC.self.SetHpInit();
            // Setting the flag starts Update's watch; the panel closes when this animation ends.
            beRepairRoleAni = true;
            repairRoleAni.gameObject.SetActive(true);
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
            if (Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, Player.self.myTF.position, Quaternion.identity, Player.self.myTF, true);
            }
            if (Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF, true);
            }
        }
        else
        {
            PanelRMBTips.OpenPanel(51, 41);
        }
    }

    private bool CheckRepairRole()
    {
        // Returns true when either role is below its saved MaxHp.
        if (Player.self.curHp >= (int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp && FollowC.self.curHp >= (int)Data.self._saveFollowC[Data.self.curFollowCI].MaxHp)
        {
            return false;
        }
        return true;
    }

    private bool CheckBuyRole()
    {
        // The station-buy switch on AldeniaManager disables all purchase offers.
        if (!AldeniaManager.GetInstance.beStationBuy)
        {
            return false;
        }
        // Returns true for the first entry whose item count is zero or less and whose wave
        // matches, and stores its role and pay item. A wave matches at waveBaseNum or waveBaseNum
        // + waveFlag*4; for example, base 5 with flag 2 matches waves 5 and 13. An entry mapping
        // to a negative roleI is skipped and the search continues.
        for (int i = 0; i < supplyRoleList.Length; i++)
        {
            if (LItemManager.Instance.GetItem((int)supplyRoleList[i].itemEnum).Count <= 0 && (EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum + supplyRoleList[i].waveFlag * 4 || EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum))
            {
                Role role = ItemID.GetRole((int)supplyRoleList[i].itemEnum);
                if (role.roleI >= 0)
                {
                    buyRoleType = role.roleType;
                    buyRoleI = role.roleI;
                    buyRolePayItem = PaymentConfig.GetPayConfigItem((int)supplyRoleList[i].itemEnum, DealPayReason.AddItem);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Marked Serializable so supplyRoleList entries can be edited in the Inspector.
    /// </summary>
    [Serializable]
    public class SupplyRole
    {
        public ItemEnum itemEnum;

        public int waveBaseNum;

        public int waveFlag;
    }
}
