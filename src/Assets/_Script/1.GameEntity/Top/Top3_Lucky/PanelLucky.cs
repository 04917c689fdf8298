/*
 * Runs the treasure-hunt panel, which offers a normal draw and a special draw, each capped per
 * day. LuckyData holds the inspector configuration: the cost of each draw type at index 0 and 1,
 * and the reward lists. Opening the panel reloads both daily counters from PlayerPrefs and resets
 * them when the saved day is not today. A find button pays through LItemManager, raises and saves
 * the counter, and passes the draw count to PanelLuckyGet. If payment fails, it opens a purchase
 * prompt instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//幸运寻宝
#region PanelLucky
[System.Serializable]
public class CostLuckyDatas
{
    public PayTypeEnum payType;
    public int findNums;
    public int costNums;
}

[System.Serializable]
public class RewardDatas
{
    public ItemEnum getItemId;
    public int rewardNums; 
    public int percent;
}

public class LuckyData : MonoBehaviour
{
    public static LuckyData self;
    public CostLuckyDatas[] costLuckyDatas;
    public List<RewardDatas> nomalRewardDatas;
    public List<RewardDatas> specialRewardDatas;
    public List<RewardDatas> fixRewardDatas;
    void Awake()
    {
        self = this;
    }
}

public class PanelLucky : PanelBase
{
    public const string panelName = "Lucky";

    public static PanelLucky self;
    public Button btnBack; 

    public Button btnFind;//普通寻宝
    public Button btnSpecialFind;//神秘夺宝

    public ShowCostBtn nomalReward;
    public ShowCostBtn specialReward;

    public Text nomalLimitNum;//今日还可普通寻宝3次
    public Text specialLimitNum;//今日还可神秘寻宝3次  
    /// <summary>
    /// Draws used today; GetNomalLuckLimitNum and GetSpeicalLuckLimitNum zero them on a new day.
    /// </summary>
    public static int curNomalLuckLimitNum = 0;
    public static int curSpeicalLuckLimitNum = 0;

    /// <summary>
    /// Holds DateTime.Now.DayOfYear as a float, saved and compared through PlayerPrefs.
    /// </summary>
    static float lastNomalLuckDayTm = 0;
    static float lastSpeicalLuckDayTm = 0;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;
        else
            return true;
    }

    /// <summary>
    /// On first use the panel is found through UiMgr.GetPanel; then it is shown and its counters
    /// refreshed.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelLuckyTF = UiMgr.self.GetPanel(panelName);
            if (panelLuckyTF)
            {
                self = panelLuckyTF.GetComponent<PanelLucky>();
            }
        }
        self.openPanel();
    }
    void Awake()
    {
        // Clicks on these three buttons are routed to OnButtonClick.
        AddBtnEventListener(new GameObject[] { btnBack.gameObject, btnFind.gameObject, btnSpecialFind.gameObject });
        SetBtnBack();
    }

    void Start()
    {
        // The prices on the buttons come from costLuckyDatas entries 0 and 1, the same indexes
        // BtnFind receives.
        nomalReward.setShowBtn(LuckyData.self.costLuckyDatas[0].payType, LuckyData.self.costLuckyDatas[0].costNums);
        specialReward.setShowBtn(LuckyData.self.costLuckyDatas[1].payType, LuckyData.self.costLuckyDatas[1].costNums);
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        // Adds a back action to UiMgr.PanelAction. OnDisable removes the last entry, which assumes
        // this panel's entry is the most recent one.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    void openPanel()
    {
        this.gameObject.SetActive(true);
        GetNomalLuckLimitNum();
        GetSpeicalLuckLimitNum();
        updateLimitNum();
    }
    void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// A LimitLuckNum of zero or less means no daily cap, and both labels are hidden. Otherwise
    /// each label shows the draws left; for example, a limit of 3 with 1 used shows 2.
    /// </summary>
    public void updateLimitNum()
    {
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckNomalLuckLimitNum())
                nomalLimitNum.text = "今日普通寻宝次数已达上限";
            else
                nomalLimitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - curNomalLuckLimitNum) + "次";
            nomalLimitNum.gameObject.SetActive(true);
        }
        else
        {
            nomalLimitNum.gameObject.SetActive(false);
        }

        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckSpeicalLuckLimitNum())
                specialLimitNum.text = "今日神秘夺宝次数已达上限";
            else
                specialLimitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - curSpeicalLuckLimitNum) + "次";
            specialLimitNum.gameObject.SetActive(true);
        }
        else
        {
            specialLimitNum.gameObject.SetActive(false);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnFind.gameObject)
        {
            BtnFind(0);
        }
        else if (go == btnSpecialFind.gameObject)
        {
            BtnFind(1);
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// Index 0 is the normal draw and 1 the special draw. The cap is checked before payment, so a
    /// capped draw costs nothing.
    /// </summary>
    public void BtnFind(int index)
    {
        if (index == 0)
            AldeniaManager.GetInstance.SendPageLog(false, "寻宝", "普通寻宝");
        else if (index == 1)
            AldeniaManager.GetInstance.SendPageLog(false, "夺宝", "神秘夺宝");
        if (index == 0 && CheckNomalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日普通寻宝次数已达上限");
            return;
        }
        if (index == 1 && CheckSpeicalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日神秘夺宝次数已达上限");
            return;
        }


        // The counter rises only after UseItem succeeds. The reward panel then receives findNums
        // draws.
        if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(LuckyData.self.costLuckyDatas[index].payType), LuckyData.self.costLuckyDatas[index].costNums, LogData.Get(LPayReason.GamePlay, 42, 1)))
        {
            AddLuckLimitNum(index);
            updateLimitNum();

            PanelLuckyGet.OpenPanel(index);
            PanelLuckyGet.self.getTreasureReward(LuckyData.self.costLuckyDatas[index].findNums);//1、5奖池
        }
        else
        {
            // When payment fails, a purchase prompt opens with a code chosen by pay type and draw
            // index.
            int RMB = (LuckyData.self.costLuckyDatas[index].payType == PayTypeEnum.Diamond ? 53 : 51);
            PanelRMBTips.OpenPanel(RMB, 42 + index);
        }
    }

    /// <summary>
    /// Always false when no cap is configured.
    /// </summary>
    public static bool CheckNomalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curNomalLuckLimitNum >= InitSet.self.LimitLuckNum)
            return true;
        else
            return false;
    }

    public static void AddLuckLimitNum(int index)
    {
        if (index == 0)
        {
            curNomalLuckLimitNum++;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
        }
        else
        {
            curSpeicalLuckLimitNum++;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
        }
    }

    /// <summary>
    /// Only the day of the year is compared. A missing key reads 0, which no DayOfYear value (1 to
    /// 366) equals, so the first open resets the counter to zero and saves both values.
    /// </summary>
    static void GetNomalLuckLimitNum()
    {
        curNomalLuckLimitNum = PlayerPrefs.GetInt("curNomalLuckLimitNum", 0);
        lastNomalLuckDayTm = PlayerPrefs.GetFloat("lastNomalLuckDayTm");
        if (lastNomalLuckDayTm != DateTime.Now.DayOfYear)
        {
            curNomalLuckLimitNum = 0;
            lastNomalLuckDayTm = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
            PlayerPrefs.SetFloat("lastNomalLuckDayTm", lastNomalLuckDayTm);
        }
    }

    /// <summary>
    /// Same rule as CheckNomalLuckLimitNum, applied to the special draw counter.
    /// </summary>
    public static bool CheckSpeicalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curSpeicalLuckLimitNum >= InitSet.self.LimitLuckNum)
            return true;
        else
            return false;
    }

    static void GetSpeicalLuckLimitNum()
    {
        curSpeicalLuckLimitNum = PlayerPrefs.GetInt("curSpeicalLuckLimitNum", 0);
        lastSpeicalLuckDayTm = PlayerPrefs.GetFloat("lastSpeicalLuckDayTm");
        if (lastSpeicalLuckDayTm != DateTime.Now.DayOfYear)
        {
            curSpeicalLuckLimitNum = 0;
            lastSpeicalLuckDayTm = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
            PlayerPrefs.SetFloat("lastSpeicalLuckDayTm", lastSpeicalLuckDayTm);
        }
    }
}  
#endregion
