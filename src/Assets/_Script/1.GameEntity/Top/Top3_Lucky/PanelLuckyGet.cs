/*
 * Draws, grants and displays treasure-hunt rewards. openPanel stores the pool index and hides
 * every reward slot. getTreasureReward then makes findNums weighted draws from the chosen
 * LuckyData pool, adds every fixed reward, grants each one, and fills the slots in order. Role
 * rewards go through GameDataSave.BuyRole, and roles already owned are left out of the draw; other
 * items are added to the inventory by count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 寻宝所得：PanelLucky 付费后打开，按 LuckyData 的奖池抽奖、发放并显示。
/// 普通寻宝（0）抽 nomalRewardDatas，神秘夺宝（1）抽 specialRewardDatas，按 percent 权重抽 findNums 次；
/// fixRewardDatas 每次寻宝都给。
/// </summary>
public class PanelLuckyGet : MonoBehaviour
{
    public const string panelName = "PanelLuckyGet";

    public static PanelLuckyGet self;

    public Button btnBack;

    public Image[] rewardIMGs;      //奖励物品-图标

    public Text[] rewardNumTXs;     //奖励物品-数量

    int luckyIndex;                 //0 普通寻宝 1 神秘夺宝

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(int index)
    {
        if (self == null)
        {
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran)
            {
                self = tran.GetComponent<PanelLuckyGet>();
            }
        }
        self.openPanel(index);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        // Registers a back action on enable, and OnDisable removes the newest entry, so opens and
        // closes must stay paired.
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();
    }

    public void openPanel(int index)
    {
        luckyIndex = index;
        this.gameObject.SetActive(true);
        // Slots stay hidden until getTreasureReward fills them, so icons from an earlier draw do
        // not show.
        for (int i = 0; i < rewardIMGs.Length; i++)
        {
            rewardIMGs[i].gameObject.SetActive(false);
        }
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
    }

    public void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// 抽 findNums 次奖，加上固定奖励，发放并显示
    /// </summary>
    public void getTreasureReward(int findNums)
    {
        // Any index other than 0 draws from the special pool.
        List<RewardDatas> pool = luckyIndex == 0 ? LuckyData.self.nomalRewardDatas : LuckyData.self.specialRewardDatas;
        List<RewardDatas> rewards = new List<RewardDatas>();
        for (int i = 0; i < findNums; i++)
        {
            // Each reward is granted before the next draw, so later draws check ownership after
            // it.
            RewardDatas reward = RandomReward(pool);
            if (reward != null)
            {
                GiveReward(reward);
                rewards.Add(reward);
            }
        }
        for (int i = 0; i < LuckyData.self.fixRewardDatas.Count; i++)
        {
            GiveReward(LuckyData.self.fixRewardDatas[i]);
            rewards.Add(LuckyData.self.fixRewardDatas[i]);
        }

        // Only as many rewards as there are slots are shown, but the extra rewards are still
        // granted.
        for (int i = 0; i < rewardIMGs.Length && i < rewards.Count; i++)
        {
            rewardIMGs[i].sprite = Constant.getItemImg((int)rewards[i].getItemId);
            rewardNumTXs[i].text = "X" + rewards[i].rewardNums;
            rewardIMGs[i].gameObject.SetActive(true);
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);
        Data.self.ShowUpdateUI();
    }

    //按 percent 权重抽一个（已拥有的角色不再抽）
    RewardDatas RandomReward(List<RewardDatas> pool)
    {
        int sum = 0;
        for (int i = 0; i < pool.Count; i++)
        {
            if (CanGet(pool[i]))
            {
                sum += pool[i].percent;
            }
        }
        // The sum counts only drawable entries. With weights 10 and 30 and the first role owned,
        // the sum is 30 and every roll lands on the second entry. A sum of 0 makes
        // Random.Range(0,0) return 0, nothing matches, and the method returns null.
        int random = Random.Range(0, sum);
        for (int i = 0; i < pool.Count; i++)
        {
            if (CanGet(pool[i]))
            {
                if (random < pool[i].percent)
                {
                    return pool[i];
                }
                random -= pool[i].percent;
            }
        }
        return null;
    }

    bool CanGet(RewardDatas reward)
    {
        Role role = ItemID.GetRole((int)reward.getItemId);
        // Items that are not roles, with roleI below 0, can always be drawn.
        return role.roleI < 0 || !GameDataSave.BeHas(role.roleType, role.roleI);
    }

    void GiveReward(RewardDatas reward)
    {
        Role role = ItemID.GetRole((int)reward.getItemId);
        // A role reward unlocks the role and ignores rewardNums; any other item adds rewardNums of
        // that item.
        if (role.roleI >= 0)
        {
            GameDataSave.BuyRole(role.roleType, role.roleI);
        }
        else
        {
            LItemManager.Instance.AddItem((int)reward.getItemId, reward.rewardNums);
        }
    }
}
