/*
 * Holds a set of enemies placed in the scene. Start puts each active one into its spawn idle using
 * idleType, SetDetectionRadius copies one radius to all of them, and ActiveEnemies sets isAwake on
 * those that are not dead.
 */
using UnityEngine;

/// <summary>
/// 场景里预先摆好的敌人：开始时原地等待(ComeIdle)，玩家进入触发区(ActiveEnemy)后一起醒来
/// </summary>
public class SceneEnemyCreat : MonoBehaviour
{
    public Enemy[] sceneEnemys;
    public IdleType idleType = IdleType.Idle0;  //等待时的待机动作
    public float detectionRadius;               //敌人自己发现玩家的距离，0 则只由触发区唤醒

    void Start()
    {
        for (int i = 0; i < sceneEnemys.Length; i++)
        {
            // Enemies that are inactive in the hierarchy at Start never get SpawnInit from here,
            // though ActiveEnemies can still wake them later.
            if (sceneEnemys[i] && sceneEnemys[i].gameObject.activeInHierarchy)
            {
                sceneEnemys[i].SpawnInit(true, idleType);
            }
        }
    }

    /// <summary>
    /// 设置敌人的检测半径
    /// </summary>
    public void SetDetectionRadius()
    {
        for (int i = 0; i < sceneEnemys.Length; i++)
        {
            if (sceneEnemys[i])
            {
                sceneEnemys[i].detectionRadius = detectionRadius;
            }
        }
    }

    /// <summary>
    /// 唤醒全部敌人
    /// </summary>
    public void ActiveEnemies()
    {
        for (int i = 0; i < sceneEnemys.Length; i++)
        {
            if (sceneEnemys[i] && !sceneEnemys[i].isDead)
            {
                sceneEnemys[i].isAwake = true;
            }
        }
    }
}
