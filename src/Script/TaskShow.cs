//Assembly-CSharp.dll!TaskShow

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the in-game banners: the level target, wave warnings, the endless wave number, win
/// animations and role hints.
/// </summary>
public class TaskShow : MonoBehaviour
{
	/// <summary>
	/// Hides every banner, so none carries over from an earlier activation.
	/// </summary>
	private void OnEnable()
	{
		this.winAni.gameObject.SetActive(false);
		this.taskStart.gameObject.SetActive(false);
		this.taskTip.gameObject.SetActive(false);
		this.taskEndLessWave.gameObject.SetActive(false);
		this.taskEndLessStart.SetActive(false);
		this.tipRewardRole.gameObject.SetActive(false);
		this.endLessWinAni.gameObject.SetActive(false);
	}

	public void setStartTask()
	{
		if (Data.self.endlessMode)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
			this.taskEndLessStart.SetActive(true);
		}
		else
		{
			ChapterMgr.ChapterContrl chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
			this.taskStart.ShowTaskStart(chapterContrl);
		}
	}

	public void showAnimalWavesNear(int wavenums, int maxwave)
	{
		this.taskTip.showTaskTip(wavenums, maxwave);
	}

	public void SetEndLessWaveStart(int num)
	{
		// Wave 1 waits 6.5 seconds of scaled time before its number appears. Later waves use zero
		// delay.
		float delay = (num != 1) ? 0f : 6.5f;
		base.StartCoroutine(this.ShowEndLessWave(delay, num));
	}

	private IEnumerator ShowEndLessWave(float delay, int num)
	{
		yield return new WaitForSeconds(delay);
		this.taskEndLessWave.SetShowEndLessWave(num);
		yield break;
	}

	/// <summary>
	/// In endless mode the sound index advances before it plays, so the first win uses index 1 when
	/// E_EndlessSuccess has more than one clip. The treasure panel opens once the win animation
	/// finishes.
	/// </summary>
	public void showGameWinAni()
	{
		if (Data.self.endlessMode)
		{
			this.soundidnex++;
			if (this.soundidnex >= SoundEffectMgr.self.E_EndlessSuccess.Length)
			{
				this.soundidnex = 0;
			}
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_EndlessSuccess[this.soundidnex]);
			this.endLessWinAni.showWinAni(delegate
			{
				PanelEndLessGetTreasure.OpenPanel();
			});
		}
		else
		{
			// Integer Random.Range(0, 1) always returns 0, so the first pass clip always plays.
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Pass_Level[UnityEngine.Random.Range(0, 1)]);
			this.winAni.showWinAni(delegate
			{
				// The callback does nothing if the game panel has closed or the game has ended.
				// Otherwise chapters 0, 2 and 4 may show their gift offer instead of the success
				// panel.
				if (!GamePanel.bePanelActive() || global::Data.self.isGameOver)
				{
					return;
				}
				if ((global::Data.self.selectChapterI == 0 || global::Data.self.selectChapterI == 2) && (ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment) && !global::Data.self.CheckBuyGiftCJ())
				{
					global::Data.self.ShowGiftRole1CJ(true, null);
					return;
				}
				if (global::Data.self.selectChapterI == 4 && (ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment) && !global::Data.self.CheckBuyGiftWD())
				{
					global::Data.self.ShowGiftRole2WD(true, null);
					return;
				}
				PanelGameSuccess.OpenPanel();
			});
		}
	}

	public void ShowTipRewardRole()
	{
		// Unity's boolean check on a component also skips the call when the object has been
		// destroyed.
		if (this.tipRewardRole)
		{
			this.tipRewardRole.SetShowTipRewardRole();
		}
	}

	public TaskStart taskStart;

	public TaskTip taskTip;

	public GameWinAni winAni;

	public TaskEndLessWave taskEndLessWave;

	public GameObject taskEndLessStart;

	public TipRewardRole tipRewardRole;

	public GameWinAni endLessWinAni;

	public Sprite[] resuceBossImg;

	private int soundidnex;
}
