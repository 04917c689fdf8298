/*
 * Holds the three settlement reward slots: 0 coin, 1 debris, 2 diamond. GetRewardData computes the
 * chapter rewards with a VIP coin bonus, writes the labels and grants the items, while
 * GetRewardDataOnEndLess only copies the endless totals into slots and labels. showDetials then
 * pops in each slot with a positive amount in turn and returns the total stagger, which callers
 * wait on.
 */
using System.Collections;
using DG.Tweening;

public class SettleReward : UnityEngine.MonoBehaviour
{
    //item 0:coin  1:debris 2:diamond
    public UnityEngine.Transform[] rewardItems;
    public UnityEngine.UI.Image[] rewardImgs;
    public UnityEngine.UI.Text[] rewardNums;
    public UnityEngine.Transform[] particles;
    /// <summary>
    /// Created in Awake with three entries, so it exists before either reward method runs; slot 1
    /// may be replaced by the object ChapterMgr returns.
    /// </summary>
    [System.NonSerialized]
    public GameItemData[] gameItems;
    void Awake()
    {
        gameItems = new GameItemData[3];
        for (int i = 0; i < gameItems.Length; i++)
        {
            gameItems[i] = new GameItemData();
        }
    }

    /// <summary>
    ///获得奖励
    /// </summary>
    public void GetRewardData()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i == 0)
            {//coin number
                gameItems[0].itemNum = ChapterMgr.self.getChapterRewardCoins(Data.self.selectChapterI);
                // The bonus percent adds 5 and 10 for the two VIP purchases: 200 coins with both
                // become 200 + 200 * 15 / 100 = 230.
                int vipRof = 0;
                if (PanelVip.beBuyVip1)
                {
                    vipRof += 5;
                }
                if (PanelVip.beBuyVip2)
                {
                    vipRof += 10;
                }
                if (vipRof != 0)
                {
                    gameItems[0].itemNum += gameItems[0].itemNum * vipRof / 100;
                }
                gameItems[0].itemEnum = ItemEnum.Coin;

            }
            else if (i == 1)
            {//debris
                gameItems[1] = ChapterMgr.self.getChapterRewardDebris(Data.self.selectChapterI);
                rewardImgs[i].sprite = Constant.getItemImg((int)gameItems[1].itemEnum);
            }
            else if (i == 2)
            {//diamond
                gameItems[2].itemNum = ChapterMgr.self.getChapterRewardDiamond(Data.self.selectChapterI);
                gameItems[2].itemEnum = ItemEnum.Diamond;
            }
            // Only positive amounts update the label and are added to the player's items.
            if (gameItems[i].itemNum > 0)
            {
                rewardNums[i].text = "x" + gameItems[i].itemNum;
                LItemManager.Instance.AddItem((int)gameItems[i].itemEnum, gameItems[i].itemNum);
            }
        }
    }

    /// <summary>
    /// 获得无限生存模式的奖励，只显示，不自动发放
    /// </summary>
    public void GetRewardDataOnEndLess()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            gameItems[i].itemNum = Data.self.endLessRewardItemData[i];
            if (Data.self.endLessRewardItemData[i] > 0)
            {
                rewardNums[i].text = "x" + Data.self.endLessRewardItemData[i];
            }
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    /// <returns>总时长</returns>
    public float showDetials()
    {
        hideTransform();
        float showTime = 0;
        // Slots with a positive amount start at 0.01 scale, each 0.15 seconds after the previous
        // one. With coin and diamond positive and no debris, they start at 0 and 0.15, and the
        // method returns 0.3.
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (gameItems[i].itemNum > 0)
            {
                rewardItems[i].gameObject.SetActive(true);
                rewardItems[i].localScale = new UnityEngine.Vector3(.01f, .01f, .01f);
                StartCoroutine(ShowInitAni(showTime, i));
                showTime += .15f;
            }
        }
        return showTime;
    }

    IEnumerator ShowInitAni(float delaytime, int index)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        particles[index].gameObject.SetActive(true);
        // Scales to 1.2 over 0.2 seconds, back to 0.9 over 0.1, then to 1 over 0.05.
        // SetUpdate(true) makes each tween ignore Unity's time scale, so it still plays when the
        // time scale is zero.
        rewardItems[index].DOScale(1.2f, .2f).OnComplete(() =>
        {
            rewardItems[index].DOScale(.9f, .1f).OnComplete(() =>
            {
                rewardItems[index].DOScale(1f, .05f).SetUpdate(true);
            }).SetUpdate(true);
        }).SetUpdate(true);
    }

    /// <summary>
    /// Hides every slot and its particle; particles shares its index with rewardItems.
    /// </summary>
    void hideTransform()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
            particles[i].gameObject.SetActive(false);
        }
    }
}
