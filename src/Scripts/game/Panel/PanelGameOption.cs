/*
 * Shows the options panel with music toggle, help, about and more-games buttons. OpenPanel
 * instantiates the prefab from Resources when no instance exists; Awake then sets self. OnDisable
 * destroys the object and clears self, so every close discards the panel and the next open loads a
 * fresh copy. While enabled, an exit action sits on UiMgr.PanelAction and the panel holds a depth
 * slot.
 */
using UnityEngine;
using LSDK;

public class PanelGameOption : MonoBehaviour {

    public static PanelGameOption self = null;

    public Transform panelOptoin;

    public PanelGameAbout panelAbout;

    public PanelGameHelp panelHelp;


    public Transform btnMore;
    public Transform musicOn;
    public Transform musicOff;

    public static void OpenPanel() {
        if (self == null) {
            // worldPositionStays is false, so the prefab keeps its own layout under the UI canvas.
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("PanelGameOption")) as GameObject;
            go.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            go.transform.GetComponent<PanelGameOption>().openPanel();
        } else {
            self.openPanel();
        }
    }

    void Awake() {
        self = this;
    }

    void OnEnable() {
        UiMgr.self.PanelAction.Add(()=>{ exitPanel(); });

        // The icon state here comes from background volume, with zero meaning off.
        musicOn.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? false : true);
        musicOff.gameObject.SetActive(SoundEffectMgr.self.bgAS.volume == 0 ? true : false);


        // The more-games button appears only when the payment SDK reports other games to show.
        btnMore.gameObject.SetActive(LSDK.Payment.GetInstance.HaveMoreGame() ? true : false);

        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }

    void OnDisable() {
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();
        // Since disabling destroys the panel, exitPanel effectively frees it; self is cleared so
        // OpenPanel creates a new one.
        Destroy(this.gameObject);
        self = null;
    }

    public void openPanel() {
        this.gameObject.SetActive(true);
    }

    public void exitPanel() {
        this.gameObject.SetActive(false);
    }

    public void BtnBack() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }

    /// <summary>
    /// Turning sound back on also restarts the menu music. Afterwards the icons follow
    /// beAllSoundPlay instead of volume.
    /// </summary>
    public void BtnMusic() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (SoundEffectMgr.self.beAllSoundPlay) {
            SoundEffectMgr.self.SetAllSoundStop();
        } else {
            SoundEffectMgr.self.SetAllSoundPlay();
            SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        }
        musicOn.gameObject.SetActive(SoundEffectMgr.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundEffectMgr.self.beAllSoundPlay);
    }

    public void BtnHelp() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        panelHelp.openPanel();
    }

    public void BtnAbout() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back); 
        panelAbout.openPanel();
    }

    public void BtnMore() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        LSDK.Payment.GetInstance.ShowMoreGame();
    }
}
