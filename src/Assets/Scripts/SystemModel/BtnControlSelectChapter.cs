/*
 * Routes clicks from the chapter-select screen's buttons to PanelSelectChapter and its chapter map
 * through one shared handler that Start registers. The handler tells the buttons apart by
 * comparing the clicked GameObject. It plays a click sound for Start and a back sound for every
 * other button, then calls the matching panel method. OnEnable hides the treasure-hunt button
 * whenever InitSet reports that the lottery should disappear.
 */
using UnityEngine;
using UnityEngine.UI;
using ASL;

public class BtnControlSelectChapter : MonoBehaviour {
	public PanelSelectChapter panelSelectChapter;
	public Button btnStart;
	public Button btnBack;
	public Button btnTank;
	public Button btnPlane;
	public Button btnLeft;//左按钮
	public Button btnRight;//右按钮
	public Button btnFindTreasure;//寻宝按钮
	public Button btnVip;//VIP按钮
	public Button btnEndless;//无尽按钮
	
	// Use this for initialization
	void Start () {
		// Every button shares OnButtonClick, and the listener passes in the clicked GameObject so
		// the handler can branch on which button it is.
		EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnTank.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnPlane.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnFindTreasure.gameObject).onClick =OnButtonClick;
		EventTriggerListener.Get(btnVip.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnEndless.gameObject).onClick = OnButtonClick;
	}

	void OnEnable() {
		// This runs on every enable, so the treasure button follows the current InitSet flag each
		// time the screen reappears. The null test lets a scene without this button skip both
		// branches.
		if (btnFindTreasure && InitSet.self.BeDisappearLottery) {
			btnFindTreasure.gameObject.SetActive (false);
		} else if(btnFindTreasure){
			btnFindTreasure.gameObject.SetActive (true);
		}
	}
	
	private void OnButtonClick(GameObject go) {
		if (go == btnStart.gameObject) {
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
			panelSelectChapter.BtnStart();
		}else {
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			if (go == btnBack.gameObject) {
				panelSelectChapter.BtnBack();
			}
			else if(go == btnLeft.gameObject){
				panelSelectChapter.chapterMap.BtnLeft();
			}
			else if(go == btnRight.gameObject){
				panelSelectChapter.chapterMap.BtnRight();
			}
			else if(go == btnFindTreasure.gameObject){
				panelSelectChapter.BtnFindTreasure();
			}
			else if (go == btnTank.gameObject) {
				panelSelectChapter.BtnSelectTank();
			}
			else if (go == btnPlane.gameObject) {
				panelSelectChapter.BtnSelectPlane();
			}else if(go == btnVip.gameObject){
				panelSelectChapter.BtnVip();
			}
			else if (go == btnEndless.gameObject) {
				panelSelectChapter.BtnEndLessGoal();
			}
		}
	}
}
