/*
 * Runs the plane-upgrade screen. A staged intro reveals its parts, left and right cycle the shared
 * Data.self.curFollowCI with a model-swap animation, and back returns to PanelSelectPlane. The
 * canClick flag gates input for BtnControlPlaneUpdate and for the slide trigger. Every animation
 * clears it, and only the end of that animation's coroutine sets it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelPlaneUpdate : MonoBehaviour
{
	public const string panelName = "PanelPlaneUpdate";

	public static PanelPlaneUpdate self;

	public RectTransform thisTF;

	public PropertyDetials propertyDetials;

	public SelectPoint selectPoints;

	public PlaneBtnContrl planeBtnContrl;

	public SlideEventTrigger slideEventTrigger;

	public Transform btnBackTF;

	[System.NonSerialized]
	public bool canClick;

	/// <summary>
	/// Remembered from OpenPanel and passed back to PanelSelectPlane.OpenPanel in BtnBack, so the
	/// select screen keeps its own back target.
	/// </summary>
	private bool showSelectChapter;

	public static bool bePanelActive()
	{
		if (self == null || !self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}

	public static void OpenPanel(bool showSelectChapter)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelPlaneUpdate");
			if (panel)
			{
				self = panel.GetComponent<PanelPlaneUpdate>();
			}
		}
		self.openPanel(showSelectChapter);
	}

	private void Awake()
	{
		slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
	}

	private void OnEnable()
	{
		UiDepth.self.SetPanelDepthOrder(base.gameObject);
		// Registers BtnBack as this panel's back action. OnDisable removes the last entry, so the
		// pairing holds only while panels close in the reverse order of opening.
		UiMgr.self.PanelAction.Add(delegate
		{
			BtnBack();
		});
		showDetials(false);
		initPanelAni();
	}

	private void OnDisable()
	{
		UiDepth.self.RemovePanelDepthOrder();
		if (UiMgr.self.PanelAction.Count >= 1)
		{
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
		UiMgr.self.panelShowTips.HideAll();
	}

	private void openPanel(bool showSelectChapter)
	{
		this.showSelectChapter = showSelectChapter;
		base.gameObject.SetActive(true);
	}

	private void initPanel()
	{
		propertyDetials.gameObject.SetActive(false);
		planeBtnContrl.gameObject.SetActive(false);
		btnBackTF.gameObject.SetActive(false);
	}

	private void initPanelAni()
	{
		canClick = false;
		initPanel();
		StartCoroutine(showInitPanelAni());
	}

	/// <summary>
	/// Staggers the intro: the details appear at once, the buttons after 0.3 s, and the back button
	/// after another 0.2 s. Input unlocks only then, 0.5 s after enabling.
	/// </summary>
	private IEnumerator showInitPanelAni()
	{
		propertyDetials.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		planeBtnContrl.gameObject.SetActive(true);
		planeBtnContrl.showInitAni();
		yield return new WaitForSeconds(0.2f);
		btnBackTF.gameObject.SetActive(true);
		canClick = true;
	}

	public void BtnBack()
	{
		// Ignored while the carport camera is still moving in, so the panel cannot close
		// mid-transition.
		if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.MOVEIN)
		{
			AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "熊二飞机选择界面");
			base.gameObject.SetActive(false);
			// showproperty is true here, so the select screen skips its push-role choice and keeps
			// the current model instead of respawning it.
			PanelSelectPlane.OpenPanel(showSelectChapter, true, false);
			PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEOUT, 0, null);
		}
	}

	public void BtnUpdate()
	{
	}

	public void BtnLeft()
	{
		if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.MOVEIN && canClick)
		{
			// Wraps around: with MaxFollowC at 4, going left from 0 gives -1, which lands on 3.
			Data.self.curFollowCI--;
			if (Data.self.curFollowCI < 0)
			{
				Data.self.curFollowCI = Data.MaxFollowC - 1;
			}
			changeRoleShow(false);
		}
	}

	public void BtnRight()
	{
		if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.MOVEIN && canClick)
		{
			Data.self.curFollowCI++;
			if (Data.self.curFollowCI >= Data.MaxFollowC)
			{
				Data.self.curFollowCI = 0;
			}
			changeRoleShow(true);
		}
	}

	public void BtnClickRole()
	{
		if (canClick)
		{
			PanelCarport.self.planeCarport.ShowSpecialAni();
		}
	}

	public void showDetials(bool change)
	{
		if (change)
		{
			PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
		}
		planeBtnContrl.showBtn(true);
		selectPoints.setPointIndex(Data.self.curFollowCI);
		propertyDetials.showDetials(RoleType.T_Plane, Data.self.curFollowCI);
	}

	private void changeRoleShow(bool right)
	{
		canClick = false;
		// Saves the new index and the role properties before the animation starts.
		Data.self.SetSaveData();
		GameDataSave.SaveRoleProperty();
		StartCoroutine(roleShowMoveAni(right));
	}

	private IEnumerator roleShowMoveAni(bool right)
	{
		// Moving right sends the old models out to the left and brings the new ones in from the
		// right. The details refresh during the 0.3 s gap, and input returns 0.4 s after that.
		if (right)
		{
			PanelCarport.self.planeCarport.moveLeftOutRoles();
		}
		else
		{
			PanelCarport.self.planeCarport.moveRightOutRoles();
		}
		yield return new WaitForSeconds(0.3f);
		showDetials(true);
		if (right)
		{
			PanelCarport.self.planeCarport.moveRightInRoles();
		}
		else
		{
			PanelCarport.self.planeCarport.moveLeftInRoles();
		}
		yield return new WaitForSeconds(0.4f);
		canClick = true;
	}
}
