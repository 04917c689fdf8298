/*
 * Handles the endless panel's buttons the same way as the normal level-goal buttons. Clicks are
 * ignored until PanelLevelGoalEndLess.isClick is set. btnEndless plays the click sound and calls
 * BtnStart(true, true). The back, unlock, repair and level-up buttons play the back sound and go
 * to the panel or to the role shown in its GoalPush.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlLevelGoalEndLess : MonoBehaviour
{
    #region 成员
    public  PanelLevelGoalEndLess panelLevelGoal;

    public  Button btnEndless;
    public  Button btnBack;
    public  Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;
    #endregion

    #region 初始化
    void Start()
    {
        // One handler serves all five buttons; it compares the clicked GameObject to each field.
        EventTriggerListener.Get(btnEndless.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
    }

    void Update()
    {
    }
    #endregion

    #region 按钮事件
    private void OnButtonClick(GameObject go)
    {
        // Blocks every click while the panel's intro is still running.
        if (!panelLevelGoal.isClick) return;
        if (go == btnEndless.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            panelLevelGoal.BtnStart(true, true);
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnBack.gameObject)
            {
                panelLevelGoal.BtnBack();
            }
            else if (go == btnUnLock.gameObject)      // 解锁
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUnLock();
            }
            else if (go == btnRepair.gameObject)
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnRepair();
            }
            else if (go == btnUpLv.gameObject)
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUpLv();
            }
        }
    }
    #endregion
}
