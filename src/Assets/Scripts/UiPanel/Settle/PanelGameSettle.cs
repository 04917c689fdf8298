/// <summary>
/// Keeps a pause overlay alive across scene loads. Enabling it pauses the game and pushes exitPanel
/// as the newest PanelAction entry; disabling it unpauses and pops the last entry.
/// </summary>
public class PanelGameSettle : UnityEngine.MonoBehaviour
{

    void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
    }

    public void openPanel()
    {
        this.gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

}
