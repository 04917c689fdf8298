/*
 * Runs the seven-day login reward panel and keeps its progress in static fields saved through
 * LPlayerUtils and PlayerPrefs. getSevelLoginData loads that progress, resets a finished cycle on
 * a later day and derives curRewardDayNum, which the other methods rely on. Once the panel's
 * in-animation reports done, Update shows the buttons and allows clicks. Claiming grants the
 * reward, saves it, marks the slot and closes the panel 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSevenLogin:PanelBase {
    public const string panelName = "PanelSevenLogin";
    public static PanelSevenLogin self;
    /// <summary>
    /// 1-based day shown as current: one past the claimed count when the last claim was not today,
    /// otherwise equal to it.
    /// </summary>
    static public int curRewardDayNum;
    /// <summary>
    /// Claimed-day count (0 to 7) and the day-of-year of the last claim.
    /// </summary>
    static public int saveGetLoginRewardNum, saveGetLoginRewardDay;
    static public bool beGetFirstSevenDay;
    public LoginInAni loginInAni;
    /// <summary>
    /// Set once the login animation has run for this opening, so Update runs it only once.
    /// </summary>
    bool beLoginInAni;
    public Button btnGet, btnVipGet, btnBack;
    public LoginReward loginReward;

    [System.Serializable]
    public class RewardDatas {
        public ItemEnum rewardType;
        public int rewardNums;
    }
    public RewardDatas[] rewardDatas;


    public static bool bePanelActive () {
        if (self == null || self.gameObject.activeSelf == false) { return false; }
        return true;
    }


    public static void OpenPanel () {
        if (self == null) {
            Transform trans = UiMgr.self.GetPanel(panelName);
            if (trans) { self = trans.GetComponent<PanelSevenLogin>(); }
        }
        self.openPanel();
    }

    public  void Awake () {
        DontDestroyOnLoad(gameObject);
        EventTriggerListener.Get(btnGet.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVipGet.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        transform.SetParent(UiMgr.self.uiCanvas.transform, false);
    }

    void OnEnable () {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // Adds this panel's back action to UiMgr's list. OnDisable removes the last entry, so
        // panels must close in reverse opening order for each one to remove its own action.
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
        beInAniOver = false;
        // Clicks stay blocked until UpdateShowLoginAni sees that the in-animation has finished.
        canClick = false;
        if (panelInAni != null) {
            panelInAni.SetInAni(() => { beInAniOver = true; });
        } else { beInAniOver = true; }
    }
    void OnDisable () {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel () {
        gameObject.SetActive(true);
        showLoginReward();
    }

    public void exitPanel () {
        gameObject.SetActive(false);
        loginInAni.hideTransform();
        // Clearing these flags makes the next opening replay the login animation and block clicks
        // again.
        beInAniOver = false;
        beLoginInAni = false;
        loginReward.selectGetTF.gameObject.SetActive(false);
        loginReward.getGouTF.gameObject.SetActive(false);
        ShowPushPayment();
        PanelBanHao.OpenPanel();
    }
    void Update () {
        UpdateShowLoginAni();
    }

    void UpdateShowLoginAni () {
        if (beInAniOver && !beLoginInAni) {
            loginReward.showLogin(saveGetLoginRewardNum);
            loginInAni.ShowBtnAni();
            beLoginInAni = true;
            canClick = true;
        }
    }

    void showLoginReward () {
        loginReward.showLogin(saveGetLoginRewardNum);
    }

    protected override void OnButtonClick (GameObject go) {
        if (!canClick) { return; }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnGet.gameObject) {
            BtnReward(false);
        } else if (go == btnVipGet.gameObject) {
            BtnVip();
        }
    }
    public override void BtnBack () {
        exitPanel();
    }
    public void BtnReward (bool bedouble) { 
        // Nothing is granted when all seven days are claimed, or when a non-zero count was last
        // claimed today. Only the doubled (VIP) path shows the already-claimed tip.
        if (saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == System.DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0)) {
            if (bedouble == true) {
                UiMgr.self.panelShowTips.ShowWordTips("您已领取，请明日继续！");
            }
            return;
        }
        // In the first cycle, slot 6 (the seventh day) grants tank role 2, if it is not already
        // owned, instead of rewardDatas[6]; doubling does not apply to it.
        if (!beGetFirstSevenDay && saveGetLoginRewardNum == 6) {//第一次领取第七天火箭筒
            if (GameDataSave.BeHas(RoleType.T_Tank, 2) == false) { GameDataSave.BuyRole(RoleType.T_Tank, 2); }
        } else { 
            // Example: slot 2 with rewardNums 50 grants 50, or 100 through the VIP button.
            addRward(rewardDatas[saveGetLoginRewardNum].rewardType, rewardDatas[saveGetLoginRewardNum].rewardNums * ((bedouble == false  ) ? 1 : 2));       
        }
        saveGetLoginRewardNum++;
        saveGetLoginRewardDay = System.DateTime.Now.DayOfYear;
        curRewardDayNum = saveGetLoginRewardNum;
        saveSevenLoginData();
        Data.self.SetSaveData();
        showLoginReward();
        if (bedouble == false) {
            loginInAni.btnGetAlready.gameObject.SetActive(true);
            loginInAni.btnReward.gameObject.SetActive(false);
        }
        // The claimed slot is the count minus one; for example, a count of 3 after this claim
        // marks slot 2.
        loginReward.ShowGetReward(() => { exitPanel(); }, saveGetLoginRewardNum - 1);
    }
    void addRward (ItemEnum itemEnum, int num) {
        LItemManager.Instance.AddItem((int)itemEnum, num);
    }

    public void BtnVip () {
        //开通vip或者已经开通VIP
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2) {
            BtnReward(true);
        } else {
            PanelVip.OpenPanel(false);
        }
    }

    public static bool showSevenLogin () {
        // Uses the same eligibility test as BtnReward and returns whether the panel was opened.
        if (saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == System.DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0)) {
            return false;
        } else {
            OpenPanel();
            return true;
        }
    }

    public static void saveSevenLoginData () {
        LPlayerUtils.Save("saveGetLoginRewardNum", saveGetLoginRewardNum);
        LPlayerUtils.Save("saveGetLoginRewardDay", saveGetLoginRewardDay);
        // The flag is stored as the string "1" or "0"; on load, any other value reads as false.
        PlayerPrefs.SetString("beGetFirstSevenDay", (beGetFirstSevenDay == true) ? "1" : "0");
    }
    public static void getSevelLoginData () {
        saveGetLoginRewardNum = LPlayerUtils.GetInt("saveGetLoginRewardNum", 0);
        saveGetLoginRewardDay = LPlayerUtils.GetInt("saveGetLoginRewardDay", 0);
        beGetFirstSevenDay = (PlayerPrefs.GetString("beGetFirstSevenDay") == "1") ? true : false;
        // A finished cycle resets only on a day other than the last claim day. Later cycles count
        // as not first, so slot 6 then pays rewardDatas[6].
        if (saveGetLoginRewardNum >= 7) {
            if (saveGetLoginRewardDay != System.DateTime.Now.DayOfYear) {
                saveGetLoginRewardNum = 0;
                saveGetLoginRewardDay = 0;
                beGetFirstSevenDay = true;
                saveSevenLoginData();
            }
        }
        // Example: 2 days claimed, the last on day 40, and today is day 41, giving curRewardDayNum
        // 3.
        if (saveGetLoginRewardDay != System.DateTime.Now.DayOfYear) {
            curRewardDayNum = saveGetLoginRewardNum + 1;
        } else { curRewardDayNum = saveGetLoginRewardNum; }
    }

    public void ShowPushPayment () {
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2) {/////////如果是终身vip，直接不弹出
            return;
        }
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_LoginClose);

    }
    public void SetBtnGet() { 
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2) {
            btnGet.gameObject.SetActive(false);
        }
    }
}
