/*
 * Routes clicks from the upgrade panel's six buttons to panelTankUpdate or to its tanksBtnCntrl.
 * Start binds every button to the single OnButtonClick handler, which picks the action by
 * comparing the clicked GameObject with each button's object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlTankUpdate : MonoBehaviour
{
	public PanelTankUpdate panelTankUpdate;
	public Button btnBack;
	public Button btnLeft;
	public Button btnRight;

	public Button btnUnLock;
	public Button btnUpLv;
	public Button btnMaxLevel;


	void Start ()
	{
		EventTriggerListener.Get (btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRight.gameObject).onClick = OnButtonClick;

		EventTriggerListener.Get (btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnUpLv.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnMaxLevel.gameObject).onClick = OnButtonClick;
	}


	/// <summary>
	/// Does nothing while panelTankUpdate.canClick is false. The back button returns right after
	/// its own call. Every other button shares the sound call before the branch, so an unmatched
	/// object still plays the sound.
	/// </summary>
	void OnButtonClick (GameObject go)
	{
		if (!panelTankUpdate.canClick) {
			return;
		}
		if (go == btnBack.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
			panelTankUpdate.BtnBack ();
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		if (go == btnLeft.gameObject) {
			panelTankUpdate.BtnLeft ();
		} else if (go == btnRight.gameObject) {
			panelTankUpdate.BtnRight ();
		} else if (go == btnUnLock.gameObject) {
			panelTankUpdate.tanksBtnCntrl.BtnUnLock ();
		} else if (go == btnUpLv.gameObject) {

			panelTankUpdate.tanksBtnCntrl.BtnUpdateLV ();
		} else if (go == btnMaxLevel.gameObject) {
			panelTankUpdate.tanksBtnCntrl.BtnMaxLv ();
		}
	}
}
