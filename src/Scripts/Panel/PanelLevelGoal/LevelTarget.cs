/*
 * Fills the level-goal panel's target line and reward icons for the chapter in
 * Data.self.selectChapterI. showDetials builds the goal text from that chapter's ChapterMgr
 * controller, choosing which count to show by chapter type. It then shows or hides the debris,
 * coin and diamond icons according to whether ChapterMgr reports a positive reward for each.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTarget : MonoBehaviour {
    #region 成员
    public  Text       targetTX;

    public Transform    rewardDiamondTF;
    public Transform    rewardCoinsTF;

    public Transform    rewardDebrisTF;
    public Image        rewardDebrisImg;
    #endregion

    #region 其他方法
    /// <summary>
    /// 弹出详细数据显示
    /// </summary>
    public void showDetials()
    {
        showLevelTarget();
        showChapterReward();
    }
    #endregion

    #region 关卡时间目标显示
    void showLevelTarget()
    {
        // Looked up by Data.self.selectChapterI, not by the id passed to PanelLevelGoal.openPanel.
        var contrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        // Each type uses its own count field. Reach_End and FlyDistance show the same text, and a
        // type not listed leaves the previous text in place.
        switch (contrl.chapterType)
        {
            case ChapterTargetType.Resuce_Animal_Mode:
                targetTX.text = "击败" + contrl.resuceAnimalModeNums + "波病毒怪";
                break;
            case ChapterTargetType.Resuce_Animal:
                targetTX.text = "击败" + contrl.resuceAnimalNum + "只病毒怪";
                break;
            case ChapterTargetType.Resuce_Boss:
                targetTX.text = "击败" + Constant.self.GetBossName(contrl.bossEnum);
                break;
            case ChapterTargetType.Limit_Time:
                targetTX.text = "坚守阵地" + contrl.limitTime + "秒";
                break;
            case ChapterTargetType.Reach_End:
                targetTX.text = "抵达终点";
                break;
            case ChapterTargetType.FlyDistance:
                targetTX.text = "抵达终点";
                break;
            case ChapterTargetType.SmashCage:
                targetTX.text = "拯救" + contrl.smashCageNum + "只小动物";
                break;
        }
    }
    #endregion

    #region 关卡奖励弹出显示
    void showChapterReward()
    {
        GameItemData rewardDebirs = ChapterMgr.self.getChapterRewardDebris(Data.self.selectChapterI);
        if (rewardDebirs.itemNum > 0)
        {
            rewardDebrisTF.gameObject.SetActive(true);
            // Only the item's icon is shown, taken from its itemEnum; the count is not written.
            rewardDebrisImg.sprite = Constant.getItemImg((int)rewardDebirs.itemEnum);
        }
        else
        {
            rewardDebrisTF.gameObject.SetActive(false);
        }

        int Coins = ChapterMgr.self.getChapterRewardCoins(Data.self.selectChapterI);
        // Coins and diamonds only toggle their icons, and a value of zero or less hides them.
        if (Coins > 0)
        {
            rewardCoinsTF.gameObject.SetActive(true);
        }
        else
        {
            rewardCoinsTF.gameObject.SetActive(false);
        }

        int Diamond = ChapterMgr.self.getChapterRewardDiamond(Data.self.selectChapterI);
        if (Diamond > 0)
        {
            rewardDiamondTF.gameObject.SetActive(true);
        }
        else
        {
            rewardDiamondTF.gameObject.SetActive(false);
        }
    }
    #endregion
}
