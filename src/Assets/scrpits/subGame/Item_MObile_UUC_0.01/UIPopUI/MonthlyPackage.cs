/*
 * Shows a monthly-gift popup whose price, totals and description come from InitSet.self and whose
 * layout follows LMonthGiftManager state. The static OpenPanel looks the panel up through
 * UiMgr.self.GetPanel and caches the component in self. It then calls openPanel, which activates
 * the panel and refreshes the buttons and details. While enabled, the panel pushes a close action
 * onto UiMgr.self.PanelAction and registers its depth with UiDepth. Disabling pops the last
 * action, removes the depth entry and destroys the object, so each open builds a fresh instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MonthlyPackage : MonoBehaviour {
    public const string panelName = "MonthlyPackage";
    public static MonthlyPackage self;

    public Text title;
    public Text coinNum;
    public Text diamondNum;
    public Text strengthNum;
    public Text diamondNumLT;
    public Text dsc;
    public string dscFormat;
    public string dscFormatLT;
    public Text yuanjia;
    public Text xianjia;

    public RawImage bg;
    public Texture[] bgTexture;
    
    public GameObject btnDsc;

    public GameObject btnBack;
    public GameObject btnBuy;
    public GameObject btnGet;
    public GameObject btnAlreadyGet;

    System.Action successAction;

    /// <summary>
    /// True only while a cached instance exists and its GameObject is active; OnDisable clears
    /// self, so a closed panel reports false.
    /// </summary>
    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel(System.Action successAction = null) {
        if (self == null) {
            Transform temp = UiMgr.self.GetPanel(panelName);
            if (temp) {
                self = temp.GetComponent<MonthlyPackage>();
            }
        }
        self.openPanel(successAction);
    }

    void Awake() {
        EventTriggerListener.Get(btnBack).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy).onClick = OnButtonClick;
        EventTriggerListener.Get(btnGet).onClick = OnButtonClick;
        EventTriggerListener.Get(btnAlreadyGet).onClick = OnButtonClick;
    }

    void OnEnable() {
        // Pushed here and popped in OnDisable by removing the last entry, so panel opens and
        // closes must nest like a stack for each panel to remove its own close action.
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
        // Because the object is destroyed on disable, the next OpenPanel gets a new object from
        // GetPanel; clearing self lets that static lookup run again.
        DestroyObject(gameObject);
        self = null;
    }

    public void openPanel(System.Action successAction = null) {
        gameObject.SetActive(true);
        this.successAction = successAction;

        ShowBtn();
        ShowDetails();
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack) {
            exitPanel();
        } else if (go == btnGet || go == btnAlreadyGet || go == btnBuy) {
            // The buy, get and already-get buttons all hand off to the same LMonthGiftManager
            // handler; only back is handled locally.
            LMonthGiftManager.OnBuyMonthGiftButtonClick();
        }
    }

    public void ShowBtn() {
        // All three action buttons are hidden first, then at most one is shown: Sale shows buy,
        // Activatted shows get, Renew shows already-get, and any other status leaves none visible.
        btnBuy.SetActive(false);
        btnGet.SetActive(false);
        btnAlreadyGet.SetActive(false);
        if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.Sale) {
            btnBuy.SetActive(true);
        } else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.Activatted) {
            btnGet.SetActive(true);
        } else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.Renew) {
            btnAlreadyGet.SetActive(true);
        }
    }

    public void ShowDetails() {
        title.text = InitSet.self.title;
        // Totals are shown as "X" followed by the number, e.g. a coinTotal of 300 displays X300.
        coinNum.text = string.Format("X{0}", InitSet.self.coinTotal);

        yuanjia.text = string.Format("{0}元/月", InitSet.self.yuanjia);
        xianjia.text = string.Format("{0}元/月", InitSet.self.xianjia);
        
        // T_BS uses bgTexture[1], the four-argument dscFormatLT (coin and diamond, first day then
        // other days) and only diamondNumLT. Every other type uses bgTexture[0], the six-argument
        // dscFormat that adds strength, and the diamond and strength totals. bgTexture therefore
        // needs at least two entries. A format string with more placeholders than the arguments
        // passed makes string.Format throw FormatException.
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.T_BS) {
            bg.texture = bgTexture[1];
            dsc.text = string.Format(dscFormatLT, InitSet.self.coin.firstDayNum, InitSet.self.diamond.firstDayNum, InitSet.self.coin.otherDayNum, InitSet.self.diamond.otherDayNum);
            diamondNumLT.gameObject.SetActive(true);
            diamondNumLT.text = string.Format("X{0}", InitSet.self.diamondTotal);

            diamondNum.gameObject.SetActive(false);
            strengthNum.gameObject.SetActive(false);

            btnDsc.gameObject.SetActive(true);
        }
        else {
            bg.texture = bgTexture[0];
            dsc.text = string.Format(dscFormat, InitSet.self.coin.firstDayNum, InitSet.self.diamond.firstDayNum, InitSet.self.strength.firstDayNum, InitSet.self.coin.otherDayNum, InitSet.self.diamond.otherDayNum, InitSet.self.strength.otherDayNum);
            diamondNum.gameObject.SetActive(true);
            strengthNum.gameObject.SetActive(true);
            diamondNum.text = string.Format("X{0}", InitSet.self.diamondTotal);
            strengthNum.text = string.Format("X{0}", InitSet.self.strengthTotal);

            diamondNumLT.gameObject.SetActive(false);

            btnDsc.gameObject.SetActive(false);
        }
    }
}
