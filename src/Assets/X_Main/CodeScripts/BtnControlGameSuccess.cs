/*
 * Forwards clicks from the game-success panel's four buttons to PanelGameSuccess. Start registers
 * one handler for all of them, and it matches the clicked GameObject to send Next to the panel and
 * Unlock, Level-up and Repair to its settleBtnContrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlGameSuccess : MonoBehaviour
{
    public PanelGameSuccess panelGameSuccess;

    public Button btnUnLock;

    public Button btnUpLV;

    public Button btnRepair;

    public Button btnNext;

    private void Start()
    {
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLV.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
    }

    private void OnButtonClick(GameObject go)
    {
        // While canClick is false the click is discarded before the sound plays, so nothing
        // happens at all.
        if (panelGameSuccess.canClick)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnNext.gameObject)
            {
                panelGameSuccess.BtnNext();
            }
            else if (go == btnUnLock.gameObject)
            {
                panelGameSuccess.settleBtnContrl.BtnUnLock();
            }
            else if (go == btnUpLV.gameObject)
            {
                panelGameSuccess.settleBtnContrl.BtnUpdateLv();
            }
            else if (go == btnRepair.gameObject)
            {
                panelGameSuccess.settleBtnContrl.BtnRepair();
            }
        }
    }
}
