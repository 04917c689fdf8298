/*
 * Fills and animates the three target lines on the level-end screen. showSettleTarget resets ticks
 * and colours, then writes either the chapter's normal targets with ticks for the ones met or the
 * endless-mode stats, and reveals the lines one by one. getSettleTarget computes the star score
 * from 0 to 3 using the same chapter conditions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static ChapterMgr;

public class SettleTarget : MonoBehaviour {
	
	//恭喜破关界面展示给玩家的目标
	public Transform[] targetList;
	public Text[] targetTexts;
	//拿到的对勾图片
	public Transform[] targetGet;
	private Color noColor;
	private Color getColor;

	const float getAppearTime = 0.1f;
	private ChapterContrl chapterContrl;
	private void Awake()
	{
        // The unmet and met colours are copied from the first two texts as set in the scene,
        // before any code recolours them; alpha is dropped, so both become opaque.
        noColor  = new Color(targetTexts[0].color.r, targetTexts[0].color.g, targetTexts[0].color.b);
        getColor = new Color(targetTexts[1].color.r, targetTexts[1].color.g, targetTexts[1].color.b);
	}


	//展示结算界面的各种信息
	public void showSettleTarget(bool success, bool endLess)
	{
		hideTransform();
		if(!endLess)
		{
			ShowNomalLevel(success);
		}
		else
		{
            ShowEndLess();
		}
		StartCoroutine(showAni());
	}

	void ShowNomalLevel(bool success)
	{
		// The chapter is picked by Data's selected chapter index at the time of display.
		chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
		//第一个目标是默认显示的
		targetTexts[0].text = "1.";
		targetTexts[0].color = getColor;

		ChapterTargetType type = chapterContrl.chapterType;
		
		switch(type)
		{
		case ChapterTargetType.Resuce_Animal_Mode:
			targetTexts[0].text += "击败" + chapterContrl.resuceAnimalModeNums + "波病毒怪";
			break;
		case ChapterTargetType.Resuce_Animal:
			targetTexts[0].text += "击败" + chapterContrl.resuceAnimalNum + "只病毒怪";
			break;
		case ChapterTargetType.Resuce_Boss:
			targetTexts[0].text += "击败" + Constant.self.GetBossName(chapterContrl.bossEnum);
			break;
		case ChapterTargetType.Limit_Time:
			targetTexts[0].text += "坚守阵地" + chapterContrl.limitTime + "秒";
			break;
		case ChapterTargetType.Reach_End:
			targetTexts[0].text += "抵达终点";
			break;
		case ChapterTargetType.FlyDistance:
			targetTexts[0].text += "抵达终点";
			break;
		case ChapterTargetType.SmashCage:
			targetTexts[0].text += "拯救" + chapterContrl.smashCageNum + "只小动物";
			break;
		}

        targetTexts[1].text = "2.在" + chapterContrl.levelStarsCondition[1].conditionNum + "秒内过关";
        targetTexts[2].text = "3.在" + chapterContrl.levelStarsCondition[2].conditionNum + "秒内过关";

		if(success)
		{
			targetGet[0].gameObject.SetActive(true);
			
			// Targets 2 and 3 are ticked only when passGameUseTime is below the conditionNum at
			// indices 1 and 2.
			if(Data.self.passGameUseTime < chapterContrl.levelStarsCondition[1].conditionNum)
			{
				targetGet[1].gameObject.SetActive(true);
				targetTexts[1].color = getColor;
			}
			
			if(Data.self.passGameUseTime < chapterContrl.levelStarsCondition[2].conditionNum)
			{
				targetGet[2].gameObject.SetActive(true);
				targetTexts[2].color = getColor;
			}
		}
	}

    void ShowEndLess()
    {
        // Endless mode shows stats only and sets no ticks or met colours.
        targetTexts[0].text = "1.前进" + (int)EndLessModeMgr.Instance.moveDistance + "米";
        targetTexts[1].text = "2.通过第" + EndLessModeMgr.Instance.waveNum + "站";
        targetTexts[2].text = "3.拯救" + 2 + "个小坏蛋";
    }

	IEnumerator showAni()
	{
		// Lines appear getAppearTime (0.1) apart through Data's game delay.
		targetList[0].gameObject.SetActive(true);
		//延迟添加下一个目标
		yield return StartCoroutine(Data.self.GameDelayTime(getAppearTime));
		targetList[1].gameObject.SetActive(true);
		yield return StartCoroutine(Data.self.GameDelayTime(getAppearTime));
		targetList[2].gameObject.SetActive(true);
	}

	//返回结算界面的最终星级分数（0到3）
	public int getSettleTarget(bool success)
	{
		chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];

		int starScore = 0;

		if(success)
		{
			starScore++;
			
			// Each condition met adds a star on its own, so finishing in 40 with limits of 50 and
			// 30 scores 2.
			if(Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[1].conditionNum)
			{
				starScore++;
			}
			
			if(Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[2].conditionNum)
			{
				starScore++;
			}
		}

		return starScore;
	}
	//隐藏结算界面的所有信息
	void hideTransform()
	{
		for(int i = 0;i < targetGet.Length;i++)
		{
			targetGet[i].gameObject.SetActive(false);
		}

		for(int i = 0;i < targetList.Length;i++)
		{
			targetList[i].gameObject.SetActive(false);
		}

		// This loop indexes targetTexts by the length of targetList, so targetTexts must be at
		// least as long as targetList.
		for(int i = 0;i < targetList.Length;i++)
		{
			targetTexts[i].color = noColor;
		}
	}
}
