/*
 * Moves a spawner along its PathBase path and drops coins along the way, then drifts it backward
 * until its lifetime ends. On the first Update with a usable path, it creates a child marker and
 * tweens that marker over the path. While the tween runs, a pooled coin spawns at the marker every
 * CoinSpawnCd seconds, parented to the spawner. When the tween completes, the marker is destroyed
 * and the spawner moves along -z at speed. It is registered with FlyShootModel while enabled.
 */
using UnityEngine;
using DG.Tweening;
public class CoinSpawn : PathBase
{
    Transform thisTF;
    public float moveSpeed;
    float speed;
    public GameObject CoinObj;
    public float CoinSpawnCd;
    float curCoinSpawnTime;

    public float lifeTm;//最大存活时间
    float destoryTm;//消失时间
    Transform movePointTF;
    Tween moveTween;
    bool isSpawnOver;

    void Awake()
    {
        thisTF = transform;
    }

    void OnEnable()
    {
        isSpawnOver = false;
        // destoryTm is an absolute time. For example, lifeTm 8 enabled at time 20 disables the
        // spawner at 28, even if the path is not finished.
        destoryTm = lifeTm + Tool.time;
        speed = moveSpeed;
        FlyShootModel.self.AddToCoinSpawn(this);
    }

    void Update()
    {
        if (pathPointTFs.Length <= 1)
            return;
        if (Tool.time >= destoryTm)
        {
            gameObject.SetActive(false);
            return;
        }
        if (isSpawnOver)
        {
            thisTF.Translate(Vector3.back * speed * Tool.deltaTime);
        }
        else if (moveTween == null)
        {
            movePointTF = new GameObject("MovePoint").transform;
            movePointTF.SetParent(thisTF);
            moveTween = SetPathMove(movePointTF);
            moveTween.OnComplete(() =>
            {
                Destroy(movePointTF.gameObject);
                moveTween = null;
                isSpawnOver = true;
            });
        }
        else if (curCoinSpawnTime <= Tool.time)
        {
            Data.self.objectPool.SetSpawn(CoinObj, movePointTF.position, Quaternion.identity, thisTF, true);
            curCoinSpawnTime = Tool.time + CoinSpawnCd;
        }
    }

    public void SetDoubleSpeed(float speedAdd)
    {
        // speedAdd is a multiplier, and zero or a negative value restores the base speed. For
        // example, 2 with moveSpeed 3 gives 6.
        speed = speedAdd > 0 ? speedAdd * moveSpeed : moveSpeed;
    }

    void OnDisable()
    {
        FlyShootModel.self.RemoveFromCoinSpawn(this);
    }
}
