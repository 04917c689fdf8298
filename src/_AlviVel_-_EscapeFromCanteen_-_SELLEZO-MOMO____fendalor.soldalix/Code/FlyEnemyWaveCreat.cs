/*
 * Spawns one fly-mode wave's enemies, each a NextTime after the one before. Spawn positions are
 * camera-view fractions taken from FlyShootModel's camera area. An enemy marked beDeadCreat pauses
 * the wave until it dies or is deactivated. The static enemyList tracks the spawned non-goods
 * objects, and the wave reports it is over once every entry has spawned and that list is empty.
 */
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class AddMovePath  //额外的移动
{
    /// <summary>
    /// Passed as a list to MovePathControl.SetInit on each spawned enemy that has one.
    /// </summary>
    public Vector3 startAngle;
    public bool BeRotationTargetPath;
    public float moveSpeed;
    public Transform movePath;
}


[System.Serializable]
public class EnemyInitial //飞行模式下波次单个敌人
{
    public GameObject enemyObj;
    /// <summary>
    /// Delay after this enemy spawns before the next entry, scaled by timeAdd.
    /// </summary>
    public float NextTime;
    public bool beDeadCreat;    //死亡创建
    /// <summary>
    /// Fractions of the camera's z span and y span, measured from its lower-left corner; the
    /// default 1 places the enemy at the top-right edge of the view.
    /// </summary>
    public float CreatPositionOfViewX = 1;
    public float CreatPositionOfViewY = 1;
    public List<AddMovePath> movePaths;    //第二段路径
}

public class FlyEnemyWaveCreat : MonoBehaviour //飞行模式下敌人波次
{
    /// <summary>
    /// Shared by every wave. OnEnable clears it, so starting a wave stops tracking enemies from
    /// earlier waves.
    /// </summary>
    public static List<GameObject> enemyList = new List<GameObject>();
    public float waitTime;
    public EnemyInitial[] enemyCreats;
    private int curEnemyCreatIndex = 0;
    private float curWaitTime = 0;
    private float NextWaitTime = 0;
    /// <summary>
    /// Held until that enemy dies or is deactivated; OnDisable drops it.
    /// </summary>
    private Biont DeadBiontObj;     //必须存在到下一波怪物被创建才能创建下一波怪物。。
    private bool beDeadCreatObj;
    private bool beWaveCreatOver;   //退出这一波






    private void OnEnable()
    {
        curEnemyCreatIndex = 0;
        curWaitTime = 0;
        NextWaitTime = 0;
        timeAdd = 1;
        beDeadCreatObj = false;
        beWaveCreatOver = false;
        enemyList.Clear();
    }

    private void OnDisable()
    {
        DeadBiontObj = null;
    }

    /// <summary>
    /// While a dead-creat enemy is alive, nothing else runs, including the spawn timer.
    /// </summary>
    void Update()
    {
        if (beDeadCreatObj && DeadBiontObj)
        {
            if (DeadBiontObj.isDead || !DeadBiontObj.gameObject.activeSelf)
            {
                beDeadCreatObj = false;
                DeadBiontObj = null;
            }
            return;
        }
        if (curEnemyCreatIndex >= enemyCreats.Length)
        {
            if (enemyList.Count <= 0)
            {
                beWaveCreatOver = true;
            }
            return;
        }
        CreateEnemy();
    }

    void CreateEnemy()
    {
        EnemyInitial initObj = enemyCreats[curEnemyCreatIndex];
        //计算经过时间
        curWaitTime += Time.deltaTime * timeAdd;
        if (curWaitTime < NextWaitTime) return;

        // The y is the view's bottom plus a fraction of its height. With cameraLimitY -5,
        // cameraYArea 10 and 0.5, the enemy spawns at y 0. z is worked out the same way, and x
        // follows FollowC.
        float sky = FlyShootModel.self.cameraLimitY + (FlyShootModel.self.cameraYArea * initObj.CreatPositionOfViewY);
        float oneWent = FlyShootModel.self.cameraLimitZ + (FlyShootModel.self.cameraZArea * initObj.CreatPositionOfViewX);
        Vector3 createPos = new Vector3(FollowC.self.myTF.position.x, sky, oneWent);
        GameObject obj = Data.self.objectPool.SetSpawn(initObj.enemyObj, createPos, Quaternion.identity, null, true).gameObject;
        CoinSpawn coinSpawn = obj.GetComponent<CoinSpawn>();
        if (coinSpawn && FlyShootModel.self.isAccelerate)
        {
            coinSpawn.SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
        }

        ObjectBase enemyObj = obj.GetComponent<ObjectBase>();
        if (enemyObj)
        {
            //拿到移动路径组件
            MovePathControl moveCtrl = enemyObj.GetComponent<MovePathControl>();
            if (moveCtrl)
            {
                moveCtrl.SetInit(initObj.movePaths);
            }
            //如果是空岛
            BossFly isAirShip = enemyObj.GetComponent<BossFly>();
            if (isAirShip)
            {
                isAirShip.SetBossFlyInSky(true);
            }
            //如果是粉色病毒
            Virus redVirus = enemyObj.GetComponent<Virus>();
            if (redVirus)
            {
                redVirus.SetBossFlyCome();
            }
            //如果是死亡创建
            if (initObj.beDeadCreat)
            {
                DeadBiontObj = enemyObj;
                beDeadCreatObj = true;
            }
            if (FlyShootModel.self.isAccelerate)
            {
                enemyObj.SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
            }
            // Goods are not tracked, so they never keep a wave open.
            if (enemyObj.objEnum != ObjectEnum.OBJ_Goods)
            {
                AddCreateFlyEnemy(enemyObj.gameObject);
            }
        }
        // The index moves on even when the object has no ObjectBase.
        curEnemyCreatIndex++;
        curWaitTime = 0;
        NextWaitTime = initObj.NextTime;
    }

    public bool BeCreatWaveOver()
    {
        return beWaveCreatOver;
    }

    public static void AddCreateFlyEnemy(GameObject obj)
    {
        enemyList.Add(obj);
    }
    public static void RemoveFlyEnemy(GameObject obj)
    {
        if (enemyList.Contains(obj))
        {
            enemyList.Remove(obj);
        }
    }

    private float timeAdd = 1;
    /// <summary>
    /// A non-positive value resets the timer to normal speed. That is how the -1 sent by
    /// FlyShootModel when acceleration ends takes effect here.
    /// </summary>
    public void SetDoubleSpeed(float speedAdd)
    {
        timeAdd = (speedAdd > 0) ? speedAdd : 1;
    }
}
