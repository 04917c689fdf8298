/*
 * Controls the side-scrolling fly-shoot mode. It drives the plane (FollowC) through SetFlyModel's
 * start, idle and run states. OnEnable measures the camera's visible area at the target's depth,
 * and FlyEnemyWaveCreat uses that area to place spawns. SetAccelerateMode pushes speed multipliers
 * to the backgrounds, sky enemies, attracts, coin spawns and the wave runner, and Update ends
 * acceleration when its time runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KV;
using System;

public class FlyShootModel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDisable.
    /// </summary>
    public static FlyShootModel self;

    public FlyModelState curFlyModelState;
    public Transform targetPos;
    public GameObject flyEnemyWave;
    public Camera thisCamera;
    public GameObject brackGround;
    public GameObject BrackGroundCamera;
    public GameObject TeachCamera;
    public GameObject flyCloud;

    /// <summary>
    /// Lower-left y and z of the view, and its height and width, at the target's distance from the
    /// camera; SetCameraArea fills them.
    /// </summary>
    [System.NonSerialized]
    public float cameraLimitY;
    [System.NonSerialized]
    public float cameraLimitZ;
    [System.NonSerialized]
    public float cameraYArea;
    [System.NonSerialized]
    public float cameraZArea;

    [System.NonSerialized]
    public bool BeInFlyShootModelOver;
    [System.NonSerialized]
    public float cameraDeepth;
    ChangeMaterialOffest[] backGroundOffset;
    List<CoinSpawn> coinSpawns;

    /// <summary>
    /// offsetAdd speeds up the backgrounds, pathSpeedAdd the enemies, attracts and coins, and
    /// spawnWaveAdd the wave timers. When acceleration ends each is replaced by -1.
    /// </summary>
    public float offsetAdd;
    public float pathSpeedAdd;
    public float spawnWaveAdd;
    [System.NonSerialized]
    public bool isAccelerate = false;
    private float endAccelerateTm;

    public GameObject accelerateEffect;

    /// <summary>
    /// 对应的距离
    /// </summary>
    [System.NonSerialized]
    public int showDis;
    private static Action fc;

    void Awake()
    {
        self = this;
        if (BrackGroundCamera == null)
        {
            BrackGroundCamera = transform.FindChild("BrackGroundCamera").gameObject;
        }
        // Gathered once, so only background children present at Awake are sped up.
        backGroundOffset = brackGround.GetComponentsInChildren<ChangeMaterialOffest>();
    }

    void OnEnable()
    {
        SetCameraArea();
        thisCamera.gameObject.SetActive(false);
        BrackGroundCamera.SetActive(false);
        flyEnemyWave.SetActive(false);
        BeInFlyShootModelOver = false;
        flyCloud.SetActive(false);
        // The x distance from the camera to the target.
        cameraDeepth = thisCamera.transform.position.x - targetPos.position.x;
        if (TeachCamera)
        {
            TeachCamera.SetActive(false);
        }
        isAccelerate = false;
        coinSpawns = new List<CoinSpawn>();
    }

    private void OnDisable()
    {
        if(Data.self)
        {
            Data.self.beFlyModel = false;
        }
        self = null;
    }

    void Update()
    {
        if (!Data.self.beFlyModel) return;

        // The dialog opens once the plane's fly animation has finished, except when
        // FollowC.isNoBossFly is set.
        if (!BeInFlyShootModelOver && FollowC.self.BeInFlyModelAni && FollowC.self.beChangeFlyAniOver && !FollowC.self.isNoBossFly)
        {
            BeInFlyShootModelOver = true;
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJEscape);
        }

        if (isAccelerate)
        {
            // Ends acceleration at the time computed by SetAccelerateMode.
            if (Tool.time >= endAccelerateTm)
            {
                SetAccelerateMode(false, 0);
                Debug.Log("加速结束了");
            }
        }
    }


    /// <summary>
    /// 飞行模式不用走出生事件和结束事件
    /// </summary>
    /// <param name="state"></param>
    public void SetFlyModel(FlyModelState state)
    {
        // The state is stored before the switch, so Fly_End only records the state.
        curFlyModelState = state;
        switch (state)
        {
            case FlyModelState.Fly_Start:
                SetFlyStart();
                break;
            case FlyModelState.Fly_Idle:
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.flyShootPanel.SetActive(true);
                    GamePanel.self.playerSkillBtn[2].gameObject.SetActive(false);
                }
                break;
            case FlyModelState.Fly_Run:
                // Turns on the wave runner, whose Update starts spawning now that the state is
                // Fly_Run.
                SetFlyRun();
                flyCloud.SetActive(true);
                break;
            case FlyModelState.Fly_End:
                break;
        }
    }

    void SetFlyStart()
    {
        Data.self.beFlyModel = true;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.flyShootPanel.gameObject.SetActive(false);
            GamePanel.self.nomalPanel.gameObject.SetActive(false);
        }
        if (FollowC.self.isNoBossFly)
        {
            FollowC.self.SetState(FollowC.StateEnum.ToSky);
        }
        else
        {
            FollowC.self.SetFlyModel();
        }
    }

    void SetFlyRun()
    {
        if (!flyEnemyWave.activeSelf)
        {
            flyEnemyWave.SetActive(true);
        }
        FollowC.self.SetFlyControl(true);
        Data.self.beBtnDisable = false;   //不能点击按钮切换飞机的时候会让
    }

    /// <summary>
    /// Swaps to this mode's camera and background, hides the ground player and switches the music
    /// to the sky track.
    /// </summary>
    public void SetChangeFlyBackGround()
    {
        thisCamera.gameObject.SetActive(true);
        CameraMgr.self.thisCamera.gameObject.SetActive(false);
        brackGround.SetActive(true);
        Player.self.gameObject.SetActive(false);
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.m_BG_Sky);
    }
    void SetCameraArea()
    {
        // The corners are taken at the depth of the target. If the top corner has y 5 and the
        // lower-left has y -5, cameraYArea is 10.
        Vector3[] aa = Tool.GetCorners(thisCamera, Mathf.Abs(targetPos.position.x - thisCamera.transform.position.x));
        cameraLimitY = aa[2].y;      //左下角
        cameraLimitZ = aa[2].z;
        cameraYArea = aa[0].y - aa[2].y;    //上边减下边
        cameraZArea = aa[1].z - aa[0].z;    //右边减左边
    }

    public void AddToCoinSpawn(CoinSpawn coinSpawn)
    {
        if (coinSpawns.Contains(coinSpawn))
        {
            return;
        }
        coinSpawns.Add(coinSpawn);
    }
    public void RemoveFromCoinSpawn(CoinSpawn coinSpawn)
    {
        if (!coinSpawns.Contains(coinSpawn))
        {
            return;
        }
        coinSpawns.Remove(coinSpawn);
    }

    #region 加速模式
    /// <summary>
    /// A start request while already accelerating is ignored, so the end time is not extended. A
    /// stop request always goes through and sends -1 to every receiver.
    /// </summary>
    public void SetAccelerateMode(bool isAccelerate, float accelerateTm = 0)
    {
        if (this.isAccelerate)
        {
            if (isAccelerate) return;
        }
        this.isAccelerate = isAccelerate;
        //所有背景动起来
        //所有物体动起来
        //敌人动起来
        float offsetAdd = this.offsetAdd;
        float pathSpeedAdd = this.pathSpeedAdd;
        float spawnWaveAdd = this.spawnWaveAdd;
        if (!isAccelerate)
        {
            offsetAdd = -1;
            pathSpeedAdd = -1;
            spawnWaveAdd = -1;
            // The plane's shooting, buttons and pose are restored only if it is still in its
            // Accelerate state. The plane then stays invincible for 2 s.
            if (FollowC.self.curStateType == FollowC.StateEnum.Accelerate)
            {
                FollowC.self.SetCanShoot(true);
                Data.self.beBtnDisable = false;
                if (FollowC.self.accelerateEffect)
                {
                    FollowC.self.accelerateEffect.SetActive(false);
                }
                FollowC.self.bear.SetStateType(PlaneBear.StateType.Pose);
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Attack);
                FollowC.self.BeInvincible = true;
                if (accelerateEffect)
                {
                    accelerateEffect.SetActive(false);
                }
                if (FollowC.self.MyHPTF)
                {
                    FollowC.self.MyHPTF.transform.localScale = Vector3.one;
                }
                Tool.SetCoroutine(this, () => { FollowC.self.BeInvincible = false; }, 2f);
            }
        }
        else
        {
            // With accelerateTm 5 at Tool.time 100, Update ends acceleration at 105.
            endAccelerateTm = accelerateTm + Tool.time;
            FollowC.self.SetCanShoot(false);
            Data.self.beBtnDisable = true;
            FollowC.self.SetState(FollowC.StateEnum.AccelerateReady);
        }

        for (int i = 0; i < backGroundOffset.Length; i++)
        {
            backGroundOffset[i].SetDoubleSpeed(offsetAdd);
        }
        // Only objects registered at this moment are updated. Enemies spawned later get the
        // multiplier in FlyEnemyWaveCreat by checking isAccelerate.
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            Data.self.curSkyEnemyBionts[i].SetDoubleSpeed(pathSpeedAdd);
        }
        for (int i = 0; i < Data.self.attracts.Count; i++)
        {
            Data.self.attracts[i].SetDouble(pathSpeedAdd);
        }
        for (int i = 0; i < coinSpawns.Count; i++)
        {
            coinSpawns[i].SetDoubleSpeed(pathSpeedAdd);
        }
        flyEnemyWave.GetComponent<FlyEnemyWave>().SetDoubleSpeed(spawnWaveAdd);
    }
    #endregion

}
