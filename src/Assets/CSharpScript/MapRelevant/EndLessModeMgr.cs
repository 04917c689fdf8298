/*
 * Runs endless mode: it keeps a chain of road pieces ahead of the player, spawns one enemy wave at
 * a time, inserts supply stations between waves, places distance signs and scrolls clouds. Update
 * runs the station, road, sign and cloud checks every frame. The station check sets canCreatEnemy,
 * and the road check needs it together with isMissionOver before it spawns a wave; SetMissionOver
 * sets isMissionOver again when a wave object is handed back. Roads, enemies, stations and signs
 * all come from a pool keyed by name and built on prefabList. SetPlayerComeIn must run before any
 * sign or station appears, because both checks wait for playerComeInEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LS;
using LitJson;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class EndLessModeMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the Instance getter only logs when it is unset and still returns null.
    /// </summary>
    private static EndLessModeMgr mInstance;

    [HideInInspector]
    public int waveNum;
    [HideInInspector]
    public int roadNum;
    [CNName("同时存在的最大路块数")]
    public int roadLimit;
    [CNName("最左侧空气墙")]
    public Transform door;
    [CNName("关卡难度基数")]
    public int levelOrigion;
    [CNName("难度系数")]
    public int levelStep;
    [HideInInspector]
    public int curEnemyLevel;
    [CNName("随机的路块列表 逗号分隔")]
    public string randomRoad;
    [CNName("随机的怪物列表 逗号分隔")]
    public string randomEnemy;
    [CNName("怪物出现距离区间，左值")]
    public int randomEnemyDisMin;
    [CNName("怪物出现距离区间，右值")]
    public int randomEnemyDisMax;
    /// <summary>
    /// Filled in Awake by splitting randomRoad and randomEnemy on commas with no trimming, so each
    /// entry must equal a prefab name exactly to be found.
    /// </summary>
    private string[] randomRoadList;
    private string[] randomEnemyList;

    [HideInInspector]
    public bool isMissionOver;
    private bool isStationCreat;
    private bool isStationAni;
    private bool isShowStationPanel;
    private GameObject stationObj;
    private GameObject roadSignsObj;
    /// <summary>
    /// CheckStation sets this when no station is due or when a station has finished. It is cleared
    /// when a station appears or a wave spawns, and CheckRoad spawns nothing while it is false.
    /// </summary>
    private bool canCreatEnemy;
    /// <summary>
    /// Wave at which the last station was created; a random station needs waveNum minus this to
    /// equal the drawn gap.
    /// </summary>
    private int lastShowStationWave;
    /// <summary>
    /// Highest waveNum among the configured stations, found in Init; random stations appear only
    /// after waveNum passes it.
    /// </summary>
    private int maxWaveNumInList;
    private SupplyStationClass curStationData;
    private int nextStationWave;
    /// <summary>
    /// World z of the newest sign, which CheckDistance uses to space periodic signs.
    /// </summary>
    private float lastSignPosZ;
    [HideInInspector]
    public float playerOrigionPosZ;
    [HideInInspector]
    public bool playerComeInEnd;
    /// <summary>
    /// Bag of enemy names not yet used in the current random cycle; OnLoadNextEnemy draws from it
    /// without repetition and refills it from randomEnemyList once it is empty.
    /// </summary>
    private List<string> mRandomEnemyList = new List<string>();
    /// <summary>
    /// Active sign objects, kept up to date by ShowPoolItem and HidePoolItem so the station check
    /// can wait while any of them is on screen.
    /// </summary>
    private List<GameObject> roadSignsObjList = new List<GameObject>();
    [HideInInspector]
    private bool isStationPlayAni;
    public AudioClip stationCreatAudio;

    #region 加载树 其他


    /// <summary>
    /// Road pieces in placement order: index 0 is the oldest, and the lastRoad anchor of the newest
    /// piece positions the next one.
    /// </summary>
    [HideInInspector]
    public List<GameObject> loadedRoadList = new List<GameObject>();
    /// <summary>
    /// Scripted enemy names indexed by waveNum; enemyLevelList is read with the same index, so it
    /// must be at least as long.
    /// </summary>
    [HideInInspector]
    public List<string> showEnemyList = new List<string>();
    [HideInInspector]
    public List<string> showRoadList = new List<string>();
    /// <summary>
    /// Per-wave distance the player must move before the next wave spawns; waves beyond the end of
    /// this list use a random distance instead.
    /// </summary>
    [HideInInspector]
    public List<int> roadIntervalList = new List<int>();
    [HideInInspector]
    public List<int> enemyLevelList = new List<int>();

    [HideInInspector]
    public List<SupplyStationClass> stationList = new List<SupplyStationClass>();

    [CNName("补给站固定配置")]
    public SupplyRandomStationClass randomStationData = new SupplyRandomStationClass();

    /// <summary>
    /// Fixed-distance signs, each shown once; isShow records that the sign has been shown.
    /// </summary>
    [HideInInspector]
    public List<DistanceClass> roadSignsList = new List<DistanceClass>();
    [CNName("每隔多少米出现路牌")]
    public int roadSignsInterval = 100;
    [CNName("路牌位置")]
    public Vector2 roadSignsPos = Vector2.zero;
    [CNName("加油站播放动画后多少秒可以移动")]
    public float stationAniCanMove = 10f;

    [HideInInspector]
    public List<CloudMoveClass> cloudData = new List<CloudMoveClass>();
    #endregion

    public List<GameObject> prefabList = new List<GameObject>();
    /// <summary>
    /// Hidden objects waiting to be reused, matched by name; activeList holds the objects currently
    /// handed out.
    /// </summary>
    private List<EndlessPrefab> poolList = new List<EndlessPrefab>();
    private List<EndlessPrefab> activeList = new List<EndlessPrefab>();
    [HideInInspector]
    public float curPlayerDis;
    public static EndLessModeMgr Instance
    {
        get
        {
            if (mInstance == null)
            {
                Debug.Log("mInstance is not Exist");
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Player z relative to the entry point; for example, entry at 40 and a current z of 175 give
    /// 135.
    /// </summary>
    public float moveDistance
    {
        get
        {
            return Player.self.transform.position.z - playerOrigionPosZ;
        }
    }

    // Use this for initialization
    void Awake()
    {
        mInstance = this;
        transform.position = Vector3.zero;
        randomRoadList = randomRoad.Split(',');
        randomEnemyList = randomEnemy.Split(',');
        // Seeds the first random cycle with every enemy name, keeping any duplicates.
        for (int i = 0; i < randomEnemyList.Length; i++)
        {
            mRandomEnemyList.Add(randomEnemyList[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CheckStation runs first so that canCreatEnemy, if it sets it, is already visible to
        // CheckRoad in the same frame.
        CheckStation();
        CheckRoad();
        CheckDistance();
        CloudMove();
    }

    public void Init()
    {
        // Loads roadLimit - 1 pieces up front; the trigger on each piece requests further pieces
        // as the player reaches them.
        for (int i = 0; i < roadLimit - 1; i++)
        {
            OnLoadNextRoad();
        }
        for (int i = 0; i < stationList.Count; i++)
        {
            if (stationList[i].waveNum > maxWaveNumInList)
            {
                maxWaveNumInList = stationList[i].waveNum;
            }
        }
        playerOrigionPosZ = 0;
        // Starts as if a wave had just ended, so the first wave can spawn once CheckStation allows
        // it.
        isMissionOver = true;
        for (int i = 0; i < prefabList.Count; i++)
        {
            // Templates are deactivated so that LoadPrefab hands out each template itself on first
            // use instead of a copy.
            prefabList[i].SetActive(false);
        }
        curPlayerDis = 0;
    }

    /// <summary>
    /// Spawns the next wave when the previous wave is over, no station is present and CheckStation
    /// has allowed it. The required distance is looked up every frame; past the end of
    /// roadIntervalList it is redrawn with the integer Random.Range(20, 30), which gives 20 to 29.
    /// </summary>
    private void CheckRoad()
    {
        if (!isMissionOver || isStationCreat || !canCreatEnemy)
        {
            return;
        }
        int distance;
        if (roadIntervalList.Count > waveNum)
        {
            distance = roadIntervalList[waveNum];
        }
        else
        {
            distance = UnityEngine.Random.Range(20, 30);
        }
        // Both flags drop once the wave spawns, so no second wave appears until SetMissionOver
        // runs and CheckStation allows one again.
        if (isMissionOver && Player.self.GetPlayerMoveDis() >= distance)
        {
            OnLoadNextEnemy();
            isMissionOver = false;
            canCreatEnemy = false;
        }
    }

    /// <summary>
    /// Between waves, after the player has entered, decides whether a supply station appears and
    /// steps it through creation, entry animation, panel and removal as GetPlayerMoveDis passes
    /// each mark.
    /// </summary>
    private void CheckStation()
    {
        if (!isMissionOver||  canCreatEnemy || !playerComeInEnd)
        {
            return;
        }
        // A station configured for this exact wave takes priority over a random one.
        for (int i = 0; i < stationList.Count; i++)
        {
            if (stationList[i].waveNum == waveNum)
            {
                curStationData = stationList[i];
                break;
            }
        }
        // The gap since the last station is compared with a new draw on every frame this runs. The
        // integer Random.Range never returns waveNumMax, so with min 3 and max 6 only gaps of 3, 4
        // or 5 can match.
        if (randomStationData != null && curStationData == null && waveNum - lastShowStationWave == UnityEngine.Random.Range(randomStationData.waveNumMin, randomStationData.waveNumMax) && waveNum > maxWaveNumInList)
        {
            curStationData = new SupplyStationClass();
            curStationData.waveNum = 0;
            curStationData.animationMile = UnityEngine.Random.Range(randomStationData.animationMileMin, randomStationData.animationMileMax);
            curStationData.showPanelMile = UnityEngine.Random.Range(randomStationData.showPanelMileMin, randomStationData.showPanelMileMax);
            curStationData.creatMile = UnityEngine.Random.Range(randomStationData.creatMileMin, randomStationData.creatMileMax);
            curStationData.destoryMile = UnityEngine.Random.Range(randomStationData.destoryMileMin, randomStationData.destoryMileMax);
            curStationData.creatPos = randomStationData.creatPos;
            curStationData.type = randomStationData.type[UnityEngine.Random.Range(0, randomStationData.type.Length)];
        }
        // The else-if chain advances at most one phase per frame, and each phase needs the flags
        // set by the one before it, so the phases always run in the order creat, animation,
        // showPanel, destory.
        if (curStationData != null)
        {
            if (Player.self.GetPlayerMoveDis() > curStationData.creatMile && !isStationCreat)
            {
                // The station is taken from the pool at the origin and is moved on screen only
                // when its animation starts.
                stationObj = ShowPoolItem("station").obj;
                stationObj.transform.position = Vector3.zero;
                isStationCreat = true;
                Player.self.StartEndlessModePosCalculation();
                canCreatEnemy = false;
                lastShowStationWave = waveNum;
            }
            else if (Player.self.GetPlayerMoveDis() > curStationData.animationMile && isStationCreat && !isStationAni)
            {
                //检测是否有路牌已到手中，若有 直接return等待路牌出画面
                foreach (GameObject signObj in roadSignsObjList)
                {
                    // Postpones the entry animation while any active sign is in the camera view,
                    // using the sign's x distance to the camera.
                    if(signObj!=null && signObj.activeSelf)
                    {
                        if(Tool.CheckInCamera(signObj.transform, Mathf.Abs(signObj.transform.position.x - Camera.main.transform.position.x)))
                        {
                            return;
                        }
                    }
                }
                FixStationPos(curStationData);
                Player.self.StartEndlessModePosCalculation();
                stationObj.GetComponent<Station>().SetComeIn();
                isStationAni = true;
                isStationPlayAni = true;
                // Player control stays off until SetIsStationAni(false), which StationAni calls.
                Player.self.IsDisControl = true;
                if (stationCreatAudio)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(stationCreatAudio);
                }
            }
            else if (Player.self.GetPlayerMoveDis() > curStationData.showPanelMile && isStationCreat && isStationAni && !isShowStationPanel)
            {
                PanelSupply.OpenPanel();
                Player.self.StartEndlessModePosCalculation();
                isShowStationPanel = true;
            }
            else if (Player.self.GetPlayerMoveDis() > curStationData.destoryMile && isStationCreat && isStationAni && isShowStationPanel)
            {
                HidePoolItem(stationObj);
                // Resetting every flag and setting canCreatEnemy ends the station, so CheckRoad,
                // which runs next in the same frame, may spawn the next wave.
                curStationData = null;
                isStationCreat = false;
                isStationAni = false;
                isShowStationPanel = false;
                Player.self.StartEndlessModePosCalculation();
                canCreatEnemy = true;
            }
        }
        else
        {
            // No station is due for this wave, so the wave may spawn.
            canCreatEnemy = true;
        }
    }

    /// <summary>
    /// Moves each cloud along z at an accelerating speed, minus the camera's movement this frame,
    /// and wraps it between two viewport x positions. The viewport depth is the camera-to-cloud x
    /// distance, so the edges are found at the cloud's own depth.
    /// </summary>
    private void CloudMove()
    {
        if (Player.self == null)
        {
            return;
        }
        foreach (CloudMoveClass move in cloudData)
        {
            // A speed of zero is treated as unset and replaced with originalSpeed.
            if (move.curSpeed == 0)
            {
                move.curSpeed = move.originalSpeed;
            }
            Tool.SetPositionZ(move.cloudObj.transform, move.cloudObj.transform.position.z + move.direction * move.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z);
            move.curSpeed = move.curSpeed + move.acceleration * Tool.deltaTime;
            // Direction 1 wraps from toPosInScreen back to fromPosInScreen, and -1 does the
            // reverse; speed resets on each wrap, and any other direction value never wraps.
            if(move.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint(new Vector3(move.toPosInScreen, 0.5f, Camera.main.transform.position.x - move.cloudObj.transform.position.x)).z && move.direction == 1)
            {
                Tool.SetPositionZ(move.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(move.fromPosInScreen, 0.5f, Camera.main.transform.position.x - move.cloudObj.transform.position.x)).z);
                move.curSpeed = move.originalSpeed;
            }
            else if (move.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint(new Vector3(move.fromPosInScreen, 0.5f, Camera.main.transform.position.x - move.cloudObj.transform.position.x)).z && move.direction == -1)
            {
                Tool.SetPositionZ(move.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(move.toPosInScreen, 0.5f, Camera.main.transform.position.x - move.cloudObj.transform.position.x)).z);
                move.curSpeed = move.originalSpeed;
            }
        }
    }

    /// <summary>
    /// Places signs 100 units ahead of the player: first any fixed distance not yet shown, at most
    /// one per frame, then periodic signs every roadSignsInterval.
    /// </summary>
    private void CheckDistance()
    {
        if (!Player.self || !playerComeInEnd)
        {
            return;
        }
        Vector3 playerPos = Player.self.transform.position;
        for (int i = 0; i < roadSignsList.Count; i++)
        {
            // Example: origin 0, player z 50 and dis 120 give 150 > 120, so the sign is placed at
            // z 120 and marked as shown.
            if ((playerPos.z - playerOrigionPosZ + 100) > roadSignsList[i].dis && roadSignsList[i].isShow != true)
            {
                roadSignsObj = ShowPoolItem("RoadSigns").obj;
                roadSignsObj.GetComponent<RoadSigns>().SetData(roadSignsList[i].dis);
                roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, roadSignsList[i].dis + playerOrigionPosZ);
                roadSignsList[i].isShow = true;
                lastSignPosZ = roadSignsList[i].dis + playerOrigionPosZ;
                return;
            }
        }
        // Fires in the first unit after each multiple of the interval, and only when the last sign
        // lies more than one interval behind. Example: interval 100, origin 0, last sign at 150
        // and player z 200.5 give 300.5 % 100 = 0.5 and a gap of 150.5, so a 300M sign is placed
        // at z 300.5.
        if (((playerPos.z - playerOrigionPosZ + 100) % roadSignsInterval < 1) && (playerPos.z - lastSignPosZ + 100) > roadSignsInterval)
        {
            roadSignsObj = ShowPoolItem("RoadSigns").obj;
            roadSignsObj.GetComponent<RoadSigns>().SetData((int)(playerPos.z - playerOrigionPosZ + 100));
            roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, playerPos.z + 100);
            lastSignPosZ = playerPos.z + 100;
        }
    }

    /// <summary>
    /// Converts the screen-fraction creatPos into a world position, using the camera's x coordinate
    /// as the depth.
    /// </summary>
    private void FixStationPos(SupplyStationClass data)
    {
        //根据屏幕比例和摄像机到的距离算出路块出现的位置
        Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(data.creatPos.x, data.creatPos.y, Camera.main.transform.position.x));
        Debug.Log("FixStationPos");
        stationObj.transform.position = pos;
    }

    /// <summary>
    /// Appends one piece after the last. When more than roadLimit pieces are loaded, the oldest
    /// piece is reused directly and the door moves to the next piece; roadNum is lowered and raised
    /// again, so it ends unchanged. The list therefore holds at most roadLimit + 1 pieces: with
    /// roadLimit 3, Init loads 2, triggers add the 3rd and 4th, and the 5th call moves the first
    /// piece to the end.
    /// </summary>
    public void OnLoadNextRoad()
    {
        GameObject obj = null;

        if (loadedRoadList.Count > roadLimit)
        {
            if (door != null)
            {
                door.position = new Vector3(door.position.x, door.position.y, loadedRoadList[1].transform.position.z);
            }
            obj = loadedRoadList[0];
            loadedRoadList.RemoveAt(0);
            roadNum--;
        }
        string curRoad;
        // Scripted road names are used in order, then random names from randomRoadList.
        if (roadNum < showRoadList.Count)
        {
            curRoad = showRoadList[roadNum];
        }
        else
        {
            curRoad = randomRoadList[UnityEngine.Random.Range(0, randomRoadList.Length)];
        }

        if (obj == null)
        {
            obj = ShowPoolItem(curRoad).obj;
        }

        roadNum++;
        // The first piece keeps its pool position; each later piece snaps to the previous piece's
        // lastRoad anchor.
        if (loadedRoadList.Count > 0)
        {
            obj.transform.position = loadedRoadList[loadedRoadList.Count - 1].GetComponent<SingleRoad>().lastRoad.position;
        }
        // Re-arms the trigger so that a reused piece can request another road.
        obj.GetComponent<SingleRoad>().trigger.isTrigger = false;
        loadedRoadList.Add(obj);
    }

    /// <summary>
    /// Spawns the next wave at the player's z. Scripted waves take their name and level from
    /// showEnemyList and enemyLevelList; later waves use levelOrigion + waveNum * levelStep, for
    /// example 10 + 5 * 2 = 20 at wave index 5.
    /// </summary>
    public void OnLoadNextEnemy()
    {
        GameObject obj;
        string curEnemy;
        if (waveNum < showEnemyList.Count)
        {
            curEnemy = showEnemyList[waveNum];
            curEnemyLevel = enemyLevelList[waveNum];
        }
        else
        {
            if (mRandomEnemyList.Count == 0)
            {
                for (int i = 0; i < randomEnemyList.Length; i++)
                {
                    mRandomEnemyList.Add(randomEnemyList[i]);
                }
            }
            curEnemy = mRandomEnemyList[UnityEngine.Random.Range(0, mRandomEnemyList.Count)];
            mRandomEnemyList.Remove(curEnemy);
            curEnemyLevel = levelOrigion + waveNum * levelStep;
        }
        obj = ShowPoolItem(curEnemy).obj;
        // waveNum is raised after the enemy is chosen, so the panel receives a wave count that
        // starts at 1.
        waveNum++;

        Data.self.beEndLessBoss = false;
        GamePanel.self.taskShow.SetEndLessWaveStart(waveNum);

        obj.transform.position = new Vector3(0, 0, Player.self.transform.position.z);
    }

    /// <summary>
    /// Enables the sign and station checks and makes the current player z the zero point for
    /// distances.
    /// </summary>
    public void SetPlayerComeIn()
    {
        playerComeInEnd = true;
        playerOrigionPosZ = Player.self.transform.position.z;
    }

    public bool GetIsStationAni()
    {
        return isStationPlayAni;
    }

    /// <summary>
    /// Clearing the flag also gives control back to the player.
    /// </summary>
    public void SetIsStationAni(bool value)
    {
        isStationPlayAni = value;
        if(value == false)
        {
            Player.self.IsDisControl = false;
        }
    }

    /// <summary>
    /// Finds the template by name; an inactive template is returned as it is, and an active one,
    /// which is already in use, is copied with Instantiate.
    /// </summary>
    private GameObject LoadPrefab(string name)
    {
        GameObject item = null;
        for (int i = 0; i < prefabList.Count; i++)
        {
            if (prefabList[i].name == name)
            {
                item = prefabList[i];
                break;
            }
        }
        if (item == null)
        {
            Debug.Log("name is not add to list");
        }
        if (item.activeSelf)
        {
            return GameObject.Instantiate(item);
        }
        else
        {
            return item;
        }
    }

    /// <summary>
    /// Returns a finished wave's object to the pool and marks the wave as over, so CheckRoad may
    /// spawn the next one.
    /// </summary>
    public void SetMissionOver(GameObject obj)
    {        
        HidePoolItem(obj);
        Player.self.StartEndlessModePosCalculation();
        isMissionOver = true;
    }

    /// <summary>
    /// Reuses the most recently pooled object with this name, or else loads one and renames it so
    /// that HidePoolItem can recover the key from obj.name. The result is activated and added to
    /// activeList; signs are also added to roadSignsObjList.
    /// </summary>
    public EndlessPrefab ShowPoolItem(string name)
    {
        // A holder whose obj is still null after the search means no pooled match was found.
        EndlessPrefab item = new EndlessPrefab();
        if (poolList.Count > 0)
        {
            for (int i = poolList.Count - 1; i >= 0; i--)
            {
                if (poolList[i].name == name)
                {
                    item = poolList[i];
                    poolList.RemoveAt(i);
                    break;
                }
            }
        }
        if (item.obj == null)
        {
            item.obj = LoadPrefab(name);
            item.name = name;
            item.obj.name = name.ToString();
            item.obj.transform.SetParent(transform);
        }
        item.obj.SetActive(true);
        activeList.Add(item);
        if (name == "RoadSigns")
        {
            roadSignsObjList.Add(item.obj);
        }
        return item;
    }

    public void HidePoolItem(GameObject poolItemObj, float delay)
    {
        StartCoroutine(HidePoolItemCor(poolItemObj, delay));
    }

    private IEnumerator HidePoolItemCor(GameObject poolItemObj, float delay)
    {
        yield return new WaitForSeconds(delay);
        HidePoolItem(poolItemObj);
    }

    /// <summary>
    /// The pool key is taken from the object's name as ShowPoolItem set it; the object is then
    /// reparented under this manager and deactivated.
    /// </summary>
    public void HidePoolItem(GameObject poolItemObj)
    {
        if (poolItemObj == null)
        {
            return;
        }
        EndlessPrefab item = new EndlessPrefab();
        item.obj = poolItemObj;
        item.name = poolItemObj.name;
        for (int i = 0; i < activeList.Count; i++)
        {
            if (activeList[i].obj == poolItemObj)
            {
                activeList.RemoveAt(i);
                break;
            }
        }
        if (item.name == "RoadSigns")
        {
            roadSignsObjList.Remove(item.obj);
        }
        poolList.Add(item);
        item.obj.transform.SetParent(transform);
        item.obj.SetActive(false);
    }
}

public class EndlessPrefab
{
    public GameObject obj;
    public string name;
}

/// <summary>
/// CheckStation compares these marks with GetPlayerMoveDis, one phase per frame at most.
/// </summary>
[Serializable]
public class SupplyStationClass
{
    [CNName("出现波数")]
    public int waveNum;
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离")]
    public int creatMile;
    [CNName("动画距离")]
    public int animationMile;
    [CNName("显示UI距离")]
    public int showPanelMile;
    [CNName("销毁距离")]
    public int destoryMile;
    [CNName("路牌调整")]
    public int fixMile;
    [CNName("类型")]
    public StationType type;
}
/// <summary>
/// Each left/right pair goes to the integer Random.Range, so the right value is never drawn.
/// </summary>
[Serializable]
public class SupplyRandomStationClass
{
    [CNName("出现波数，左值,不能填0")]
    public int waveNumMin;
    [CNName("出现波数，右值,不能填0")]
    public int waveNumMax;
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离,左值")]
    public int creatMileMin;
    [CNName("出现距离，右值")]
    public int creatMileMax;
    [CNName("动画距离，左值")]
    public int animationMileMin;
    [CNName("动画距离，右值")]
    public int animationMileMax;
    [CNName("UI距离，左值")]
    public int showPanelMileMin;
    [CNName("UI距离，右值")]
    public int showPanelMileMax;
    [CNName("销毁距离,左值")]
    public int destoryMileMin;
    [CNName("销毁距离,右值")]
    public int destoryMileMax;
    [CNName("路牌调整")]
    private int fixMile;
    [CNName("类型")]
    public StationType[] type;
}
/// <summary>
/// Wrapping only happens when direction is 1 or -1; fromPosInScreen and toPosInScreen are viewport
/// x fractions.
/// </summary>
[Serializable]
public class CloudMoveClass
{
    public GameObject cloudObj;
    public float originalSpeed;
    public float acceleration;
    public float fromPosInScreen;
    public float toPosInScreen;
    public float direction;
    public float curSpeed;
}
/// <summary>
/// A sign distance measured from the player's entry point; isShow is set once the sign has been
/// placed.
/// </summary>
[Serializable]
public class DistanceClass
{
    public int dis;
    [HideInInspector]
    public bool isShow;
}
