/*
 * Routes clicks on the main menu's buttons to PanelMainMenu actions. Start binds the buttons to
 * one handler through EventTriggerListener, and OnEnable shows or hides the service button by
 * channel id. OnButtonClick ignores all input until PanelMainMenu.canClick is set, which
 * MainMenuInitAni does when its intro ends. Each accepted click first plays a sound and then calls
 * the matching PanelMainMenu method or SDK call.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenuBtnControl : MonoBehaviour
{
    //MainMenu界面
    public PanelMainMenu panelMainMenu;
    //按钮跳转
    public Button btnStart;
    public Button btnExit;
    public Button btnOption;
    public Button btnService;
    public Button btnCDKey;
    public Button btnEmail;
    public Button btnActivity;
    public Button btnLogin;
    public Button btn360;
    public Button btnLottery;
    void Start()
    {
        EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnExit.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnOption.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnLogin.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnService.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnCDKey.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnEmail.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnActivity.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btn360.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnLottery.gameObject).onClick = OnButtonClick;
    }
    //判断是否显示客服中心
    void OnEnable()
    {
        // The service button is hidden for exactly these four channel ids and shown for any other
        // id, checked again on every enable.
        if (AldeniaManager.GetInstance.GetChannelId() == "1000000"
            || AldeniaManager.GetInstance.GetChannelId() == "2000000"
            || AldeniaManager.GetInstance.GetChannelId() == "3000000"
            || AldeniaManager.GetInstance.GetChannelId() == "0001582")
        {
            this.btnService.gameObject.SetActive(false);
        }
        else
        {
            this.btnService.gameObject.SetActive(true);
        }
    }

    //按钮绑定函数
    void OnButtonClick(GameObject go)
    {
        if (!panelMainMenu.canClick)
        {
            return;
        }

        // The start button plays its own sound and every other button plays the back sound, before
        // the dispatch below.
        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Start);
            panelMainMenu.BtnStart();
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        }
        // This chain is separate from the sound choice, so the start button matches none of its
        // branches and only BtnStart runs for it.
        if (go == btnExit.gameObject)
        {
            panelMainMenu.BtnExit();
        }
        else if (go == btnOption.gameObject)
        {
            panelMainMenu.BtnOption();
        }
        else if (go == btnLogin.gameObject)
        {
            panelMainMenu.BtnLogin();
        }
        else if (go == btnEmail.gameObject)
        {
            panelMainMenu.BtnEmail();
        }
        else if (go == btnService.gameObject)
        {
            panelMainMenu.BtnService();
        }
        else if (go == btnCDKey.gameObject)
        {
            panelMainMenu.BtnCDKey();
        }
        else if (go == btnActivity.gameObject)
        {
            panelMainMenu.BtnActivity();
        }
        else if (go == btn360.gameObject)
        {
            // Shows the channel's about info and then starts SDK login, without going through
            // PanelMainMenu.
            AldeniaManager.GetInstance.ShowAboutChannel();
            LSDKManager.Instance.sdkInstance.Login();
        }
    }




}
