/*
 * Panel that offers to refill energy to the cap by spending item 1, at HEART_COST_NUM per point.
 * OpenPanel finds or creates the panel under the UI canvas and enables it. Enabling pushes a back
 * action onto UiMgr.PanelAction and registers a depth entry; disabling removes both. The buy
 * button spends item 1, adds the energy through EnargyMgr and saves, or opens PanelRMBTips when
 * the spend fails.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买体力界面
/// </summary>
public class PanelHeartTips : MonoBehaviour
{
    public const string panelName = "PanelheartTips";
    public static PanelHeartTips self;

    //设置体力购买价格
    public int HEART_COST_NUM;

    /// <summary>
    /// 花费金额提示语
    /// </summary>
    public Text tipWord;
    /// <summary>
    /// 购买体力数值
    /// </summary>
    public SpriteNumber buyHeartNums;
    /// <summary>
    /// 花费钻石数值
    /// </summary>
    public SpriteNumber costDiamondNums;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button btnBack;
    /// <summary>
    /// 花费钻石购买体力按钮
    /// </summary>
    public Button btnBuy;

    private int heartnum = 0;

    public static void OpenPanel()
    {
        // The instance is cached after the first lookup, so later calls skip the canvas search.
        if (self == null)
        {
            Transform ob = UiMgr.self.GetPanel(panelName);
            if (ob)
            {
                self = ob.GetComponent<PanelHeartTips>();
            }
        }
        self.openPanel();
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(delegate ()
        {
            // Registered as the top back action, so Escape in UiMgr closes this panel.
            exitPanel();
        });
        showDetials();
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            // Removes the last entry, on the assumption that this panel's action is still on top
            // of the stack.
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();
    }


    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void showDetials()
    {
        tipWord.text = "购买1体力需要" + HEART_COST_NUM + "钻石";
        // The amount offered is the gap to the cap. For example, with MAX_NUM at 5 and 2 held, it
        // offers 3 and costs 3 times HEART_COST_NUM.
        heartnum = EnargyMgr.self.MAX_NUM - LItemManager.Instance.GetItem(3).Count;

        buyHeartNums.setNumber(heartnum);
        costDiamondNums.setNumber(heartnum * HEART_COST_NUM);
    }

    void OnButtonClick(GameObject go)
    {
        // The back sound plays for both buttons.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
        {
            BtnBuy();
        }
    }

    public void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        // heartnum is the value computed when the panel was enabled, not recomputed at purchase
        // time.
        if (LItemManager.Instance.UseItem(1, heartnum * HEART_COST_NUM, LogData.Get(LPayReason.GetItem, 3, 1, -1)))
        {
            EnargyMgr.self.AddEnargy(heartnum);
            Data.self.SetSaveData();
            exitPanel();
            return;
        }
        PanelRMBTips.OpenPanel(53, 3, null);
    }

}
