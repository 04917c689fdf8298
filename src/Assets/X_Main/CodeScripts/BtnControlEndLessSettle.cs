/*
 * Dispatches clicks from five endless-mode settle buttons. Start points each button's
 * EventTriggerListener onClick at one shared handler. The handler identifies the pressed button by
 * comparing GameObjects, then forwards Next and Back to PanelEndLessSettle and Unlock, Level-up
 * and Repair to that panel's settleBtnContrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlEndLessSettle : MonoBehaviour
{
    public PanelEndLessSettle panelEndLessSettle;

    public Button btnUnLock;

    public Button btnUpLV;

    public Button btnRepair;

    public Button btnNext;

    public Button btnBack;

    private void Start()
    {
        // Assigning onClick with = replaces any handler already on that listener rather than
        // adding another one.
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLV.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnNext.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
    }

    private void OnButtonClick(GameObject go)
    {
        // While the panel's canClick flag is false the click is dropped entirely, so neither the
        // sound nor the action runs.
        if (panelEndLessSettle.canClick)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnNext.gameObject)
            {
                panelEndLessSettle.BtnNext();
            }
            else if (go == btnBack.gameObject)
            {
                panelEndLessSettle.BtnBack();
            }
            else if (go == btnUnLock.gameObject)
            {
                panelEndLessSettle.settleBtnContrl.BtnUnLock();
            }
            else if (go == btnUpLV.gameObject)
            {
                panelEndLessSettle.settleBtnContrl.BtnUpdateLv();
            }
            else if (go == btnRepair.gameObject)
            {
                panelEndLessSettle.settleBtnContrl.BtnRepair();
            }
        }
    }
}
