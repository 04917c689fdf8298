/*
 * Runs the plane-selection screen, which links chapter select, tank select and game start.
 * openPanel picks the plane to show, readies the carport scene and camera, and refreshes the
 * details. Arrows and slides cycle Data.self.curFollowCI with an out-then-in model animation,
 * while canClick blocks input during transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectPlane : MonoBehaviour
{
	public const string panelName = "PanelSelectPlane";

	public static PanelSelectPlane self;

	public SpriteNumber powerNums;

	public SortCompent sortCompent;

	public SelectPoint selectPoints;

	public PlaneBtnContrl planeBtnContrl;

	public SlideEventTrigger slideEventTrigger;

	public Transform btnStartTF;

	[System.NonSerialized]
	public bool showSelectChapter;

	[System.NonSerialized]
	public bool canClick;

	/// <summary>
	/// Index of the last plane chosen by the push-role rule. showDetials points the tutorial hand
	/// at the unlock button while that plane is shown. It starts at 0 and keeps its last value.
	/// </summary>
	private int pushRoleI;

	private Vector3 initStartScale;

	public static bool bePanelActive()
	{
		if (self == null || !self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}

	public static void OpenPanel(bool showSelectChapter, bool showproperty, bool bebacktank)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelSelectPlane");
			if (panel)
			{
				self = panel.GetComponent<PanelSelectPlane>();
			}
		}
		self.openPanel(showSelectChapter, showproperty, bebacktank);
	}

	private void Awake()
	{
		slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
		initStartScale = btnStartTF.localScale;
	}

	private void OnEnable()
	{
		UiMgr.self.PanelAction.Add(delegate
		{
			BtnBack();
		});
		UiDepth.self.SetPanelDepthOrder(base.gameObject);
		float screen = Tool.GetScreen();
		// When Tool.GetScreen returns less than 1.68, the start button uses 80% of the scale
		// captured in Awake. The scale is recomputed from that stored value on every enable, so it
		// never compounds.
		if (screen < 1.68)
		{
			btnStartTF.localScale = initStartScale * 0.8f;
		}
		else
		{
			btnStartTF.localScale = initStartScale;
		}
	}

	private void OnDisable()
	{
		UiDepth.self.RemovePanelDepthOrder();
		if (UiMgr.self.PanelAction.Count >= 1)
		{
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
		SoundEffectMgr.self.SetStopSpeakAC();
	}

	public void openPanel(bool showSelectChapter, bool showproperty, bool bebacktank)
	{
		if (!showproperty)
		{
			// A result of -1 means no push role. Otherwise pushRole - 1 is used as the index, so a
			// result of 3 selects plane 2 if the player does not own it yet.
			int pushRole = Constant.self.GetPushRole(RoleType.T_Plane, GameDataSave.GetPassChapterI() + 2);
			if (pushRole != -1 && !GameDataSave.BeHas(RoleType.T_Plane, pushRole - 1))
			{
				Data.self.curFollowCI = pushRole - 1;
				Data.self.SetSaveData();
				pushRoleI = pushRole - 1;
			}
			else if (Data.self.beChangeRole2)
			{
				pushRole = Data.self.GetBestRole(RoleType.T_Plane);
				Data.self.beChangeRole2 = false;
				Data.self.curFollowCI = pushRole;
				Data.self.SetSaveData();
			}
		}
		base.gameObject.SetActive(true);
		this.showSelectChapter = showSelectChapter;
		// If the carport scene was hidden, it is shown and its camera reset to NOMAL before the
		// moves below.
		if (!PanelCarport.self.gameObject.activeSelf)
		{
			PanelCarport.self.gameObject.SetActive(true);
			PanelCarport.self.setCameraMoveChange(CameraMoveType.NOMAL, 1, null);
		}
		// When coming back from the tank screen, the camera makes a QUICK move. Input stays
		// blocked until that move's callback shows the plane models and sets canClick.
		if (bebacktank)
		{
			PanelCarport.self.setCameraMoveChange(CameraMoveType.QUICK, 0, delegate
			{
				PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
				canClick = true;
			});
			showDetials(false);
			canClick = false;
		}
		else
		{
			int num;
			// Models are respawned only when showproperty is false, which is the path where the
			// index may have just changed above.
			if (showproperty)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			bool change = num != 0;
			showDetials(change);
			canClick = true;
		}
		// When GetPassChapterI returns -1, the tutorial hand points at the start button instead of
		// the unlock button.
		if (GameDataSave.GetPassChapterI() + 1 == 0)
		{
			PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
		}
		ShowPushGift();
	}

	public void exitPanel()
	{
		base.gameObject.SetActive(false);
	}

	public void showDetials(bool change)
	{
		sortCompent.showSort(RoleType.T_Plane, Data.self.curFollowCI);
		if (change)
		{
			PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
		}
		selectPoints.setPointIndex(Data.self.curFollowCI);
		planeBtnContrl.showBtn(false);
		if (GameDataSave.GetPassChapterI() + 1 > 0)
		{
			if (pushRoleI == Data.self.curFollowCI)
			{
				PanelTeach.self.SetFreeTeach(planeBtnContrl.btnUnLock.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
			}
			else
			{
				PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
			}
		}
	}

	public void BtnBack()
	{
		if (showSelectChapter)
		{
			AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
		}
		else
		{
			AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "熊大坦克选择界面");
		}
		exitPanel();
		// When returning to chapter select, an index for a plane the player does not own is
		// replaced with GetRoleILock's result before leaving.
		if (showSelectChapter)
		{
			if (!GameDataSave.BeHas(RoleType.T_Plane, Data.self.curFollowCI))
			{
				Data.self.curFollowCI = Data.self.GetRoleILock(RoleType.T_Plane);
			}
			PanelSelectChapter.OpenPanel();
			PanelCarport.self.gameObject.SetActive(false);
		}
		else
		{
			PanelSelectTank.OpenPanel(false, false, true);
		}
	}

	public void BtnStart(bool showTip)
	{
		PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
		// With showTip true, starting with an unowned plane is refused: the view jumps to
		// GetBestRole's pick, shows a tip and returns. Passing false skips this ownership check.
		if (showTip && !GameDataSave.BeHas(RoleType.T_Plane, Data.self.curFollowCI))
		{
			int bestRole = Data.self.GetBestRole(RoleType.T_Plane);
			Data.self.curFollowCI = bestRole;
			showDetials(true);
			UiMgr.self.panelShowTips.ShowWordTips("当前人物尚未购买！");
			return;
		}
		AldeniaManager.GetInstance.SendPageLog(false, "开始", "关卡界面");
		exitPanel();
		UiMgr.self.loadGameData();
		PanelCarport.self.gameObject.SetActive(false);
	}

	public void BtnLeft()
	{
		if (canClick)
		{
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
		if (canClick)
		{
			Data.self.curFollowCI++;
			if (Data.self.curFollowCI >= Data.MaxFollowC)
			{
				Data.self.curFollowCI = 0;
			}
			changeRoleShow(true);
		}
	}

	public void BtnFindTreasure()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "寻宝", "寻宝界面");
		PanelLucky.OpenPanel();
	}

	public void BtnVip()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "VIP", "双vip界面");
		PanelVip.OpenPanel(false);
	}

	public void BtnClickRole()
	{
		if (canClick)
		{
			PanelCarport.self.planeCarport.ShowSpecialAni();
		}
	}

	private void changeRoleShow(bool right)
	{
		canClick = false;
		// Unlike the upgrade screen, this saves only the index, not the role properties.
		Data.self.SetSaveData();
		StartCoroutine(roleShowMoveAni(right));
	}

	private IEnumerator roleShowMoveAni(bool right)
	{
		// The spotlight stays off for the whole 0.7 s swap and comes back together with input.
		PanelCarport.self.spotLightObj.gameObject.SetActive(false);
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
		PanelCarport.self.spotLightObj.gameObject.SetActive(true);
		canClick = true;
	}

	private void ShowPushGift()
	{
		ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectPlane);
	}
}
