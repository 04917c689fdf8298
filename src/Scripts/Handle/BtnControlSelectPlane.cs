/*
 * Routes clicks from the plane-selection screen's buttons to PanelSelectPlane or its
 * planeBtnContrl. Start binds one handler to all ten buttons, and OnEnable shows or hides the
 * treasure button each time the screen activates. OnButtonClick ignores input while the panel's
 * canClick is false, then compares the clicked GameObject against each button in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectPlane : MonoBehaviour
{
	public PanelSelectPlane panelSelectPlane;

	public Button btnBack;

	public Button btnStart;

	public Button btnLeft;

	public Button btnRight;

	public Button btnFindTreasure;

	public Button btnVip;

	public Button btnUnLock;

	public Button btnRepair;

	public Button btnUpgrade;

	public Button btnMaxLevel;

	private void Start()
	{
		// Because onClick is assigned with = rather than added to, each button has just this
		// handler, and the GameObject passed in is the only way to tell the buttons apart.
		EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnFindTreasure.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnUpgrade.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnMaxLevel.gameObject).onClick = OnButtonClick;
	}

	/// <summary>
	/// This runs on every activation, so the treasure button follows the current
	/// InitSet.self.BeDisappearLottery value: true hides it and false shows it.
	/// </summary>
	private void OnEnable()
	{
		if (btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.gameObject.SetActive(false);
		}
		else if (btnFindTreasure)
		{
			btnFindTreasure.gameObject.SetActive(true);
		}
	}

	private void OnButtonClick(GameObject go)
	{
		if (!panelSelectPlane.canClick)
		{
			return;
		}
		// Start plays the click effect and returns before the shared back-sound line, so it is the
		// one button here with its own sound.
		if (go == btnStart.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
			panelSelectPlane.BtnStart(true);
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject)
		{
			panelSelectPlane.BtnBack();
		}
		else if (go == btnLeft.gameObject)
		{
			panelSelectPlane.BtnLeft();
		}
		else if (go == btnRight.gameObject)
		{
			panelSelectPlane.BtnRight();
		}
		else if (go == btnFindTreasure.gameObject)
		{
			panelSelectPlane.BtnFindTreasure();
		}
		else if (go == btnUnLock.gameObject)
		{
			panelSelectPlane.planeBtnContrl.BtnUnLock();
		}
		else if (go == btnRepair.gameObject)
		{
			panelSelectPlane.planeBtnContrl.BtnRepair();
		}
		else if (go == btnUpgrade.gameObject)
		{
			panelSelectPlane.planeBtnContrl.BtnLoadProperty();
		}
		else if (go == btnVip.gameObject)
		{
			panelSelectPlane.BtnVip();
		}
		else if ((bool)(go = btnMaxLevel.gameObject))
		{
			panelSelectPlane.planeBtnContrl.BtnMaxLevel();
		}
	}
}
