/*
 * Shows an offer to use a given tank or plane free for the level, and pauses the game while open.
 * Opening records the role, the caller's callback and whether the level has already started. Try
 * marks the saved role as being tried and swaps it in. Back only closes, and if the level has not
 * started yet, it also starts the level task animation. Both report the choice to the callback
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 试用角色：关卡中推荐一个角色免费试用本关。
/// 试用：坦克由 ChapterMgr.SwitchPlayer 空投（CreatNewPlayer 换上，Player.IsShiYong），飞机由 Data.CreatNewPlane 换上；
/// 原来的角色记在 Data.tryLastPlayerI/tryLastFollowCI，关卡结束（GamePanel、结算界面）时换回。
/// 不试用：关闭；若是开场（游戏还没开始）则开始关卡任务。
/// </summary>
public class PanelTryUseRole : MonoBehaviour
{
    public const string panelName = "PanelTryUseRole";

    public static PanelTryUseRole self;

    public Text tryWord;

    public Button btnBack;

    public Button btnTry;

    RoleType roleType;
    int roleI;
    bool beGameStart;       //打开时关卡是否已开始（开场由 Player.SetTeach 打开时还没开始）
    System.Action<bool> callback;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 打开试用界面（flag1、flag2：调用方都传 false，面板不区分；callback 关闭时告知是否试用）
    /// </summary>
    public static void OpenPanel(RoleType roleType, int roleI, bool flag1 = false, bool flag2 = false, System.Action<bool> callback = null)
    {
        if (self == null)
        {
            // The instance is fetched from UiMgr on the first open and kept in self.
            Transform tran = UiMgr.self.GetPanel(panelName);
            if (tran)
            {
                self = tran.GetComponent<PanelTryUseRole>();
            }
        }
        self.openPanel(roleType, roleI, callback);
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnTry.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        // Each enable adds one pause and one back action, and OnDisable removes the newest action
        // and one pause, so the two must stay paired.
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();
    }

    public void openPanel(RoleType roleType, int roleI, System.Action<bool> callback)
    {
        this.roleType = roleType;
        this.roleI = roleI;
        this.callback = callback;
        // Read before the panel shows, so Back knows whether closing must also start the level.
        beGameStart = ChapterMgr.self.GameStart;
        GamePanel.self.SetJoySticMove();
        this.gameObject.SetActive(true);

        string name = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;
        tryWord.text = name + "前来助战，" + "\n" + "是否免费试用本关？";
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnTry.gameObject)
        {
            BtnTry();
        }
    }

    /// <summary>
    /// 不试用
    /// </summary>
    public void BtnBack()
    {
        // exitPanel comes first so OnDisable unpauses before the task animation or the callback
        // runs.
        exitPanel();
        if (!beGameStart)
        {
            GamePanel.self.setStartTaskAni();
        }
        CallBack(false);
    }

    /// <summary>
    /// 试用：换上角色（本关有效）
    /// </summary>
    public void BtnTry()
    {
        exitPanel();
        if (roleType == RoleType.T_Tank)
        {
            // Only the tank goes through ChapterMgr.SwitchPlayer; the plane is replaced directly
            // by Data.CreatNewPlane with roleI.
            Data.self._savePlayers[roleI].beTry = BeTry.Try_ing;
            ChapterMgr.self.SwitchPlayer();
        }
        else
        {
            Data.self._saveFollowC[roleI].beTry = BeTry.Try_ing;
            Data.self.CreatNewPlane(roleI);
        }
        CallBack(true);
    }

    void CallBack(bool beTry)
    {
        if (callback != null)
        {
            // Cleared before invoking, so a Back or Try triggered again from inside the callback
            // cannot call it a second time.
            System.Action<bool> call = callback;
            callback = null;
            call(beTry);
        }
    }
}
