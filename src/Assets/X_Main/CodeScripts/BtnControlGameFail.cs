/*
 * Routes clicks from the game-fail panel's five buttons to PanelGameFail. A single handler
 * registered in Start compares the clicked GameObject with each button. It forwards Unlock,
 * Level-up and Repair to settleBtnContrl, and Next and VIP to the panel itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlGameFail : MonoBehaviour
{
    public PanelGameFail panelGameFail;

    public Button btnUnLock;

    public Button btnUpLV;

    public Button btnRepair;

    public Button btnNext;

    public Button btnVip;

    private void Start()
    {
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLV.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
    }

    private void OnButtonClick(GameObject go)
    {
        // Unlike the success and endless handlers, there is no canClick check here, so the sound
        // and the action run on every press.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnNext.gameObject)
        {
            panelGameFail.BtnBack();
        }
        else if (go == btnUnLock.gameObject)
        {
            panelGameFail.settleBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV.gameObject)
        {
            panelGameFail.settleBtnContrl.BtnUpdateLv();
        }
        else if (go == btnRepair.gameObject)
        {
            panelGameFail.settleBtnContrl.BtnRepair();
        }
        else if (go == btnVip.gameObject)
        {
            panelGameFail.BtnVip();
        }
    }
}
