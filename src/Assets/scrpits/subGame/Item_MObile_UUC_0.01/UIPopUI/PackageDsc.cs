/*
 * Shows a text popup describing the monthly gift, opened through the static OpenPanel, which
 * caches the component from UiMgr.self.GetPanel. Enabling pushes a close action onto
 * UiMgr.self.PanelAction and sets the panel's depth. Disabling pops that action, removes the depth
 * entry and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageDsc : MonoBehaviour {
    public const string panelName = "PackageDsc";
    public static PackageDsc self;

    public Text content;
    [Multiline]public string contentStr;
    [Multiline]public string contentStrLT;

    public GameObject btnBack;

    public static void OpenPanel(string dsc) {
        if (self == null) {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp) {
                self = temp.GetComponent<PackageDsc>();
            }
        }
        self.openPanel(dsc);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack).onClick = OnButtonClick;
    }

    void OnEnable() {
        UiMgr.self.PanelAction.Add(() => { 
            exitPanel();
        });
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }

    void OnDisable() {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        DestroyObject(gameObject);
        // Clearing self makes the next OpenPanel fetch a new panel instead of using the destroyed
        // one.
        self = null;
    }

    public void openPanel(string dsc) {
        gameObject.SetActive(true);
        // For T_BS the fixed contentStrLT is shown and dsc is ignored. Otherwise contentStr is
        // formatted with dsc as {0}, the coin, diamond and strength first-day amounts as {1} to
        // {3}, the other-day amounts as {4} to {6}, and InitSet.self.money as {7}.
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.T_BS) {
            content.text = contentStrLT;
        } else {
            content.text = string.Format(contentStr, dsc, InitSet.self.coin.firstDayNum, InitSet.self.diamond.firstDayNum, InitSet.self.strength.firstDayNum, InitSet.self.coin.otherDayNum, InitSet.self.diamond.otherDayNum, InitSet.self.strength.otherDayNum, InitSet.self.money);
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack) {
            exitPanel();
        }
    }
}
