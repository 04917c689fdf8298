/*
 * Main menu panel held in a static self. OpenPanel reuses a direct child of the UI canvas named
 * "PanelMainMenu" or instantiates that resource. Opening pushes an exit-game action onto UiMgr's
 * PanelAction list. Hiding moves the panel 1000 units to the right rather than deactivating it,
 * and pops that action. Once the intro animation reports done, Update routes once to the offline
 * reward, the seven-day login or PanelBanHao. From then on it cycles a start hint: 2 s shown, 2 s
 * hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using LSDK;

public class PanelMainMenu : MonoBehaviour
{
    public static PanelMainMenu self;
    public Transform startAniTF;
    public Text ID;
    public Transform emailNumTF;
    public Text emailnum;
    public CDKeyPanel cdKeyPanel;
    public MainMenuInitAni initAni;
    public Transform btn360TF;
    public Texture sprite360;
    public Texture spriteAnZhi;
    public GameObject btnLottery;
    private bool checkLogin;
    [System.NonSerialized]
    public bool canClick;
    private Vector3 initPos;
    private bool beShowStartAni;

    public static bool bePanelActive()
    {
        // Being hidden by exitPanel's offset still counts as active, since the object stays
        // enabled.
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            // Transform.Find with a plain name searches only direct children of the canvas.
            Transform tf = UiMgr.self.uiCanvas.transform.Find("PanelMainMenu");
            if (tf)
            {
                self = tf.GetComponent<PanelMainMenu>();
            }
        }
        if (self == null)
        {
            GameObject obj = Instantiate(Resources.Load("PanelMainMenu")) as GameObject;
            obj.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
            obj.transform.GetComponent<PanelMainMenu>().openPanel();
        }
        else
        {
            self.openPanel();
        }
    }

    void Awake()
    {
        // initPos is recorded once, so openPanel can undo the off-screen shift made by exitPanel.
        initPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        //一直处于工作状态 防止屏幕休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        self = this;
        UiDepth.self.SetPanelDepthOrder(gameObject);
        AldeniaManager.GetInstance.SetMailCountListener();
        AldeniaManager.GetInstance.ShowServerControl();
        btnLottery.SetActive(false);
    }

    void Start()
    {
        GameDataSave.ReadGameData();
        if (AldeniaManager.GetInstance.GetIsHaveInternet())
        {
            Payment.GetInstance.InitOperator(true);
        }
        AldeniaManager.GetInstance.initPusePaymentData();
        // The login button shows only on the L360 or LAnZhi channels while Data.self.beLogin360 is
        // false. Its texture is chosen by channel.
        if (LBaseData.gameChannel == LGameChannel.L360 || LBaseData.gameChannel == LGameChannel.LAnZhi)
        {
            if (!Data.self.beLogin360)
            {
                btn360TF.gameObject.SetActive(true);
                btn360TF.GetComponent<RawImage>().texture = LBaseData.gameChannel == LGameChannel.L360 ? sprite360 : spriteAnZhi;
            }
            else
            {
                btn360TF.gameObject.SetActive(false);
            }
        }
        else
        {
            btn360TF.gameObject.SetActive(false);
        }
        StepLoggerManager.Instance.SendStep((int)LStepEvent.Link_mainEnter);
    }
    void OnEnable()
    {

    }

	void Update ()
    {
	    // checkLogin makes this branch run once per component. Without internet it opens
	    // PanelOnlineReward. With internet, if showSevenLogin returns false, it opens PanelBanHao.
	    // The ad page and step log are sent in both cases.
	    if(initAni.initAniOver && !checkLogin)
        {
            checkLogin = true;
            if (!AldeniaManager.GetInstance.GetIsHaveInternet())
            {
                PanelOnlineReward.OpenPanel();
            }            //每日登陆
            else if (!PanelSevenLogin.showSevenLogin())
            {
                PanelBanHao.OpenPanel();
            }
            showAdPage();
            StepLoggerManager.Instance.SendStep((int)LStepEvent.Link_loadAssetbundleRes_finish);
        }

        // showStartAni is called every frame but returns while beShowStartAni is set. The cycle is
        // show for 2 s, hide, wait 2 s, clear the flag, then show again on the next frame.
        if(initAni.initAniOver)
        {
            showStartAni();
        }
    }

    public void BtnExit()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        Debug.Log("退出游戏");
        if (Payment.GetInstance == null)
        {
            Debug.Log("Payment.GetInstance == null");
        }
        Payment.GetInstance.ExitGame();
    }

    public void openPanel()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        transform.position = new Vector3(initPos.x, initPos.y, initPos.z);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_logo);

        initMainMenu();
    }

    //退出面板
    public void exitPanel()
    {
        transform.position = new Vector3(initPos.x + 1000, initPos.y, initPos.z);
        // This pops the most recent PanelAction entry, matching the one initMainMenu pushes on
        // each open; an empty list is left alone.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void initMainMenu()
    {
        // Each open pushes one exit-game action and each exitPanel pops one, so opens and exits
        // need to pair up.
        UiMgr.self.PanelAction.Add(delegate()
        {
            BtnExit();
        });
        ID.text = "玩家编号：" + AldeniaManager.GetInstance.GetUID();
        emailNumTF.gameObject.SetActive(false);
        // Resetting the flag lets the start hint begin again. A coroutine still running from
        // before may clear it later.
        beShowStartAni = false;
    }

    public void showEmailNum(int count)
    {
        // A count of zero or less hides the badge.
        if (count > 0)
        {
            emailnum.text = count.ToString();
            emailNumTF.gameObject.SetActive(true);
        }
        else
        {
            emailNumTF.gameObject.SetActive(false);
        }
    }

    public void showAdPage()
    {
        AldeniaManager.GetInstance.GetAdPage();
    }

    void showStartAni()
    {
        if (beShowStartAni)
        {
            return;
        }
        beShowStartAni = true;
        startAniTF.gameObject.SetActive(true);
        StartCoroutine(showStartAniDelay());
    }

    IEnumerator showStartAniDelay()
    {
        yield return new WaitForSeconds(2);
        startAniTF.gameObject.SetActive(false);
        StartCoroutine(canShowStartAni());
    }

    IEnumerator canShowStartAni()
    {
        yield return new WaitForSeconds(2);
        beShowStartAni = false;
    }

    public void BtnStart()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "开始按钮", "熊大坦克选择界面");
        exitPanel();
        PanelSelectTank.OpenPanel(false, false, false);
        UiMgr.self.panelShowTips.HideAll();
    }

    public void BtnOption()
    {
        PanelGameOption.OpenPanel();
    }
    public void BtnLogin()
    {
        PanelSevenLogin.OpenPanel();
    }
    public void BtnActivity()
    {
        AldeniaManager.GetInstance.ShowActivityPage();
    }
    public void BtnService()
    {
        AldeniaManager.GetInstance.OpenKefu();
    }

    public void BtnCDKey()
    {
        // When InitSet.self.beCheckCD is set, the stored cdKey is redeemed directly; otherwise the
        // key entry panel opens.
        if (InitSet.self.beCheckCD)
        {
            AldeniaManager.GetInstance.giveUserReward(InitSet.self.cdKey);
        }
        else
        {
            cdKeyPanel.gameObject.SetActive(true);
        }
    }

    public void BtnEmail()
    {
        AldeniaManager.GetInstance.ShowMailAbout();
    }
}
