/*
 * Starts endless mode from the goal panel. The button closes the goal and chapter panels, then
 * runs a coroutine on ChapterMgr that shows loading, flags endless mode and resets weather. Once
 * the scene has loaded, it spawns the chosen player and follower at StartPoint, initialises the
 * mode manager and opens the game panel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 无尽模式开始按钮（PanelLevelGoalEndLess 的开始按钮上，体力已由 BtnStart 扣除）：
/// 与 ChapterMgr 进关卡一样加载无尽模式场景、放入角色，然后 EndLessModeMgr.Init 与打开 GamePanel
/// </summary>
public class BtnEndless : MonoBehaviour
{
    public const string sceneName = "EndLessMode";      //无尽模式场景

    public void btnWujin()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "开始", "无尽模式");

        PanelLevelGoalEndLess.self.exitPanel();
        PanelSelectChapter.self.exitPanel();

        //协程放在常驻的 ChapterMgr 上（本按钮所在界面已关闭）
        ChapterMgr.self.StartCoroutine(goIntoEndLess());
    }

    IEnumerator goIntoEndLess()
    {
        UiMgr.self.panelLoading.openPanel();
        Data.self.endlessMode = true;
        WeatherMgr.Instance.Init();
        // Waiting on the nested load coroutine ensures the new scene, and its StartPoint object,
        // exists before Find runs.
        yield return ChapterMgr.self.StartCoroutine(UiMgr.self.panelLoading.LoadScene(sceneName));

        ChapterMgr.self.SetInitData();
        Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity);
        Player.self.IsShiYong = false;
        Instantiate(GamePlayers.self.followCs[Data.self.curFollowCI].gameObject, GameObject.Find("StartPoint").transform.position, Quaternion.identity);

        EndLessModeMgr.Instance.Init();
        GamePanel.OpenPanel();
    }
}
