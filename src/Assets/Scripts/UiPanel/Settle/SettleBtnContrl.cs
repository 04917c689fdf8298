/// <summary>
/// Shows exactly one cost button for a given tank or plane. If the role is not owned, the unlock
/// button appears, priced from the payment config for RMB costs or from the role's own cost
/// otherwise; an owned role below max level gets the upgrade button, and one at max level gets
/// repair. showSettleBtn stores the role and success flag, and updateBtn redraws from those stored
/// values. When an unlock purchase succeeds, the buttons are rebuilt and the current tank or
/// follower index is raised to the unlocked index if that index is higher.
/// </summary>
public class SettleBtnContrl : UnityEngine.MonoBehaviour
{
    public ShowCostBtn btnUnLock;
    public ShowCostBtn btnUpLv;
    public ShowCostBtn btnRepair;

    RoleType roleType;
    int roleI;
    bool success;

    public void showSettleBtn(RoleType roleType, int roleI, bool success)
    {
        this.success = success;
        this.roleType = roleType;
        this.roleI = roleI;
        hideBtn();
        RoleCost roleCost;
        if ((int)roleType == (int)RoleType.T_Tank)
        {
            roleCost = RoleCostData.self.buyTankCost[roleI];
        }
        else
        {
            roleCost = RoleCostData.self.buyPlaneCost[roleI];
        }

        if (!GameDataSave.BeHas(roleType, roleI))
        {
            btnUnLock.gameObject.SetActive(true);
            if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB)
            {//是人民币支付
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)roleCost.buyRoleCost.buyItemId, 1, DealPayReason.UnLockRole);
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
            }
        }
        else
        {
            if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
            {
                btnUpLv.gameObject.SetActive(true);
            }
            else
            {
                btnRepair.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// 根据当前解锁情况刷新解锁按钮
    /// </summary>
    public void updateBtn()
    {
        hideBtn();
        RoleCost roleCost;
        if ((int)roleType == (int)RoleType.T_Tank)
        {
            roleCost = RoleCostData.self.buyTankCost[roleI];
        }
        else
        {
            roleCost = RoleCostData.self.buyPlaneCost[roleI];
        }

        if (!GameDataSave.BeHas(roleType, roleI))
        {
            btnUnLock.gameObject.SetActive(true);
            if (roleCost.buyRoleCost.costType == PayTypeEnum.RMB)
            {//是人民币支付
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)roleCost.buyRoleCost.buyItemId, 1, DealPayReason.UnLockRole);
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
            }
        }
        else
        {
            if (GameDataSave.GetLevel(roleType, roleI) < RoleCostData.self.MaxLevel)
            {
                btnUpLv.gameObject.SetActive(true);
            }
            else
            {
                btnRepair.gameObject.SetActive(true);
            }
        }
    }

    void hideBtn()
    {
        btnUnLock.gameObject.SetActive(false);
        btnUpLv.gameObject.SetActive(false);
        btnRepair.gameObject.SetActive(false);
    }

    /// <summary>
    /// 立即 解锁
    /// </summary>
    public void BtnUnLock()
    {
        Data.self.unLockGameRoleBuy(roleType, roleI, () =>
        {//解锁成功后把坦克赋值
            showSettleBtn(roleType, roleI, success);
            if ((int)roleType == (int)RoleType.T_Tank)
            {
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

        }, () => {
            //解锁失败
        });
    }

    public void BtnUpdateLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        PanelUpdate.OpenPanel(roleType, roleI, false);
    }

    public void BtnRepair()
    {
        PanelRepairTips.OpenPanel(roleType, roleI);
    }
}
