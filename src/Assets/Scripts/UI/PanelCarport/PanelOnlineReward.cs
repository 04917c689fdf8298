/*
 * One-time online reward popup, opened from the main menu when there is no internet. Activating
 * pushes a back action and a depth entry, and deactivating pops both. Either button closes it,
 * then opens the seven-day login or, if that is not shown, PanelBanHao. The first claim adds 100
 * of item_zuan and saves the claimed flag to PlayerPrefs as "1" or "0". Later claims only show a
 * notice.
 */
using UnityEngine;

public class PanelOnlineReward : MonoBehaviour {

    public static bool hasGetOnlineReward;
	public static PanelOnlineReward self;

    void Awake()
    {
        self = this;
    }

	public static void OpenPanel()
    {
        if (self == null)
        {
            GameObject obj = Instantiate(Resources.Load("PanelOnlineReward")) as GameObject;
            obj.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
			obj.transform.GetComponent<PanelOnlineReward>().openPanel();
        }
        else
        {
            self.openPanel();
        }
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) { UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1); }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void BtnReward()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Claiming calls InitOperator with false, while the back button calls it with true after
        // closing.
        Payment.GetInstance.InitOperator(false);
        if (hasGetOnlineReward)
        {
            gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("在线奖励已领取");
            if (!PanelSevenLogin.showSevenLogin())
            {
                PanelBanHao.OpenPanel();
            }
        }
        else
        {
            hasGetOnlineReward = true;
			LItemManager.Instance.AddItem((int)LItemType.item_zuan, 100);
            saveOnlineRewardData();
            gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("领取成功");
            if (!PanelSevenLogin.showSevenLogin())
            {
                PanelBanHao.OpenPanel();
            }
        }
        
    }

    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
        if (!PanelSevenLogin.showSevenLogin())
        {
            PanelBanHao.OpenPanel();
        }
        Payment.GetInstance.InitOperator(true);
    }

    public static void saveOnlineRewardData()
    {
        PlayerPrefs.SetString("hasGetOnlineReward", hasGetOnlineReward ? "1" : "0");
    }

    public static void getOnlineRewardData()
    {
        // A missing key reads as an empty string, so the flag stays false until
        // saveOnlineRewardData has stored "1".
        hasGetOnlineReward = PlayerPrefs.GetString("hasGetOnlineReward") == "1" ? true : false;
    }
}
