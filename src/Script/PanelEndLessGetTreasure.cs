//Assembly-CSharp.dll!PanelEndLessGetTreasure

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the endless-mode treasure sequence. The box plays its show animation and opens by itself
/// after showTreasureTM. Then the panel either offers a reward role or grants coins, fragments and
/// diamonds, and closes after showRewardTM.
/// </summary>
public class PanelEndLessGetTreasure : MonoBehaviour
{
	/// <summary>
	/// Returns false while no instance has been cached in self, so callers need no null check.
	/// </summary>
	public static bool bePanelActive()
	{
		return !(PanelEndLessGetTreasure.self == null) && PanelEndLessGetTreasure.self.gameObject.activeSelf;
	}

	/// <summary>
	/// UiMgr is asked for the panel only while self is empty. Later calls reuse the cached
	/// component and just reactivate it, which fires OnEnable again.
	/// </summary>
	public static void OpenPanel()
	{
		if (PanelEndLessGetTreasure.self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelEndLessGetTreasure");
			if (panel)
			{
				PanelEndLessGetTreasure.self = panel.GetComponent<PanelEndLessGetTreasure>();
			}
		}
		PanelEndLessGetTreasure.self.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each activation resets the state machine to stage 0 and restarts ShowBox from frame 0. It
	/// shows only the box view and takes control away from the player. beBtnDisable and
	/// IsDisControl stay set until ExitPanel clears them.
	/// </summary>
	private void OnEnable()
	{
		Data.self.beBtnDisable = true;
		this.showTM = 0f;
		this.openTreasureIndex = 0;
		this.showTreasureAni.Play("ShowBox", -1, 0f);
		this.GetTreasureTF.SetActive(true);
		this.GetRewardTF.SetActive(false);
		this.GetRoleTF.SetActive(false);
		this.treasureOpen.SetActive(false);
		Player.self.IsDisControl = true;
		Player.self.SetState(Player.StateEnum.Move);
		Player.self.SetControlMove(false, false);
		if (Data.self.beEndLessBoss)
		{
			SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.gameBgAudio);
		}
	}

	/// <summary>
	/// Undoes the locks set in OnEnable, then asks the task display for the next role hint.
	/// </summary>
	public void ExitPanel()
	{
		base.gameObject.SetActive(false);
		Data.self.beBtnDisable = false;
		Player.self.IsDisControl = false;
		GamePanel.self.taskShow.ShowTipRewardRole();
	}

