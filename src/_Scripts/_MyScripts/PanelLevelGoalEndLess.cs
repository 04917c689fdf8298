/*
 * Drives the endless-mode goal panel as a timed reveal. OpenPanel finds the panel through UiMgr by
 * name on first use, and openPanel hides the roles, buy button and start/exit buttons and resets
 * the stage counter. Update then reads the normalized time of the intro Animator's first layer
 * and, as it passes each configured threshold, shows and scales up the next group in a fixed
 * order, ending by enabling isClick. While enabled, the panel pushes a back action onto
 * UiMgr.PanelAction that closes it only once isClick is set, and pops the last entry on disable.
 */
using UnityEngine;
using DG.Tweening;
using LSDK;
using System;
using UnityEngine.SceneManagement;

public class PanelLevelGoalEndLess : MonoBehaviour
{
	// 引用参数
	public const string panelName = "PanelEndLessGoal";		// 本物体名字

	public static PanelLevelGoalEndLess self;		// 静态本物体

	public GoalPush goalPush;
	
	public Animator initAni;	// 本物体初始化动画
	bool beInitAni;				// 执行初始化动画
	
	public Transform selectRoleTF;		// 选择角色本物体 底面
	public float selectRoleAniAppearTM;		// 选择角色本物体-动画 显示->开始时刻			-0为关闭
	
	public Transform rolesTF;			// 角色显示物体
	public Transform roleShadowTF;			// 角色显示物体 阴影
	public float rolesAniAppearTM;			// 角色动画 显示角色->开始时刻						-0为关闭
	
	public Transform roleBuyBtnTF;			// 角色按钮
	public float roleBuyBtnAniAppearTM;		// 角色动画 按钮出现->开始时刻						-0为关闭
	
	public Transform btnStartTF;			// 开始游戏按钮
	public Transform btnExitTF;				// 退出按钮
	public float btnStartAniAppearTM;		// 角色动画 开始退出按钮出现->开始时刻				-0为关闭

	[NonSerialized] public bool isClick;

	int initAniIndex = 0;

	/* 判断UI物体是否->可见
	 */
	public static bool bePanelActive()
	{
		if (PanelLevelGoalEndLess.self == null || !PanelLevelGoalEndLess.self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}
	
	/* 打开UI
	 */
	public static void OpenPanel()
	{
		if (PanelLevelGoalEndLess.self == null)
		{
			Transform tf = UiMgr.self.GetPanel (PanelLevelGoalEndLess.panelName);
			if (tf)
			{
				PanelLevelGoalEndLess.self = tf.GetComponent<PanelLevelGoalEndLess>();
			}
		}
		PanelLevelGoalEndLess.self.openPanel ();
	}

	void OnEnable ()
	{
		// Added on every enable and removed from the end on disable, so PanelAction behaves as a
		// stack; the back action does nothing until the start button's intro scale has finished.
		UiMgr.self.PanelAction.Add (()=> {
			if(isClick){
				BtnBack();
			}
		});
		UiDepth.self.SetPanelDepthOrder (this.gameObject);
	}
	void OnDisable ()
	{
		UiDepth.self.RemovePanelDepthOrder ();
		// Guarded so an empty list is left alone instead of removing at index -1.
		if (UiMgr.self.PanelAction.Count >= 1)
		{
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
	}

	void Update ()
	{
		if (beInitAni)
		{
			AnimatorStateInfo currentState = initAni.GetCurrentAnimatorStateInfo(0);  // 当前的动画状态实例
			switch (initAniIndex)
			{
				// Stage 0 only advances, so threshold checks begin on the following frame.
				case 0:
					initAniIndex ++;
					break;
				case 1:
					// Thresholds are fractions of the intro clip: with rolesAniAppearTM at 0.3,
					// the roles appear once 30% of it has played.
					if (currentState.normalizedTime >= rolesAniAppearTM)
					{
						this.goalPush.gameObject.SetActive (true);
						this.rolesTF.gameObject.SetActive (true);
						this.rolesTF.localScale = new Vector3 (0.1F, 0.1F, 0.1F);
						//放大展示
						this.rolesTF.DOScale(Vector3.one, 0.2F).OnComplete (() => {
							this.roleShadowTF.gameObject.SetActive (true);
						});
						initAniIndex ++;
	
						this.goalPush.showPushDetails();
					}
					break;
				case 2:
					if (currentState.normalizedTime >= roleBuyBtnAniAppearTM)
					{
						this.roleBuyBtnTF.gameObject.SetActive (true);
						this.roleBuyBtnTF.localScale = new Vector3 (0.1F, 0.1F, 0.1F);
						this.roleBuyBtnTF.DOScale(Vector3.one, 0.2F);
						initAniIndex ++;
					}
					break;
				case 3:
					if (currentState.normalizedTime >= btnStartAniAppearTM)
					{
						this.btnStartTF.localScale = new Vector3 (0.1F, 0.1F, 0.1F);
						// isClick is set only in the completion callback, so back presses are
						// ignored until this 0.15 s scale-up ends.
						this.btnStartTF.DOScale(Vector3.one, 0.15F).OnComplete (() => {
							//教学引导：第七关，新手引导
							if (GameDataSave.GetPassChapterI() + 1 == 7)
							{
								PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_RightDown);
							}
							this.isClick = true;
						});
						this.btnStartTF.gameObject.SetActive (true);
						this.btnExitTF.gameObject.SetActive (true);
						initAniIndex ++;
					}
					break;
				default:
			break;
			}

			// Polling stops once the clip reaches its end; at most one stage advances per frame,
			// so any stage not yet reached by then stays hidden.
			if (currentState.normalizedTime >= 1)
			{
				this.beInitAni = false;
			}
		}
	}

	// 打开UI
	public void openPanel()
	{
		this.gameObject.SetActive (true);
		this.showLevelGoal ();

		this.isClick = false;
		this.beInitAni = true;
		this.goalPush.gameObject.SetActive (false);
		this.rolesTF.gameObject.SetActive (false);
		this.roleShadowTF.gameObject.SetActive (false);
		this.roleBuyBtnTF.gameObject.SetActive (false);
		this.btnStartTF.gameObject.SetActive (false);
		this.btnExitTF.gameObject.SetActive (false);
		// Resetting to 0 restarts the reveal from the beginning on every open.
		this.initAniIndex = 0;
	}

	// 退出UI
	public void exitPanel()
	{
		this.gameObject.SetActive (false);
	}



	// 按钮响应--返回
	public void BtnBack()
	{
		this.exitPanel ();
	}


	// 进入-无尽模式
	public void BtnStart(bool showRepairTank, bool showRepairPlane)
	{
		PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
		// Repair comes first: a tank with Hp at or below 0 opens tank repair when showRepairTank
		// is set; the plane is checked only if the tank did not trigger.
		if (Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank)
		{
			PanelGameRepair.OpenPanel (RoleType.T_Tank, Data.self.curPlayerI);
		}
		else if (Data.self._saveFollowC[Data.self.curFollowCI].Hp <= 0 && showRepairPlane)
		{
			PanelGameRepair.OpenPanel (RoleType.T_Plane, Data.self.curFollowCI);
		}
		else
		{
			// On true the endless game starts through BtnEndless; on false the heart tips panel
			// opens instead.
			if (EnargyMgr.self.updateEnargy(1))
			{
                btnStartTF.GetComponent<BtnEndless>().btnWujin();
			}
			else
			{
				PanelHeartTips.OpenPanel();
            }
		}
	}

	//显示关卡目标
	public void showLevelGoal()
	{
		this.goalPush.showPushDetails ();
	}
}
