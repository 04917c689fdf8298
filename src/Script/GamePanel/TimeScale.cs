using UnityEngine;

/// <summary>
/// 游戏暂停（Time.timeScale 0/1）。
/// 暂停可以叠加（如结算界面上再开 VIP 界面）：每个 SetPause(true) 对应一个 SetPause(false)，全部解除后才恢复。
/// </summary>
public static class TimeScale
{
    static int pauseNum = 0;    //当前叠加的暂停数

    public static void SetPause(bool pause)
    {
        //时间已被别处恢复（如 DeadLine 直接设 Time.timeScale = 1），之前的暂停作废
        if (Time.timeScale != 0)
        {
            pauseNum = 0;
        }

        if (pause)
        {
            pauseNum++;
        }
        else if (pauseNum > 0)
        {
            pauseNum--;
        }
        Time.timeScale = pauseNum > 0 ? 0 : 1;
    }

    public static bool GetCurIsPause()
    {
        return pauseNum > 0 && Time.timeScale == 0;
    }
}
