/*
 * Starts the child FlyEnemyWaveCreat objects one after another while the fly mode is in Fly_Run.
 * Each one starts only after the previous one reports it is over and this one's waitTime has then
 * elapsed. When the last one finishes, it declares the level won. A speed multiplier set here is
 * passed to the running wave and to each later wave.
 */
using UnityEngine;
using KV;



public class FlyEnemyWave : MonoBehaviour
{
    public FlyEnemyWaveCreat[] enemyCreatWaves;
    private float flyTime = 0;
    private int curEnemyWaveIndex = 0;
    private FlyEnemyWaveCreat curEnemyCreatWave;






    void OnEnable()
    {
        flyTime = 0;
        curEnemyWaveIndex = 0;
        curEnemyCreatWave = null;
        addSpeed = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs outside Fly_Run or once the game is won. Setting isGameWin below therefore
        // stops these checks after the first win.
        if (Data.self.isGameWin || !Data.self.beFlyModel || FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run)
        {
            return;
        }
        if (Data.self.isGameOver)
        {
            return;
        }
        CreateEnemy();

        if (CheckEnemyWaveOver())
        {
            Data.self.isGameWin = true;
            if (!Data.self.isDirectStart)
            {
                GamePanel.self.showGameWin();
            }
            else
            {
                Debug.Log("胜利了");
            }
        }
    }

    bool CheckEnemyWaveOver()
    {
        // The level is over only when every wave has been started and the last one reports it has
        // finished.
        if (curEnemyWaveIndex >= enemyCreatWaves.Length)
        {
            if (curEnemyCreatWave == null || curEnemyCreatWave.BeCreatWaveOver())
            {
                return true;
            }
        }
        return false;
    }

    void CreateEnemy()
    {
        //全创建或者wave没结束
        if (curEnemyWaveIndex >= enemyCreatWaves.Length || (curEnemyCreatWave != null && !curEnemyCreatWave.BeCreatWaveOver()))
        {
            return;
        }
        flyTime += Time.deltaTime;
        FlyEnemyWaveCreat noCreatWave = enemyCreatWaves[curEnemyWaveIndex];
        //创建时间没到
        if (flyTime < noCreatWave.waitTime)
        {
            return;
        }
        //激活
        noCreatWave.gameObject.SetActive(true);
        //失活之前的
        if (curEnemyCreatWave)
        {
            curEnemyCreatWave.gameObject.SetActive(false);
        }
        //记录
        curEnemyCreatWave = noCreatWave;
        // The wave inherits the current multiplier, so a speed-up set earlier still applies to it.
        curEnemyCreatWave.SetDoubleSpeed(addSpeed);
        flyTime = 0;
        curEnemyWaveIndex++;
    }



    /// <summary>
    /// Kept here so that waves started later inherit the multiplier as well.
    /// </summary>
    private float addSpeed = 1;
    public void SetDoubleSpeed(float speedAdd)
    {
        addSpeed = speedAdd;
        if (curEnemyCreatWave)
        {
            curEnemyCreatWave.SetDoubleSpeed(addSpeed);
        }
    }
}
