/*
 * Shows one action button for a role with its cost: unlock if the role is not owned, upgrade while
 * it is below max level, otherwise repair. showDetials stores the role, and the button handlers
 * use it afterwards. BtnUnLock buys through Data.self.unLockGameRoleBuy. On success it raises the
 * current tank or plane selection to the bought index if that is higher, saves, and refreshes
 * goalPush.
 */
using UnityEngine;

public class pushBtnContrl : MonoBehaviour
{
    public GoalPush goalPush;
    public ShowCostBtn unLockBtn;
    public ShowCostBtn upLVBtn;
    public ShowCostBtn repairBtn;
    public Transform costNum;

    RoleType roleType;
    int roleI;
    int showType;		//当前按钮要执行的类型

    static System.Action mz;

    public void showDetials(RoleType roleType, int roleI)
    {
        this.hideBtn();

        this.roleType = roleType;
        // -1 means no promoted role, so the current tank or follower is used.
        if (roleI == -1)
        {
            if (roleType == RoleType.T_Tank)
            {
                roleI = Data.self.curPlayerI;
            }
            else
            {
                roleI = Data.self.curFollowCI;
            }
        }
        this.roleI = roleI;

        CostDatas costD = new CostDatas();
        if (roleType == RoleType.T_Tank)
        {
            costD = RoleCostData.self.buyTankCost[roleI].buyRoleCost;
        }
        else
        {
            costD = RoleCostData.self.buyPlaneCost[roleI].buyRoleCost;
        }

        if ( ! GameDataSave.BeHas(roleType, roleI))
        {		//没有拥有，解锁按钮
            this.unLockBtn.gameObject.SetActive(true);
            // RMB costs show the payment config's priceInRMB as an int rather than costNum.
            if (costD.costType == PayTypeEnum.RMB)
            {
                LPayItem payCnf = PaymentConfig.GetPayConfigItem((int)costD.buyItemId, 1, DealPayReason.unlockGameRole, true);
                this.unLockBtn.setShowBtn(costD.costType, (int)payCnf.priceInRMB);
            }
            else
            {
                this.unLockBtn.setShowBtn(costD.costType, costD.costNum);
            }

            this.costNum.gameObject.SetActive(true);
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
        {
            this.upLVBtn.gameObject.SetActive(true);
            // Upgrade cost is looked up by current level, so a role at level 2 shows upLVCost[2].
            this.upLVBtn.setShowBtn(RoleCostData.self.upLVCost[GameDataSave.GetLevel(roleType, roleI)].costType, RoleCostData.self.upLVCost[GameDataSave.GetLevel(roleType, roleI)].costNum);
            costNum.gameObject.SetActive(true);
        }
        else
        {
            // Every fully upgraded role shows the repair cost from getRepairCost(0).
            CostDatas costR = RoleCostData.self.getRepairCost(0);
            this.repairBtn.gameObject.SetActive(true);
            this.repairBtn.setShowBtn(costR.costType, costR.costNum);
            costNum.gameObject.SetActive(true);
        }
    }

    void hideBtn()
    {
        this.unLockBtn.gameObject.SetActive(false);
        this.upLVBtn.gameObject.SetActive(false);
        this.repairBtn.gameObject.SetActive(false);
        this.costNum.gameObject.SetActive(false);
    }

    //购买/解锁
    public void BtnUnLock()
    {
        Data.self.unLockGameRoleBuy(roleType, roleI,
            () =>
            {
                if (roleType == RoleType.T_Tank)
                {
                    // Selection only moves upward: current 1 and bought 3 gives 3, while buying 0
                    // leaves 1.
                    if (roleI > Data.self.curPlayerI)
                    {
                        Data.self.curPlayerI = roleI;
                    }
                }
                if (roleType == RoleType.T_Plane)
                {
                    if (roleI > Data.self.curFollowCI)
                    {
                        Data.self.curFollowCI = roleI;
                    }
                }
                Data.self.SetSaveData();
                this.goalPush.showPushDetails();
            },
            () =>
            {

            });

    }

    //升级
    public void BtnUpLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级", "面板升级子界面");
        // Passes the role stored by the last showDetials call.
        PanelUpdate.OpenPanel(roleType, roleI, false);
    }

    //修理
    public void BtnRepair()
    {
        PanelRepairTips.OpenPanel(roleType, roleI);
    }
}
