/*
 * Picks which tank or plane to promote, as set by roleType: the highest index not yet owned, else
 * the highest still below max level. When none qualifies or AldeniaManager.bePopRole is off, it
 * falls back to the current role. The chosen index then drives the matching display, the push
 * buttons and the sort view.
 */
using UnityEngine;

public class PushRoleShow : MonoBehaviour
{
    public ShowTanks tankTF;
    public ShowPlanes planeTF;
    public pushBtnContrl pushBtnContrl;
    public SortCompent sortTF;

    [System.NonSerialized]
    public RoleType roleType;
    [System.NonSerialized]
    public int roleI;


    public void showDetials()
    {
        // Both displays are hidden first so only the one for roleType is shown.
        this.hideRoles();

        // Any roleType other than tank or plane yields -1 here; it then takes the plane branch and
        // falls back to the current follower.
        this.roleI = this.getPuahRoleType(this.roleType);
        if (this.roleType == RoleType.T_Tank)
        {
            if (this.roleI == -1 || !AldeniaManager.GetInstance.bePopRole)
            {
                this.roleI = Data.self.curPlayerI;
            }

            if (!this.tankTF.gameObject.activeSelf)
            {
                this.tankTF.gameObject.SetActive(true);
            }
            this.tankTF.showTanks(this.roleI);
        }
        else
        {
            if (this.roleI == -1 || !AldeniaManager.GetInstance.bePopRole)
            {
                this.roleI = Data.self.curFollowCI;
            }

            if (!this.planeTF.gameObject.activeSelf)
            {
                this.planeTF.gameObject.SetActive(true);
            }
            this.planeTF.showPlanes(this.roleI);
        }

        this.pushBtnContrl.showDetials(this.roleType, this.roleI);
        this.sortTF.showSort(this.roleType, this.roleI);
    }

    void hideRoles()
    {
        this.tankTF.gameObject.SetActive(false);
        this.planeTF.gameObject.SetActive(false);
    }

    int getPuahRoleType(RoleType type)
    {
        if (type == RoleType.T_Tank)
        {
            return this.getPushTank();
        }
        else if (type == RoleType.T_Plane)
        {
            return this.getPushPlane();
        }
        return -1;
    }

    int getPushTank()
    {
        // Scanning from the last index favours later roles: with four tanks and 0 to 2 owned, it
        // returns 3.
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--)
        {
            if ( ! GameDataSave.BeHas(RoleType.T_Tank, i))
            {
                return i;
            }
        }

        // Reached only when every tank is owned; it picks the highest one still below
        // RoleCostData.self.MaxLevel.
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--)
        {
            if (GameDataSave.GetLevel(RoleType.T_Tank, i) < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }

        return -1;
    }

    int getPushPlane()
    {
        for (int i = Data.self._saveFollowC.Length - 1; i >= 0; i--)
        {
            if (!GameDataSave.BeHas(RoleType.T_Plane, i))
            {
                return i;
            }
        }

        for (int i = Data.self._saveFollowC.Length - 1; i >= 0; i--)
        {
            if (GameDataSave.GetLevel(RoleType.T_Plane, i) < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }

        return -1;
    }
}
