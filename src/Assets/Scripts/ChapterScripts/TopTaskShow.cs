/*
 * Shows the current chapter's goal in a top bar and keeps its numbers current. On enable it looks
 * up the selected chapter's settings, hides every goal container, and shows either the one that
 * matches the chapter type or, in endless mode, the endless wave counter. Each frame it reads
 * progress from ChapterMgr, EndLessModeMgr or FlyShootModel and rewrites only the numbers that
 * changed, popping them from double size back to normal. The cached counters and lastDis hold the
 * last value shown, and the change checks compare against them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 章节任务顶部栏显示信息表示
/// </summary>
public class TopTaskShow : MonoBehaviour
{
    public TaskShow taskShow;

    public Transform resuceBossTF; //解救boss章节

    public Transform saveCageTF; //打破猪圈章节

    public Transform resuceAnimalAllTF; //解救动物世界
    public Transform resuceAnimalWaveTF; //同时解救动物世界

    public Transform limitTimeTF; //限时拯救世界
    public Transform reachEndTF; //到达终点

    public Transform flyTimeTF; //飞生存换装备

    //限时拯救
    public SpriteNumber limitTimeNum;
    //同时数量
    public SpriteNumber waveNums;
    //同时继续数
    public SpriteNumber allAnimalNums;
    public SpriteNumber targetAnimalNums;

    //同时继续数
    public SpriteNumber allCageNums;
    public SpriteNumber targetCageNums;

    //飞生存换装备距离设置
    public SpriteNumber remainDisNum;


    public Transform endLessWaveTF;

    public SpriteNumber endLessWaveNum;
    
    /// <summary>
    /// These hold the last values written to the display. A counter is redrawn and popped only when
    /// the live value differs from its cached value.
    /// </summary>
    private int wavenum=0;
    private int targetanimalnum=0;
    private int targetSmashNum;

    //当前章节的详细数值
    private ChapterMgr.ChapterContrl chapterContrl;

    //记录上一次刷新的飞行距离
    private int lastDis = 0;

    void OnEnable()
    {
        // Resets each counter and its first two children to normal scale, which undoes a pop tween
        // that was cut off when the bar was last disabled. Each of these objects needs at least
        // two children.
        waveNums.transform.localScale = new Vector3(1, 1, 1);
        waveNums.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        waveNums.transform.GetChild(1).localScale = new Vector3(1, 1, 1);

        targetAnimalNums.transform.localScale = new Vector3(1, 1, 1);
        targetAnimalNums.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        targetAnimalNums.transform.GetChild(1).localScale = new Vector3(1, 1, 1);

        targetCageNums.transform.localScale = new Vector3(1, 1, 1);
        targetCageNums.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        targetCageNums.transform.GetChild(1).localScale = new Vector3(1, 1, 1);

        // The chapter settings are fetched again on every enable, so a newly selected chapter is
        // picked up before its goal is drawn.
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        showDetials();
    }

    // Update is called once per frame
    void Update()
    {
        updateDetials();
    }

    //一轮开始显示章节目标任务
    void showDetials()
    {
        // Because the counters start at zero, the first frame redraws only if progress is already
        // above zero. Otherwise the starting values set below stay on screen.
        wavenum = 0;//初始化同时解救值
        targetanimalnum = 0;//初始化
        targetSmashNum = 0;//初始化

        // Hiding everything first leaves at most one goal container active.
        hideTFs();
        if (Data.self.endlessMode)
        {
            endLessWaveTF.gameObject.SetActive(true);
            // Endless mode ignores the chapter type and starts the wave counter at 1.
            endLessWaveNum.setNumber(1);
            return;
        }
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Boss:
                resuceBossTF.gameObject.SetActive(true);
                // The boss sprite is chosen by using the chapter's boss enum as an index into
                // taskShow.resuceBossImg.
                resuceBossTF.GetComponent<Image>().sprite = taskShow.resuceBossImg[(int)chapterContrl.bossEnum];
                break;
            case ChapterTargetType.Resuce_Animal:
                resuceAnimalAllTF.gameObject.SetActive(true);
                allAnimalNums.setNumber(0);
                targetAnimalNums.setNumber(chapterContrl.resuceAnimalNum);
                break;
            case ChapterTargetType.Resuce_Animal_Mode:
                resuceAnimalWaveTF.gameObject.SetActive(true);
                // The wave counter starts at the full wave count and counts down in updateDetials
                // as waves are rescued.
                waveNums.setNumber(chapterContrl.resuceAnimalModeNums);
                break;
            case ChapterTargetType.Limit_Time:
                limitTimeTF.gameObject.SetActive(true);
                limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                break;
            case ChapterTargetType.Reach_End:
                reachEndTF.gameObject.SetActive(true);
                break;
            case ChapterTargetType.FlyDistance:
                flyTimeTF.gameObject.SetActive(true);
                remainDisNum.setNumber(chapterContrl.targetDis);
                break;
            case ChapterTargetType.SmashCage:
                saveCageTF.gameObject.SetActive(true);
                allCageNums.setNumber(0);
                targetCageNums.setNumber(chapterContrl.smashCageNum);
                break;
            default:
                break;
        }
    }



    //每帧更新数据显示
    void updateDetials()
    {
        if (Data.self.endlessMode)
        {
            // A wave number of 0 is shown as 1, so this counter never reads 0.
            endLessWaveNum.setNumber(EndLessModeMgr.Instance.waveNum != 0 ? EndLessModeMgr.Instance.waveNum : 1);
            return;
        }
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Boss:
                break;
            case ChapterTargetType.Resuce_Animal:
                if (targetanimalnum != ChapterMgr.self.CurResucedEnemyNum)
                {
                    targetanimalnum = ChapterMgr.self.CurResucedEnemyNum;
                    allAnimalNums.setNumber(targetanimalnum);
                    // Pop effect: the number jumps to double size and shrinks back to 1 over 0.4
                    // seconds.
                    allAnimalNums.transform.localScale = new Vector3(2, 2, 2);
                    allAnimalNums.transform.DOScale(1,0.4f);

                }
                break;
            case ChapterTargetType.Resuce_Animal_Mode:
                if (wavenum != ChapterMgr.self.CurResucedEnemyWaveNum)
                {
                    // Shows the remaining waves, counting the current one. With 3 waves and 1
                    // rescued it shows 3; with 3 rescued it shows 1; at 4 the result is 0, which
                    // is clamped to 1.
                    int temp = chapterContrl.resuceAnimalModeNums - ChapterMgr.self.CurResucedEnemyWaveNum + 1;
                    waveNums.setNumber(temp > 0 ? temp : 1);
                    wavenum = ChapterMgr.self.CurResucedEnemyWaveNum;

                    waveNums.transform.localScale = new Vector3(2, 2, 2);
                    waveNums.transform.DOScale(1, 0.4f);
                }

                // The wave panel is hidden once the game is won; this is checked every frame.
                if (Data.self.isGameWin)
                {
                    resuceAnimalWaveTF.gameObject.SetActive(false);
                }

                break;
            case ChapterTargetType.Limit_Time:
                // The time limit is redrawn every frame and truncated to whole seconds.
                limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                break;
            case ChapterTargetType.Reach_End:
                break;
            case ChapterTargetType.FlyDistance:
                // FlyShootModel may not exist yet, and until it does the distance set in
                // showDetials stays. Because lastDis starts at 0, a shown distance of 0 also
                // causes no redraw.
                if (FlyShootModel.self != null)
                {
                    if (lastDis != FlyShootModel.self.showDis)
                    {
                        lastDis = FlyShootModel.self.showDis;
                        // Remaining distance is the target minus the distance shown so far, for
                        // example 500 - 120 = 380.
                        int temp = chapterContrl.targetDis - lastDis;
                        remainDisNum.setNumber(temp);
                    }
                }
                break;
            case ChapterTargetType.SmashCage:
                if (targetSmashNum != ChapterMgr.self.CurSmashCageNum)
                {
                    targetSmashNum = ChapterMgr.self.CurSmashCageNum;
                    allCageNums.setNumber(targetSmashNum);
                    allCageNums.transform.localScale = new Vector3(2, 2, 2);
                    allCageNums.transform.DOScale(1, 0.4f);
                }
                break;
            default:
                break;
        }
    }


    //隐藏所有章节任务栏下的选项
    void hideTFs()
    {
        // Turns off all eight goal containers so showDetials can enable just one.
        resuceBossTF.gameObject.SetActive(false);
        saveCageTF.gameObject.SetActive(false);
        resuceAnimalAllTF.gameObject.SetActive(false);
        resuceAnimalWaveTF.gameObject.SetActive(false);
        limitTimeTF.gameObject.SetActive(false);
        flyTimeTF.gameObject.SetActive(false);
        reachEndTF.gameObject.SetActive(false);
        endLessWaveTF.gameObject.SetActive(false);
    }

}
