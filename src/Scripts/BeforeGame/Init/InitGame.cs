/*
 * Shows the startup screen that leads from launch into the menu scenes. Awake and Start choose one
 * of two paths. One plays two intro animations, when PlayerPrefs "beShowAnimation" is not "1" or
 * ShowAniAgain is set, and the screen is not narrower than 16:9. The other goes straight to the
 * progress bar. Update runs LoadAni every frame as a state machine on loadState: 0–2 are the
 * animations, 3 is setup and 4 is progress. In state 4, UpdateLoad raises DisplayProgress and,
 * once it passes 0.98, loads "UIScene" and then "Clear" asynchronously, hooks up the pools and
 * opens the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InitGame : MonoBehaviour
{
    #region 成员
    public Transform animation1TF;
    public Transform animation2TF;
    public Transform progress;
    public Animator animation1;
    public Animator animation2;
    /// <summary>
    /// Holds the last sampled state of whichever intro animator is playing; its normalizedTime
    /// reaching 1 ends that animation stage.
    /// </summary>
    public AnimatorStateInfo curAnimatorState;
    public Transform btnBack;
    public Image progaressIma;
    public Text ProgressText;
    public Transform particle_load;
    public Transform particle_end;
    public Transform progressparticle;

    /// <summary>
    /// Progress shown on the bar, separate from the async operation's own progress; starting at
    /// 0.05 makes the bar read 5% before loading advances it.
    /// </summary>
    private float DisplayProgress = 0.05f;
    public bool ShowAniAgain;
    bool beCanClick;        // 可点击
    /// <summary>
    /// After loading finishes it is set to -1, which matches no case in LoadAni, so no state runs
    /// again.
    /// </summary>
    int loadState;          // 加载状态
    bool beShowAnimation;   // 是否显示进入动画
    /// <summary>
    /// Only the x component is used, to slide the progress particle between the start and end
    /// markers.
    /// </summary>
    Vector3 disPoint;       // 进度条坐标差
    Vector3 initPoint;      // 初始坐标
    /// <summary>
    /// Set by the most recent LoadGame call and reused for both scene loads; UpdateLoad polls its
    /// isDone.
    /// </summary>
    AsyncOperation SceneAsyncOperation;
    bool beUpdateLoad;      // 启动更新进度
    bool beLoadUiScene;     // 加载Ui场景
    bool beStartLoadUiScene;// 加载Ui场景
    bool beLoadClear;       // 加载Clear场景
    bool beStartLoadClear;  // 加载Clear场景
    #endregion

    #region 初始化事件
    void Awake()
    {
        // Keeping this object across scene loads lets UpdateLoad keep running after "UIScene"
        // replaces the current scene, and then go on to load "Clear".
        DontDestroyOnLoad(gameObject);
        beCanClick = false;
        // BtnBack ignores presses until this 2-second coroutine sets beCanClick.
        StartCoroutine(beClickDelay());

        // Runs in Awake so isOriresolution is already decided when Start picks a path.
        AutoScale();
    }

    void OnDisable()
    {
        // UpdateLoad deactivates this object after "Clear" has loaded, and deactivation destroys
        // it here.
        DestroyObject(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Only the exact string "1" counts as seen; a missing key does not match, so the
        // animations play.
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1" ? true : false;
        StepLoggerManager.Instance.SendStep(2);

        if (!beShowAnimation
            || ShowAniAgain)
        {
            // Screens that AutoScale flags as narrow skip the animations even on first launch, and
            // this branch leaves the seen flag unsaved.
            if (UiMgr.self.isOriresolution)
            {
                animation1TF.gameObject.SetActive(true);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(false);

                // The animations are marked seen before they finish, so an interrupted first run
                // still skips them next time.
                beShowAnimation = true;
                PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
                loadState = 0;
            }
            else
            {
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                // Jumps straight to progress setup; the bar stays still until BeUpdateLoad sets
                // beUpdateLoad 1.5 seconds later.
                loadState = 3;
                animation1.enabled = false;
                beUpdateLoad = false;
                StartCoroutine(BeUpdateLoad());
            }
        }
        else
        {
            animation1TF.gameObject.SetActive(false);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            loadState = 3;
            animation1.enabled = false;
            beUpdateLoad = false;
            StartCoroutine(BeUpdateLoad());
        }

        // Copied once here, so the particle's x is measured from where particle_load stood at
        // Start.
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;

        //最后播放主菜单音乐
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        // Shows the starting 5% at once, before state 4 begins refreshing the bar each frame.
        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    IEnumerator beClickDelay()
    {
        yield return new WaitForSeconds(2);
        beCanClick = true;
    }

    IEnumerator BeUpdateLoad()
    {
        yield return new WaitForSeconds(1.5f);
        beUpdateLoad = true;
    }
    #endregion

    #region 加载过程
    void Update()
    {
        LoadAni();
    }

    void LoadAni()
    {
        // States 0 and 3 do their setup and advance on the same frame, while states 1 and 2 wait
        // for their animation to finish.
        switch (loadState)
        {
            case 0:     // 初始
                animation1TF.gameObject.SetActive(true);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(false);
                loadState++;
                break;
            case 1:         // 动画1
                curAnimatorState = animation1.GetCurrentAnimatorStateInfo(0);
                // normalizedTime counts completed loops, so 1.0 means the first pass of the clip
                // has played through.
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState++;

                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(true);
                    progress.gameObject.SetActive(false);
                }
                break;
            case 2:         // 动画2
                curAnimatorState = animation2.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState++;

                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(false);
                    progress.gameObject.SetActive(true);

                    // Coming from the animations, progress starts at once without the 1.5-second
                    // delay used by the direct path.
                    beUpdateLoad = true;
                }
                break;
            case 3:     // 进度条加载
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                // The skip button is hidden once progress begins, since pressing it would only
                // repeat this state.
                btnBack.gameObject.SetActive(false);

                loadState++;

                StepLoggerManager.Instance.SendStep(3);
                break;
            case 4:
                // UpdateLoad may return early while a scene loads, but the bar is still redrawn
                // each frame; for example, 0.37 shows as "37%".
                UpdateLoad();
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                break;
        }
        // Runs after every state, so the particle follows fillAmount even while the bar is hidden.
        updateParticleLoad();
    }
    /// <summary>
    /// Below 0.9, each frame adds 0.02 plus 0.01, so from 0.05 the value climbs 0.03 per frame to
    /// about 0.92, then by 0.01 per frame until it passes 0.98. Above 0.98 neither step applies, so
    /// the value holds in the window where the scene loads run.
    /// </summary>
    void UpdateLoad()
    {
        // No progress until the animations end, the start delay expires or BtnBack is pressed.
        if (!beUpdateLoad) return;

        if (DisplayProgress < 0.9f)
        {
            DisplayProgress += 0.02f;
        }


        // 显示完成的时候更新加载进度
        if (DisplayProgress <= 0.98f)
        {
            DisplayProgress += 0.01f;
        }
        else if (DisplayProgress <= 0.99f)
        {
            // The UI scene load is started on one frame and checked on later frames, so Clear
            // cannot start until the UI scene is done.
            if (!beLoadUiScene)
            {
                if (!beStartLoadUiScene)
                {
                    StartCoroutine(LoadGame("UIScene"));
                    beStartLoadUiScene = true;
                }
                else
                {
                    // Holds here frame by frame until the async load reports isDone.
                    if (SceneAsyncOperation != null && !SceneAsyncOperation.isDone) return;
                    beLoadUiScene = true;
                }
            }
            else if (!beLoadClear)
            {
                if (!beStartLoadClear)
                {
                    // SceneAsyncOperation is overwritten here, so the isDone check below follows
                    // the Clear load.
                    StartCoroutine(LoadGame("Clear"));
                    beStartLoadClear = true;
                }
                else
                {
                    if (SceneAsyncOperation != null && !SceneAsyncOperation.isDone) return;
                    beLoadUiScene = true;
                    // Stops LoadAni from calling UpdateLoad again.
                    loadState = -1;

                    if (PanelCarport.self) 
                    { 
                        PanelCarport.self.gameObject.SetActive(false); 
                    }
                    // The rest of this block still runs in this call; OnDisable then destroys this
                    // object.
                    gameObject.SetActive(false);

                    // GameObject.Find returns only active objects, so UiPool and PathPool must be
                    // active in the loaded scenes when this runs.
                    Data.self.uiPool = GameObject.Find("UiPool").GetComponent<Pool>();
                    Data.self.uiPool.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
                    Data.self.pathPool = GameObject.Find("PathPool").GetComponent<Pool>();

                    // PanelTeach.self is assigned only if a PanelTeach child exists under the UI
                    // canvas.
                    Transform teachTF = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
                    if (teachTF)
                    {
                        PanelTeach.self = teachTF.GetComponent<PanelTeach>();
                    }

                    PanelMainMenu.OpenPanel();
                }
            }
        }
    }

    IEnumerator LoadGame(string name_scene)
    {
        // Application.LoadLevelAsync replaces the open scene; the operation is stored before
        // yielding so UpdateLoad can poll it.
        SceneAsyncOperation = Application.LoadLevelAsync(name_scene);
        yield return SceneAsyncOperation;
    }
    #endregion

    #region 按钮事件
    public void BtnBack()
    {
        if (!beCanClick) return;
        // Skips any animation still playing: state 3 hides the animations, and progress starts
        // without the 1.5-second delay.
        loadState = 3;
        beUpdateLoad = true;
    }
    #endregion

    void updateParticleLoad() {
        // Only x moves; at fillAmount 0.5 the particle sits halfway along the x offset from
        // particle_load to particle_end.
        progressparticle.position = new Vector3( initPoint.x + disPoint.x * progaressIma.fillAmount, progressparticle.position.y, progressparticle.position.z );
    }
    void AutoScale() {
        float maxresx = 960;
        float maxresy = 540;
        float scrx = 0;
        float scry = 0;
        scrx = Screen.width;
        scry = Screen.height;

        // 960/540 is about 1.78. A 1024×768 screen gives 1.33, which is below that, so
        // isOriresolution becomes false; a wider screen leaves the flag unchanged.
        float res = maxresx / maxresy;
        float scr = scrx / scry;

        if (scr < res) {
            UiMgr.self.isOriresolution = false;
        }
    }
}
