/*
 * Confirmation dialog for leaving a level; both buttons share one click handler that plays the
 * back sound. Back only closes the dialog. OK closes it and the pause panel and unpauses. In
 * endless mode it then restores full background and speech volume when
 * SoundEffectMgr.self.beAllSoundPlay is set and opens the endless settle panel; otherwise it
 * returns through GamePanel.self.GoBackCapter.
 */
using UnityEngine;
using UnityEngine.UI;


public class BackMainMenuTip : MonoBehaviour {

    public Button btnBack;
    public Button btnOK;

    public void Awake() {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnOK.gameObject).onClick = OnButtonClick;
    }

    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        }
        else if (go == btnOK.gameObject) {
            BtnOK();
        }
    }
    void BtnBack() {
        this.gameObject.SetActive(false);
    }
    void BtnOK() {
        GamePanel.self.stopPanel.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        if (Data.self.endlessMode) {
            if (SoundEffectMgr.self.beAllSoundPlay) {
                SoundEffectMgr.self.SetBgAudioVolume(1);
                SoundEffectMgr.self.SetSpeakAudioVolume(1);
            }
            PanelEndLessSettle.OpenPanel();
        }
        else {
            GamePanel.self.GoBackCapter();
        }

    }
}
