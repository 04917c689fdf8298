/*
 * Singleton panel that opens only when AldeniaManager reports it should be shown. Enabling
 * registers a close action and a depth order. Disabling undoes both, destroys the panel's
 * GameObject and clears self, so the next OpenPanel looks the panel up again through
 * UiMgr.GetPanel.
 */
using UnityEngine;
using UnityEngine.UI;

//版号页面
public class PanelBanHao : MonoBehaviour {

    public const string panelName = "PanelBanHao";

    public static PanelBanHao self;

    public GameObject btnBack;


    public static void OpenPanel()
    {
        if(!AldeniaManager.GetInstance.GetIsShowBanHao())
            return;

        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelBanHao>();
            }
        }

        self.openPanel();
    }

    void Awake()
    {
        // The back button is the only control; its clicks go through OnButtonClick, which plays
        // the back sound first.
        EventTriggerListener.Get(this.btnBack.gameObject).onClick = OnButtonClick;
    }
    
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            this.BtnBack();
        });

        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);

        }

        // Closing is permanent for this instance; self is cleared so a reference to the destroyed
        // object is not reused.
        GameObject.DestroyObject(this.gameObject);

        self = null;
    }

    public void openPanel()
    {
        this.gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == this.btnBack.gameObject)
        {
            BtnBack();
        }
    }

    public void BtnBack()
    {
        this.exitPanel();
    }
}
