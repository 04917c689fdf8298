/*
 * Singleton shop panel that switches among the gold, diamond and gift tabs. OpenPanel looks for an
 * existing Shop object under the UI canvas or instantiates the Shop prefab from Resources, then
 * activates it on the gold tab. While enabled, the panel registers an exit action with UiMgr and a
 * depth entry with UiDepth, and it removes both on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameShop : MonoBehaviour {

    public static PanelGameShop self;
    public GoldScrollView goldScrollView;
    public DiamondScrollView diamondScrollView;
    public GiftScrollView giftScrollView;

    
    
    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
        {
            return false;
        }
        return true;
    }
    //打开商店界面
    public static void OpenPanel()
    {
        if (self == null)
        {
            // A Shop object already under the canvas can be found here before its Awake has set
            // self, for example when it starts inactive.
            Transform tf = UiMgr.self.uiCanvas.transform.Find("Shop");
            if (tf)
            {
                self = tf.GetComponent<PanelGameShop>();
            }
        }

        if (self == null)
        {
			GameObject go = Instantiate(Resources.Load("Shop")) as GameObject;
            // Passing false for worldPositionStays keeps the prefab's own layout relative to the
            // canvas.
            go.transform.SetParent(UiMgr.self.uiCanvas.transform,false);
            go.transform.GetComponent<PanelGameShop>().openPanel();
        }
        else
        {
            self.openPanel();
        }
    }
	void Awake () {
		
		self = this;
	}

    void OnEnable()
    {

        // Pushes an exit action, and OnDisable pops the last entry, so pushes and pops must stay
        // paired in order with other panels.
        UiMgr.self.PanelAction.Add(() => { exitPanel(); });

        UiDepth.self.SetPanelDepthOrder(gameObject);

    }
    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }
    public void openPanel()
    {
        
        this.gameObject.SetActive(true);
        ShowViewIndex(0);
    }


	public void exitPanel()
	{
		this.gameObject.SetActive (false);
    }


    public void BtnBack()
    {
		// Sends a page log naming whichever selection screen is active underneath, then closes the
		// panel.
		if (PanelSelectTank.bePanelActive ()) {
			AldeniaManager.GetInstance.SendPageLog (false, "返回按钮", "熊大坦克选择界面");
		} else if (PanelSelectPlane.bePanelActive ()) {
			AldeniaManager.GetInstance.SendPageLog (false, "返回按钮", "熊二飞机选择界面");
		} else if (PanelSelectChapter.bePanelActive ()) {
			AldeniaManager.GetInstance.SendPageLog (false, "返回按钮", "关卡界面");
		}
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		exitPanel ();
	}

	public void BtnGold()
    {
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		ShowViewIndex(0);
	}

	public void BtnDiamond()
    {
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(1);
    }

	public void BtnGift()
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(2);
    }

    public void ShowViewIndex(int index)
    {
        // All three tabs are turned off first; any index other than 0 or 1 opens the gift tab.
        goldScrollView.gameObject.SetActive(false);
        diamondScrollView.gameObject.SetActive(false);
        giftScrollView.gameObject.SetActive(false);

        if (index == 0)
        {
            goldScrollView.gameObject.SetActive(true);
        }
        else if(index == 1)
        {
            diamondScrollView.gameObject.SetActive(true);
        }
        else
        {
            giftScrollView.gameObject.SetActive(true);
        }
    }

}
