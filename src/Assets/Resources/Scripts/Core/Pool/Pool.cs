/*
 * Keeps per-prefab lists of reusable copies, so spawning reactivates an idle copy instead of
 * instantiating a new one. Each Target owns one prefab, a child holder transform for its copies
 * and a cursor for a round-robin search. The pool maps prefab names to Targets and creates a
 * Target the first time an unknown prefab is spawned. Every copy carries a PoolSign naming its
 * holder, which lets the static SetRecycleOrDestroy put it back and deactivate it, while objects
 * without one are destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;

    /// <summary>
    /// Set in Awake when the pool object is a UI element; it is passed on as isRTF, so SetParent
    /// keeps local rather than world values.
    /// </summary>
    private bool isRectTransform = false;


    #region
    /// <summary>生成池的具体target</summary>
    [System.Serializable]
    public class Target
    {
        /// <summary>生成对象的父节点</summary>
        internal Transform spawnParentTF;

        /// <summary>生成池中对象</summary>
        public GameObject Obj;

        /// <summary>预生成数量</summary>
        public int preSpawnNum;


        /// <summary>
        /// Index where the next search for a free copy begins; it is left just past the last copy
        /// handed out.
        /// </summary>
        private int curI;
        private int startI;

        /// <summary>
        /// Every copy of this prefab, active or not; a null entry is a copy that was destroyed and
        /// is rebuilt when the search reaches it.
        /// </summary>
        internal List<GameObject> spawnObjs = new List<GameObject>();

        /// <summary>增加一个生成对象</summary>
        public void SetAddObj(bool isRTF, bool isPreLoad = false)
        {
            // The copy gets its list index added to its name and a PoolSign pointing at
            // spawnParentTF, so it can be returned there later.
            GameObject tempObj = Instantiate(Obj) as GameObject;
            tempObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            tempObj.name += spawnObjs.Count.ToString();
            tempObj.transform.SetParent(spawnParentTF, !isRTF);
            // With isPreLoad, the copy is switched on and then off once, so it goes through
            // activation before its first use.
            if (isPreLoad)
                tempObj.SetActive(true);
            tempObj.SetActive(false);
            //---
            spawnObjs.Add(tempObj);
        }

        /// <summary>
        /// Rebuilds a destroyed copy in the same slot, so the list indices stay stable.
        /// </summary>
        private GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject tempObj = Instantiate(Obj) as GameObject;
            tempObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            tempObj.name += SpawnObjsI.ToString();
            tempObj.transform.SetParent(spawnParentTF, !isRTF);
            tempObj.SetActive(false);
            spawnObjs[SpawnObjsI] = tempObj;
            return spawnObjs[SpawnObjsI];
        }

        public GameObject SetSpawn(Vector3 position, Quaternion rotation
            , Transform parentTF, bool isRTF, bool isAutoShow)
        {
            // A null parentTF puts the copy back under this target's holder if it was left
            // elsewhere; a non-null parentTF attaches it there instead.
            Transform tempTF = SetFindHideObj(isRTF).transform;
            tempTF.position = position;
            tempTF.rotation = rotation;
            if (parentTF == null)
            {
                if (tempTF.parent != spawnParentTF)
                {
                    tempTF.SetParent(spawnParentTF, !isRTF);
                }
            }
            else
            {
                tempTF.SetParent(parentTF, !isRTF);
            }

            // With isAutoShow false the copy comes back inactive, and the search still counts it
            // as free, so it must be activated before the next spawn of this prefab or it can be
            // handed out again.
            if (isAutoShow)
                tempTF.gameObject.SetActive(true);

            return tempTF.gameObject;
        }

        /// <summary>
        /// Two-pass round robin, from curI to the end and then from 0 up to where this call
        /// started. Example: with four copies, curI 2, copies 2 and 3 active and copy 0 idle, the
        /// first pass finds nothing, the second returns copy 0 and leaves curI at 1.
        /// </summary>
        private GameObject SetFindHideObj(bool isRTF)
        {
            startI = curI;
            //从当前工作的开始~最后
            while (curI < spawnObjs.Count)
            {
                if (spawnObjs[curI] != null)
                {
                    // activeInHierarchy treats a copy as idle whenever it or any of its parents is
                    // inactive.
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else //如果是被删除的 把它补回来供使用
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }

            //从最前~开始工作的节点
            curI = 0;
            while (curI < startI)
            {
                // startI can be past the end after SetHideAll removes destroyed entries, so this
                // bound is needed.
                if (curI >= spawnObjs.Count)
                    break;
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else //如果是被删除的 把它补回来供使用
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }

            //说明这个预生成的对象池不够用 让它自动新增一个
            SetAddObj(isRTF);
            // No idle copy was found, so the list has just grown by one; the new last copy is
            // returned and the next search restarts at 0.
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }
    #endregion

    /// <summary>
    /// Copies created per frame while pre-spawning; moving on to the next target also uses up one
    /// step.
    /// </summary>
    public int preSpawnNumWithFrame = 1;
    public bool isDontDestroyOnLoad = false;
    public float preSpawnDelaytime = 0;
    public List<Target> targets;

    private int curPreSpawnNumWithFrame = 0;
    private int curPreSpawnTargetsI;
    private bool isPreSpawn;
    [System.NonSerialized]
    public MoveWithPlatform move;

    /// <summary>存储所有已生成的对象名称与targets的位置</summary>
    private Dictionary<string, int> targetDic = new Dictionary<string, int>();



    // Use this for initialization
    void Awake()
    {
        myTF = transform;
        if(GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }

        for (int i = 0; i < targets.Count; i++)
        {
            // Prefab names must be unique, because Dictionary.Add throws on a duplicate key.
            targetDic.Add(targets[i].Obj.name, i);

            if (isRectTransform)
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name).AddComponent<RectTransform>()).transform;
            else
                targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name)).transform;
            // Each target gets its own holder object named after the prefab, created with a
            // RectTransform for UI pools.
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
        move = GetComponent<MoveWithPlatform>();
    }
    void Start()
    {
        if (isDontDestroyOnLoad)
            DontDestroyOnLoad(gameObject);

        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }

    private IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
    }

    // Update is called once per frame
    void Update()
    {
        // Fills targets in list order up to preSpawnNum each. Example: with preSpawnNumWithFrame 2
        // and targets needing 1 and 3 copies, frame one adds target 0's copy and moves on, frame
        // two adds two copies to target 1, and frame three adds the last one and ends
        // pre-spawning.
        if (isPreSpawn && targets.Count > 0)
        {
            curPreSpawnNumWithFrame = 0;
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform, isPreSpawn);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI >= targets.Count)
                    {
                        isPreSpawn = false;
                        return;
                    }
                }
                curPreSpawnNumWithFrame ++;
            }            
        }
    }

    public GameObject SetSpawn(GameObject obj, Vector3 position) { return SetSpawn(obj, position, Quaternion.identity); }
    /// <summary>
    /// 生成池
    /// </summary>
    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int i;
        // The lookup is by name, so different prefabs that share a name share one target and its
        // copies.
        if (targetDic.TryGetValue(obj.name, out i))
        {
            return targets[i].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
        else
        {
            // targetDic and targets grow together, so this count is the index the new target will
            // take in targets.
            int tempCount = targetDic.Count;
            targetDic.Add(obj.name, tempCount);
            //================
            Target tempTarget = new Target();
            tempTarget.Obj = obj;

            if (isRectTransform)
                tempTarget.spawnParentTF = (new GameObject(tempTarget.Obj.name).AddComponent<RectTransform>()).transform;
            else
                tempTarget.spawnParentTF = (new GameObject(tempTarget.Obj.name)).transform;
            tempTarget.spawnParentTF.SetParent(myTF, !isRectTransform);

            // An unknown prefab starts with a single idle copy, which the SetSpawn call below then
            // hands out.
            tempTarget.SetAddObj(isRectTransform);

            targets.Add(tempTarget);
            return targets[tempCount].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
    }


    /// <summary>
    /// Deactivates every live copy and drops destroyed entries; j is stepped back after RemoveAt so
    /// the element that shifts into the slot is not skipped. The targets' cursors are not reset.
    /// </summary>
    public void SetHideAll()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeInHierarchy)
                        targets[i].spawnObjs[j].SetActive(false);
                }
                else
                {
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    /// <summary>
    /// Pooled copies go back under their holder and are deactivated, which makes them available to
    /// the next search; anything without a PoolSign is destroyed.
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        PoolSign tempPS = obj.GetComponent<PoolSign>();
        if (tempPS != null)
        {
            if (obj.transform.parent != tempPS.spawnParentTF)
            {
                obj.transform.SetParent(tempPS.spawnParentTF);
            }
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }
    /// <summary>
    /// Puts a pooled copy back under its holder but leaves it active, so it still counts as in use.
    /// </summary>
    public static void SetReturn(GameObject obj)
    {
        PoolSign tempPS = obj.GetComponent<PoolSign>();
        if (tempPS != null)
        {
            if (obj.transform.parent != tempPS.spawnParentTF)
            {
                obj.transform.SetParent(tempPS.spawnParentTF);
            }
        }
    }
}
