/*
 * Shows a short reward popup. OpenPanel finds the panel by name through UiMgr on first use and
 * activates it, and SetRewardItem fills the icon and count. Each enable registers depth order,
 * hides the reward animation, shows it after rewardGetAniDelay and closes the panel after 2
 * seconds, both timed through Data.self.GameDelayTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelLotteryGet : MonoBehaviour {
    
    public static PanelLotteryGet self;         //静态本物体
    public static string panelName = "PanelLotteryGet";
    
    public Image rewardItemIMG;                 //奖励物品-图标
    public Text rewardNumTX;                    //奖励物品-数量
    public GameObject rewardGetAni;
    public float rewardGetAniDelay;


    /* 判断UI物体是否->可见
	 */
    public static bool bePanelActive()
    {
        if (PanelLotteryGet.self == null || !PanelLotteryGet.self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /* 打开UI
	 */
    public static void OpenPanel()
    {
        if (PanelLotteryGet.self == null)
        {
            Transform tf = UiMgr.self.GetPanel(PanelLotteryGet.panelName);
            if (tf)
            {
                // Awake does not run while the panel is inactive, so self is taken from the found
                // panel here instead.
                PanelLotteryGet.self = tf.GetComponent<PanelLotteryGet>();
            }
        }
        PanelLotteryGet.self.gameObject.SetActive(true);
    }


    //设置奖励物品显示
    public void SetRewardItem(ItemEnum rewardI, int rewardN)
    {
        if (this.rewardItemIMG)
        {
            this.rewardItemIMG.sprite = Constant.getItemImg((int)rewardI);
        }
        if (this.rewardNumTX)
        {
            // A count of 5 is shown as "X5".
            this.rewardNumTX.text = "X" + rewardN;
        }
    }

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);

        StartCoroutine(DelayShow());
        // Hidden first so the get animation replays on every open.
        this.rewardGetAni.SetActive(false);
        StartCoroutine(DelayGetAni());
    }
    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }

    //延迟退出
    IEnumerator DelayShow()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(2f));
        // Deactivating also stops DelayGetAni, so a rewardGetAniDelay of 2 seconds or more means
        // the animation never shows.
        this.gameObject.SetActive(false);
    }

    //获取获得奖励动画-延迟
    IEnumerator DelayGetAni()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(rewardGetAniDelay));
        this.rewardGetAni.SetActive(true);
    }
    
}
