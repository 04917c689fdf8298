/*
 * Shows and hides the help page. While it is active, it pushes its own close action onto
 * UiMgr.self.PanelAction and removes the last entry when disabled, so the list behaves as a stack
 * of back actions.
 */
using UnityEngine;

/// <summary>
/// 游戏帮助：玩法说明页（PanelGameOption 的子界面，同主菜单里的 CDKeyPanel：由它的按钮打开，返回关闭）
/// </summary>
public class PanelGameHelp : MonoBehaviour
{
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() => { exitPanel(); });
    }

    void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel()
    {
        this.gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }
}
