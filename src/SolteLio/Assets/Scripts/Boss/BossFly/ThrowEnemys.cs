/*
 * Throws the configured enemies one at a time from a point level with the boss, waiting each
 * entry's ThrowNextTime before the next, and deactivates itself when the list is used up. OnEnable
 * resets the index and sets the timer to 0, so re-enabling replays the list from the start.
 */
using UnityEngine;

public class ThrowEnemys : MonoBehaviour
{
    public Transform throwPoint;
    public Transform bossTF;
    public GameObject throwHandEffect;
    public float yRange;
    public ThrowEnemy[] enemys;

    private int throwI;
    private float throwTm;

    void OnEnable()
    {
        throwI = 0;
        throwTm = 0f;
    }

    void Update()
    {
        if (throwI >= enemys.Length)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (Tool.time >= throwTm)
        {
            AddThrowEnemy();
        }
    }

    private void AddThrowEnemy()
    {
        Vector3 enemyPos = throwPoint.position;
        // X follows the boss, Y is the throw point's height moved by up to yRange either way, and
        // Z stays at the throw point.
        enemyPos.Set(bossTF.position.x, enemyPos.y + Random.Range(-yRange, yRange), enemyPos.z);
        if(throwHandEffect)
        {
            Data.self.objectPool.SetSpawn(throwHandEffect, enemyPos, Quaternion.identity);
        }

        GameObject enemy = Data.self.objectPool.SetSpawn(enemys[throwI].nomalEnemy, enemyPos, Quaternion.identity);
        if (FlyShootModel.self.isAccelerate)
        {
            enemy.GetComponent<SpecialEnemy>().SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
        }

        MovePathControl path = enemy.GetComponent<MovePathControl>();
        if (path)
        {
            path.SetInit(enemys[throwI].addMovePaths);
        }

        // Entry i's delay sets the wait before entry i+1: a delay of 0.5 at time 10 schedules the
        // next throw at 10.5.
        throwTm = Tool.time + enemys[throwI].ThrowNextTime;
        throwI++;
    }
}
