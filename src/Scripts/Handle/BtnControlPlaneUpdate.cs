/*
 * Routes clicks from the plane-upgrade screen's six buttons to PanelPlaneUpdate and its
 * planeBtnContrl. Start gives every button one shared handler. OnButtonClick drops all clicks
 * while the panel's canClick flag is false, which it is during the panel's intro and role-swap
 * animations. Otherwise it tells the buttons apart by their GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlPlaneUpdate : MonoBehaviour
{
	public PanelPlaneUpdate panelPlaneUpdate;

	public Button btnBack;

	public Button btnLeft;

	public Button btnRight;

	public Button btnUnLock;

	public Button btnUpLv;

	public Button btnMaxLevel;

	private void Start()
	{
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnMaxLevel.gameObject).onClick = OnButtonClick;
	}

	/// <summary>
	/// Back returns early, so it skips the sound line and the dispatch chain below; every other
	/// button plays the same back effect before it is matched.
	/// </summary>
	private void OnButtonClick(GameObject go)
	{
		if (!panelPlaneUpdate.canClick)
		{
			return;
		}
		if (go == btnBack.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			panelPlaneUpdate.BtnBack();
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnLeft.gameObject)
		{
			panelPlaneUpdate.BtnLeft();
		}
		else if (go == btnRight.gameObject)
		{
			panelPlaneUpdate.BtnRight();
		}
		else if (go == btnUnLock.gameObject)
		{
			panelPlaneUpdate.planeBtnContrl.BtnUnLock();
		}
		else if (go == btnUpLv.gameObject)
		{
			panelPlaneUpdate.planeBtnContrl.BtnUpdateLV();
		}
		else if (go == btnMaxLevel.gameObject)
		{
			panelPlaneUpdate.planeBtnContrl.BtnMaxLevel();
		}
	}
}
