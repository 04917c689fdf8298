/*
 * Picks and shows which role, tank or plane, the level-goal panel offers. OnEnable sets a default
 * from the level count, and showPushDetails refreshes PushRoleShow and the two selection
 * highlights. The role buttons change the type through setRoleType, which refreshes the display
 * the same way.
 */
using UnityEngine;

public class GoalPush : MonoBehaviour {
    #region 成员
    public Transform selectrole1;
    public Transform selectrole2;

    public PushRoleShow pushRoleShow;
    #endregion

    #region 事件
    void OnEnable()
    {
        if (PanelLevelGoalEndLess.bePanelActive())
        {
            // Every third entry gets the plane: a count of 2 gives 3 % 3 == 0 and so the plane,
            // while 0 or 1 give the tank.
            if ((Data.self.EnterEndLessModelNum + 1) % 3 == 0)
            {
                pushRoleShow.roleType = RoleType.T_Plane;
            }
            else
            {
                pushRoleShow.roleType = RoleType.T_Tank;
            }
        }
        else
        {
            // Same rule by chapter index; index 5, the sixth level, gives the plane.
            if ((Data.self.selectChapterI + 1) % 3 == 0)
            {
                pushRoleShow.roleType = RoleType.T_Plane;
            }
            else
            {
                pushRoleShow.roleType = RoleType.T_Tank;
            }
        }
    }
    /// <summary>
    /// 弹出界面数据具体显示
    /// </summary>
    public void showPushDetails() {
        pushRoleShow.showDetials();
        // Exactly one highlight is on, matching roleType.
        selectrole1.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Tank ? true : false);
        selectrole2.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Plane ? true : false);
    }

    public void BtnRole1()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        selectrole1.gameObject.SetActive(true);
        selectrole2.gameObject.SetActive(false);
        setRoleType(RoleType.T_Tank);
    }

    public void BtnRole2()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        selectrole1.gameObject.SetActive(false);
        selectrole2.gameObject.SetActive(true);
        setRoleType(RoleType.T_Plane);
    }

    public void setRoleType(RoleType type)
    {
        // Set before showPushDetails so the refresh reads the new type.
        pushRoleShow.roleType = type;
        showPushDetails();
    }
    #endregion
}
