//Assembly-CSharp.dll!TaskStart

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the chapter-start banner with the target icon, number and text, then hides itself when its
/// animation ends.
/// </summary>
public class TaskStart : MonoBehaviour
{
	private void Update()
	{
		if (this.myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears every target view first, then enables only the one matching the chapter type.
	/// Reach_End and FlyDistance share task_ReachEnd, and any other type shows no view. The text
	/// lines are filled afterwards.
	/// </summary>
	public void ShowTaskStart(ChapterMgr.ChapterContrl chapterContrl)
	{
		base.gameObject.SetActive(true);
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
		this.HideTransform();
		switch (chapterContrl.chapterType)
		{
		case ChapterTargetType.Resuce_Boss:
			this.task_ResuceBoss.gameObject.SetActive(true);
			// resuceBossImg in TaskShow is indexed by bossEnum, so it needs one sprite per boss.
			this.resuceBossImg.sprite = this.taskShow.resuceBossImg[(int)chapterContrl.bossEnum];
			break;
		case ChapterTargetType.Resuce_Animal_Mode:
			this.task_ResuceAnimalWave.gameObject.SetActive(true);
			this.resuceAnimalWaveNum.setNumber(chapterContrl.resuceAnimalModeNums);
			break;
		case ChapterTargetType.Resuce_Animal:
			this.task_ResuceAnimals.gameObject.SetActive(true);
			this.resuceAnimalsNum.setNumber(chapterContrl.resuceAnimalNum);
			break;
		case ChapterTargetType.SmashCage:
			this.task_SaveCage.gameObject.SetActive(true);
			this.saveCageNum.setNumber(chapterContrl.smashCageNum);
			break;
		case ChapterTargetType.Limit_Time:
			this.task_LimitTime.gameObject.SetActive(true);
			this.limitTimeNum.setNumber((int)chapterContrl.limitTime);
			break;
		case ChapterTargetType.Reach_End:
			this.task_ReachEnd.gameObject.SetActive(true);
			break;
		case ChapterTargetType.FlyDistance:
			this.task_ReachEnd.gameObject.SetActive(true);
			break;
		}
		this.ShowTaskWord(chapterContrl);
	}

	private void HideTransform()
	{
		this.task_ResuceBoss.gameObject.SetActive(false);
		this.task_ResuceAnimalWave.gameObject.SetActive(false);
		this.task_ResuceAnimals.gameObject.SetActive(false);
		this.task_SaveCage.gameObject.SetActive(false);
		this.task_LimitTime.gameObject.SetActive(false);
		this.task_ReachEnd.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills Text slot j from the matching TaskWord entry and hides slots beyond that entry's word
	/// count. If several entries share a chapter type, the last one wins.
	/// </summary>
	private void ShowTaskWord(ChapterMgr.ChapterContrl chapterContrl)
	{
		for (int i = 0; i < this.taskWords.Length; i++)
		{
			if (chapterContrl.chapterType == this.taskWords[i].chapterType)
			{
				for (int j = 0; j < this.taskWordTX.Length; j++)
				{
					if (j < this.taskWords[i].taskwords.Length)
					{
						if (chapterContrl.chapterType == ChapterTargetType.Resuce_Boss)
						{
							// Boss chapters store their words in pairs, one pair per boss. For
							// example, bossEnum 2 reads indices 4 and 5.
							this.taskWordTX[j].text = this.taskWords[i].taskwords[(int)chapterContrl.bossEnum * 2 + j];
						}
						else
						{
							this.taskWordTX[j].text = this.taskWords[i].taskwords[j];
						}
						this.taskWordTX[j].gameObject.SetActive(true);
					}
					else
					{
						this.taskWordTX[j].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public TaskShow taskShow;

	public Animator myAnimator;

	public Text[] taskWordTX;

	public Transform task_ResuceBoss;

	public Transform task_SaveCage;

	public Transform task_ResuceAnimalWave;

	public Transform task_ResuceAnimals;

	public Transform task_LimitTime;

	public Transform task_ReachEnd;

	public Image resuceBossImg;

	public SpriteNumber saveCageNum;

	public SpriteNumber resuceAnimalWaveNum;

	public SpriteNumber resuceAnimalsNum;

	public SpriteNumber limitTimeNum;

	public TaskStart.TaskWord[] taskWords;

	[Serializable]
	public class TaskWord
	{
		public ChapterTargetType chapterType;

		public string[] taskwords;
	}
}
