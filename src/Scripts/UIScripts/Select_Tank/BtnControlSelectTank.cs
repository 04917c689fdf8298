/*
 * Binds the select-tank panel's buttons to one click handler. The handler forwards each button to
 * panelSelectTank or its tanksBtnContrl, while the monthly button opens MonthlyPackage directly.
 * OnEnable hides the treasure button when InitSet.self.BeDisappearLottery is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectTank : MonoBehaviour
{
	public PanelSelectTank panelSelectTank;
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
	
	public Button btnMonth;
	void Start ()
	{
		EventTriggerListener.Get (btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (btnFindTreasure.gameObject).onClick = OnButtonClick;


		EventTriggerListener.Get (btnUnLock.gameObject).onClick = OnButtonClick;
		//repair
		EventTriggerListener.Get (btnRepair.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get( btnUpgrade.gameObject).onClick = OnButtonClick;

		EventTriggerListener.Get (btnVip.gameObject).onClick = OnButtonClick;

		EventTriggerListener.Get (btnMaxLevel.gameObject).onClick = OnButtonClick;


		EventTriggerListener.Get (btnMonth.gameObject).onClick = OnButtonClick;
	}

	/// <summary>
	/// Runs on every enable, so the lottery flag is checked again each time the panel is shown. An
	/// unassigned btnFindTreasure is left alone.
	/// </summary>
	void OnEnable(){
		if (btnFindTreasure && InitSet.self.BeDisappearLottery) {
			btnFindTreasure.gameObject.SetActive (false);
		} else if (btnFindTreasure) {
			btnFindTreasure.gameObject.SetActive (true);
		}
	}

	
	/// <summary>
	/// Ignores clicks while canClick is false. The start button plays the click sound and returns.
	/// Every other button plays the back sound before the branch, so an unmatched object still
	/// plays it. btnUpgrade opens the property panel through BtnLoadProperty rather than levelling
	/// up directly.
	/// </summary>
	void OnButtonClick (GameObject go)
	{
		if (!panelSelectTank.canClick) {
			return;
		}
		if (go == btnStart.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Click);
			panelSelectTank.BtnStart (true);
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			panelSelectTank.BtnBack ();
		} else if (go == btnLeft.gameObject) {
			panelSelectTank.BtnLeft ();
		} else if (go == btnRight.gameObject) {
			panelSelectTank.BtnRight ();
		} else if (go == btnFindTreasure.gameObject) {
			panelSelectTank.BtnFindTreasure ();
		} else if (go == btnUnLock.gameObject) {
			panelSelectTank.tanksBtnContrl.BtnUnLock ();
		} else if (go == btnRepair.gameObject) {
			panelSelectTank.tanksBtnContrl.BtnRepair ();
		} else if (go == btnUpgrade.gameObject) {
			panelSelectTank.tanksBtnContrl.BtnLoadProperty ();
		} else  if (go == btnVip.gameObject) {
			panelSelectTank.BtnVip ();
		}else if (go == btnMaxLevel.gameObject) {
			panelSelectTank.tanksBtnContrl.BtnMaxLv ();
		}else if(go == btnMonth.gameObject){
			MonthlyPackage.OpenPanel(null);
		}
	}



}
