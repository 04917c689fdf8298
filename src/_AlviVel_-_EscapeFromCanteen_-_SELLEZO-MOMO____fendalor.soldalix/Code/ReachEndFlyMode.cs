/*
 * Counts the distance flown in fly mode and writes the rounded value to FlyShootModel.showDis. It
 * declares the win once that value reaches the chapter's targetDis. Distance grows three times as
 * fast while FlyShootModel is accelerating.
 */
using UnityEngine;

public class ReachEndFlyMode : MonoBehaviour {

    float targetDis;
    float curDis;

    bool isReachEnd;
    int lastDis;
    public float speed = 5;
    public float accelerate = 3;

	// Use this for initialization
	void Start () {
        isReachEnd = false;
        //目标距离
        targetDis = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].targetDis;
        lastDis = 0;
        // Only logs an error on other chapter types; the distance count still runs.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.FlyDistance)
        {
            Debug.LogError("把FlyEnemyWave上面的ReachEndFlyMode删掉");
        }

    }
	
	// Update is called once per frame
	void Update () {
        if(isReachEnd) return;
        // With speed 5 and a frame of 0.02 s, that adds 0.1, or 0.3 while accelerating. The factor
        // is the literal 3, not the accelerate field.
        curDis += Tool.deltaTime * (FlyShootModel.self.isAccelerate ? 3 : 1) * speed;
        FlyShootModel.self.showDis = Mathf.RoundToInt(curDis);
        if(lastDis!= FlyShootModel.self.showDis) {
            lastDis =FlyShootModel.self.showDis;
        }
        // The rounded value is compared, so a targetDis of 100 is reached once curDis reaches
        // 99.5.
        if (FlyShootModel.self.showDis >= targetDis)
        {
            isReachEnd = true;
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
}