	/// <summary>
	/// Stage 0 adds Tool.deltaTime to showTM until it reaches showTreasureTM. Stage 1 waits for the
	/// OpenBox state, shows treasureOpen once the deadline passes, and at the end of the clip hands
	/// over to the role reward or, if no role applies, to the item rewards. Update does nothing in
	/// stages 3 and 4, so each handover runs once.
	/// </summary>
	private void Update()
	{
		switch (this.openTreasureIndex)
		{
		case 0:
			this.showTM += Tool.deltaTime;
			if (this.showTM >= this.showTreasureTM)
			{
				// showTM is reused here as an absolute Tool.time deadline. For example, if
				// Tool.time is 12 and delayTreasureOpen is 0.5, treasureOpen appears once
				// Tool.time passes 12.5.
				this.showTM = Tool.time + this.delayTreasureOpen;
				this.BtnOpenTreasure();
			}
			break;
		case 1:
		{
			AnimatorStateInfo currentAnimatorStateInfo = this.showTreasureAni.GetCurrentAnimatorStateInfo(0);
			if (!currentAnimatorStateInfo.IsName("OpenBox"))
			{
				// The stage waits until the animator has entered OpenBox, so a normalizedTime left
				// over from ShowBox cannot end the stage early.
				return;
			}
			if (this.showTM < Tool.time && !this.treasureOpen.activeSelf)
			{
				this.treasureOpen.SetActive(true);
			}
			if (currentAnimatorStateInfo.normalizedTime >= 1f && !this.OpenRewardRole())
			{
				this.OpenGetReward();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Waits showTreasureTM through Data.self.GameDelayTime, then opens the box. The stage guard in
	/// BtnOpenTreasure prevents a double open.
	/// </summary>
	private IEnumerator DelayOpenTreasure()
	{
		yield return base.StartCoroutine(Data.self.GameDelayTime(this.showTreasureTM));
		this.BtnOpenTreasure();
		yield break;
	}

	/// <summary>
	/// Acts only in stage 0, so the Update timer and any other caller cannot both start OpenBox.
	/// Either path moves the panel to stage 1.
	/// </summary>
	public void BtnOpenTreasure()
	{
		if (this.openTreasureIndex != 0)
		{
			return;
		}
		this.openTreasureIndex = 1;
		this.showTreasureAni.Play("OpenBox", -1, 0f);
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TreasureOpen);
	}

	/// <summary>
	/// Moves to stage 3 and builds one reward per slot: slot 0 gives coins for the current wave,
	/// slot 1 gives a fragment, and any later slot gives diamonds. Each non-zero reward goes into
	/// the inventory and endLessRewardItemData and gets a staggered reveal; zero-value slots stay
	/// hidden. The arrays rewardAnis, rewardIMG and rewardNumTX, plus endLessRewardItemData, are
	/// indexed by the same i, so they need at least as many entries as getRewardAni.
	/// </summary>
	private void OpenGetReward()
	{
		this.openTreasureIndex = 3;
		this.GetTreasureTF.SetActive(false);
		this.GetRewardTF.SetActive(true);
		float num = 0f;
		for (int i = 0; i < this.getRewardAni.Length; i++)
		{
			this.getRewardAni[i].gameObject.SetActive(false);
			this.rewardAnis[i].enabled = false;
			GameItemData gameItemData = new GameItemData();
			if (i == 1)
			{
				gameItemData = this.GetSuiPianReward();
			}
			else if (i == 0)
			{
				gameItemData.itemEnum = ItemEnum.Coin;
				gameItemData.itemNum = ChapterMgr.self.getChapterRewardCoins(EndLessModeMgr.Instance.waveNum);
				int num2 = 0;
				if (PanelVip.beBuyVip1)
				{
					num2 += 5;
				}
				if (PanelVip.beBuyVip2)
				{
					num2 += 10;
				}
				if (num2 != 0)
				{
					// The bonus uses integer percent arithmetic, which truncates. For example, 205
					// coins with both VIPs (15%) gives 205 + 3075/100 = 235.
					gameItemData.itemNum += gameItemData.itemNum * num2 / 100;
				}
			}
			else
			{
				gameItemData.itemEnum = ItemEnum.Diamond;
				gameItemData.itemNum = this.getRewardDiamond(EndLessModeMgr.Instance.waveNum);
			}
			if (gameItemData.itemNum == 0)
			{
				this.getRewardAni[i].gameObject.SetActive(false);
			}
			else
			{
				this.rewardIMG[i].sprite = Constant.getItemImg((int)gameItemData.itemEnum);
				this.rewardNumTX[i].text = "X" + gameItemData.itemNum;
				LItemManager.Instance.AddItem((int)gameItemData.itemEnum, gameItemData.itemNum);
				// The delay grows only for slots that are shown. With getRewardDelay 0.3 and all
				// three slots shown, reveals happen at 0.3, 0.6 and 0.9.
				num += this.getRewardDelay;
				global::Data.self.endLessRewardItemData[i] += gameItemData.itemNum;
				base.StartCoroutine(this.SHowRewardItem(i, num));
			}
		}
		// The closing timer starts now, independent of the reveals. showRewardTM must exceed the
		// last reveal delay, or the panel closes before every item appears.
		base.StartCoroutine(this.ShowRewardDelay());
	}

	/// <summary>
	/// During the wait the slot is active but scaled to 0.01, which keeps it practically invisible.
	/// After the delay it plays the sound, enables the slot's animator and restores full scale.
	/// </summary>
	private IEnumerator SHowRewardItem(int index, float delay)
	{
		this.getRewardAni[index].gameObject.SetActive(true);
		this.getRewardAni[index].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		yield return base.StartCoroutine(Data.self.GameDelayTime(delay));
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
		this.rewardAnis[index].enabled = true;
		this.getRewardAni[index].gameObject.SetActive(true);
		this.getRewardAni[index].transform.localScale = new Vector3(1f, 1f, 1f);
		yield break;
	}

	private IEnumerator ShowRewardDelay()
	{
		yield return base.StartCoroutine(Data.self.GameDelayTime(this.showRewardTM));
		this.ExitPanel();
		yield break;
	}

	/// <summary>
	/// An entry matches when the current wave is a multiple of 4 away from its endLessWaveBase. Its
	/// level is that distance / 4 + 1, capped at MaxLV. A later matching entry overwrites an
	/// earlier one.
	/// </summary>
	private GameItemData GetSuiPianReward()
	{
		GameItemData result = new GameItemData();
		int waveNum = EndLessModeMgr.Instance.waveNum;
		for (int i = 0; i < this.rewardSuiPians.Length; i++)
		{
			// A wave below the base at a multiple-of-4 distance also matches. In that case the
			// level comes out as 0 or below.
			int wavesFromBase = waveNum - this.rewardSuiPians[i].endLessWaveBase;
			if (wavesFromBase % 4 == 0)
			{
				int suiPianLv = wavesFromBase / 4 + 1;
				if (suiPianLv > this.rewardSuiPians[i].MaxLV)
				{
					suiPianLv = this.rewardSuiPians[i].MaxLV;
				}
				result.itemEnum = this.rewardSuiPians[i].rewardSuiPianId;
				// Integer Random.Range excludes the upper bound, so the amount is always
				// GetSuiPianBase + level - 1. For example, wave 13 with base 5 gives level 3, and
				// GetSuiPianBase 2 then gives 4.
				result.itemNum = UnityEngine.Random.Range(this.rewardSuiPians[i].GetSuiPianBase + suiPianLv - 1, this.rewardSuiPians[i].GetSuiPianBase + suiPianLv);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns 0 outside boss waves. On a boss wave it bumps EndLessBossWave and scans the entries
	/// in order; an entry matches that boss count, or any count if its waveTime is -1.
	/// </summary>
	private int getRewardDiamond(int bossWave)
	{
		if (!global::Data.self.beEndLessBoss)
		{
			return 0;
		}
		global::Data.self.EndLessBossWave++;
		for (int i = 0; i < this.rewardDiamonds.Count; i++)
		{
			if (global::Data.self.EndLessBossWave == this.rewardDiamonds[i].waveTime || this.rewardDiamonds[i].waveTime == -1)
			{
				// The first match for a given boss count writes a PlayerPrefs key and pays
				// rewardNum outright. Once that key exists, a match pays only if a roll in 1..99
				// is below percent; for example, percent 30 pays on 29 of 99 rolls. A failed roll
				// moves on to later entries.
				if (!PlayerPrefs.HasKey("EndLessRewardDiamond" + global::Data.self.EndLessBossWave))
				{
					PlayerPrefs.SetString("EndLessRewardDiamond" + global::Data.self.EndLessBossWave, "1");
					return this.rewardDiamonds[i].rewardNum;
				}
				int num = UnityEngine.Random.Range(1, 100);
				if (num < this.rewardDiamonds[i].percent)
				{
					return this.rewardDiamonds[i].rewardNum;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Wave 10 grants plane 1 and wave 20 grants tank 3, each only if the player does not already
	/// own it. roleI -1 marks "no role", and then the method returns false so Update falls back to
	/// item rewards. The role is saved only later, in GetRewardRole.
	/// </summary>
	private bool OpenRewardRole()
	{
		this.mRole.roleI = -1;
		if (EndLessModeMgr.Instance.waveNum == 10 && !GameDataSave.BeHas(RoleType.T_Plane, 1))
		{
			this.mRole.roleType = RoleType.T_Plane;
			this.mRole.roleI = 1;
		}
		else if (EndLessModeMgr.Instance.waveNum == 20 && !GameDataSave.BeHas(RoleType.T_Tank, 3))
		{
			this.mRole.roleType = RoleType.T_Tank;
			this.mRole.roleI = 3;
		}
		if (this.mRole.roleI == -1)
		{
			return false;
		}
		this.openTreasureIndex = 4;
		this.GetTreasureTF.SetActive(false);
		this.GetRoleTF.SetActive(true);
		this.showTanks.gameObject.SetActive(false);
		this.showPlane.gameObject.SetActive(false);
		if (this.mRole.roleType == RoleType.T_Tank)
		{
			this.showTanks.showTanks(this.mRole.roleI);
			this.showTanks.gameObject.SetActive(true);
		}
		else
		{
			this.showPlane.showPlanes(this.mRole.roleI);
			this.showPlane.gameObject.SetActive(true);
		}
		// RewardRoleSPRs uses index 0 for a tank and 1 for a plane.
		this.RewardRoleIMG.sprite = this.RewardRoleSPRs[(this.mRole.roleType != RoleType.T_Tank) ? 1 : 0];
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
		return true;
	}

	/// <summary>
	/// Saves the role chosen in OpenRewardRole and closes the panel. Stage 4 has no timer of its
	/// own, so this is how the role view ends.
	/// </summary>
	public void GetRewardRole()
	{
		GameDataSave.BuyRole(this.mRole.roleType, this.mRole.roleI);
		this.ExitPanel();
	}

	public static PanelEndLessGetTreasure self;

	public const string panelName = "PanelEndLessGetTreasure";

	[CNName("展示宝箱", false)]
	public GameObject GetTreasureTF;

	[CNName("展示奖励", false)]
	public GameObject GetRewardTF;

	[CNName("展示奖励角色", false)]
	public GameObject GetRoleTF;

	[CNName("宝箱动画", false)]
	public Animator showTreasureAni;

	[CNName("宝箱展示时间", false)]
	public float showTreasureTM;

	public GameObject treasureOpen;

	public float delayTreasureOpen;

	public GameObject[] getRewardAni;

	public Animator[] rewardAnis;

	public Image[] rewardIMG;

	public Text[] rewardNumTX;

	public float getRewardDelay;

	public float showRewardTM;

	public ShowTanks showTanks;

	public ShowPlanes showPlane;

	public Image RewardRoleIMG;

	public Sprite[] RewardRoleSPRs;

	public PanelEndLessGetTreasure.EndLessRewardSuiPian[] rewardSuiPians;

	public List<PanelEndLessGetTreasure.EndLessRewardDiamond> rewardDiamonds;

	/// <summary>
	/// Tracks the stage: 0 waits for the box, 1 plays the opening, 3 shows item rewards, and 4
	/// shows the role reward.
	/// </summary>
	private int openTreasureIndex;

	/// <summary>
	/// Holds elapsed seconds during stage 0, then a Tool.time deadline during stage 1.
	/// </summary>
	private float showTM;

	private global::Role mRole = new global::Role();

	/// <summary>
	/// Configures one fragment reward, read by GetSuiPianReward through its base wave, level cap
	/// and base amount.
	/// </summary>
	[Serializable]
	public class EndLessRewardSuiPian
	{
		[CNName("碎片类型", false)]
		public ItemEnum rewardSuiPianId;

		[CNName("基础获得站", false)]
		public int endLessWaveBase;

		[CNName("站间隔数", false)]
		public int endLessWaveAdd;

		[CNName("最大幅度", false)]
		public int MaxLV;

		[CNName("获得碎片基数", false)]
		public int GetSuiPianBase;
	}

	/// <summary>
	/// waveTime is a boss count, or -1 to match any count. percent is compared against a roll in
	/// 1..99.
	/// </summary>
	[Serializable]
	public class EndLessRewardDiamond
	{
		[CNName("次数", false)]
		public int waveTime;

		[CNName("奖励数", false)]
		public int rewardNum;

		[CNName("概率", false)]
		public int percent;
	}
}
