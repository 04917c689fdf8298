/*
 * Persistent UI root that holds the canvas, the loading and tip panels, audio clips and shared
 * enums. PanelAction is a stack of back callbacks: panels push one when enabled and pop it when
 * disabled, and Escape runs only the top one. Each frame it also releases the game panel's
 * joystick and attack button when no touch or mouse button is held. GetPanel finds a panel by name
 * under the canvas, or instantiates it from Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiMgr:MonoBehaviour
{

    public GameObject uiCanvas;
    /// <summary>
    /// 加载界面
    /// </summary>
    public PanelLoading panelLoading;
    //提示界面
    public PanelShowTips panelShowTips;

    public GameObject mapBackGround;
    public Transform mapBG;

    [System.Serializable]
    public class SkillAudio
    {
        /// <summary>
        /// Serializable so each skill's clip array can be set in the inspector.
        /// </summary>
        public AudioClip[] audioClips;
    }

    public SkillAudio[] playerSkillAudios;


    //游戏主界面背景音乐
    public AudioClip gameBgAudio;

    //Boss来临背景音乐
    public AudioClip BossBgAudio;

    [System.NonSerialized]
    public bool isOriresolution = true;

    public Camera UICamera;

    public enum DialogueEnum
    {
        StartDia,
        EndDia,
        BossDia,
        TriggerDia,
    }


    public enum DialogueType
    {
        Player, //主角
        FollowT,
        FollowC,
        Enemy, //怪物
    }


    [System.Serializable]
    public class DialogueOfRole
    {
        public DialogueType speaker;
        [TextArea(1, 2)]
        public string word;
    }

    public enum NumSpriteEnum
    {
        /// <summary>
        /// None is -1, so Yellow starts at 0.
        /// </summary>
        None = -1,
        Yellow,
        Red,
        White,
        Green,
        CoinsNum,
        RMBNum,
        LevelNum,
        LvNum,
        HurtNum,
        PowerNum,
        RMB_YellowNum,
        HeartNum,
        BossHp,
        WaveNum,
        HitNum,
        TargetNum,
        ChapterNum,
        RMB_Blue,
        DistanceNum,
        EndLessWaveNum,
        EndLessWaveNum1
    }



    public static UiMgr self;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        self = this;
    }

    void Start()
    {
        // At startup, sounds follow the music setting stored by Payment.
        if (Payment.GetInstance.IsOpenMusic())
        {
            SoundEffectMgr.self.SetAllSoundPlay();
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundStop();
        }
        if (self.mapBackGround)
        {
            self.mapBackGround.SetActive(false);
        }
    }

    public List<System.Action> PanelAction = new List<System.Action>();

    void Update()
    {

        // Escape is ignored while paying, while the teaching panel is open, while loading, or
        // while buttons are disabled.
        if (Input.GetKeyDown(KeyCode.Escape) && !Payment.GetInstance.GetIsPaying() && !PanelTeach.bePanelActive() &&
            !self.panelLoading.gameObject.activeSelf && !Data.self.beBtnDisable)
        {
            if (PanelAction.Count > 0)
            {
                // The callback is invoked but not removed; the panel's own disable handler pops
                // it.
                PanelAction[PanelAction.Count - 1].Invoke();
            }
        }

        // With no finger down and no left mouse button held, the joystick and attack button are
        // reset every frame, so a held state ends once input stops.
        if (Input.touchCount <= 0 && !Input.GetMouseButton(0))
        {
            if (GamePanel.bePanelActive())
            {
                GamePanel.self.SetJoySticMove();
                GamePanel.self.AttackBtnUp();
            }
        }

    }

    void OnApplicationQuit()
    {
        // Writes pending PlayerPrefs, including the energy timer data, to disk on quit.
        PlayerPrefs.Save();
    }

    public void setShadowColor(Transform _trans, bool beshadowchild)
    {
        UnityEngine.UI.Image _img = _trans.GetComponent<UnityEngine.UI.Image>();
        if (_img)
        {
            _img.color = Color.gray;
        }
        if (_img)
        {
            // Every Image in the subtree ends up with a 70% gray color, applied recursively to all
            // children.
            _img.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        int _n = _trans.childCount;
        for (int i = 0; i < _n; i++)
        {
            setShadowColor(_trans.GetChild(i), beshadowchild);
        }
    }

    //游戏数据加载进来
    public void loadGameData()
    {
        // Once the object pool exists, chapter select opens at once; otherwise the loading panel
        // builds the pool first.
        if (Data.self.objectPool)
        {
            PanelSelectChapter.OpenPanel();
        }
        else
        {
            self.panelLoading.SetLoadGamePool();
        }
    }


    public Transform GetPanel(string panelName)
    {

        // Transform.Find matches a child of the canvas by name or path.
        Transform resultobj = self.uiCanvas.transform.Find(panelName);
        if (resultobj)
        {
            return resultobj;
        }
        else
        {
            GameObject
                _obj = Instantiate(Resources.Load(panelName)) as GameObject;
            if (_obj)
            {
                // Parented with worldPositionStays set to false, so it keeps its prefab local
                // layout under the canvas.
                _obj.transform.SetParent(self.uiCanvas.transform, false);
                return _obj.transform;
            }
            return null;
        }
    }
}
