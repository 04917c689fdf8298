/*
 * Holds inspector-filled tables for tank and plane roles, published through the static self, and
 * derives values from them: attack grows linearly with level, fight power combines attack with HP
 * read from Data.self, and repair cost is looked up by the remaining percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleCostData : MonoBehaviour {

	public static RoleCostData self;
	public RepairCostData[] repairCost;
	public int MaxLevel;
	public CostDatas maxLevelCost;
	//角色属性表
	public RoleProperty[] tankProperty;
	public RoleProperty[] planeProperty;
	
	//角色购买花费表
	public RoleCost[] buyTankCost;
	public RoleCost[] buyPlaneCost;
	
	//升级花费表
	public CostDatas[] upLVCost;
	
	void Start(){
		// self is set only in Start, so other scripts reading RoleCostData.self before this
		// component starts get null.
		self = this;

		
	}
	public int getRoleAttack(RoleType roleType,int roleI,int lv)
	{
		if (roleType == RoleType.T_Tank) {
			// Linear growth, e.g. baseAttack 10, attackWithLevel 2, lv 5 gives 20; any other role
			// type returns 0.
			return tankProperty[roleI].baseAttack + tankProperty[roleI].attackWithLevel * lv;
		}
		else if(roleType == RoleType.T_Plane)
		{
			return planeProperty[roleI].baseAttack + planeProperty[roleI].attackWithLevel * lv;
		}
		return 0;
	}
	
	public int getRoleFight(RoleType roleType,int roleI,int lv)
	{
		if (roleType == RoleType.T_Tank) {
			int roleHp=(int)Data.self.PlayerPropertys[roleI].BaseHp + (int)Data.self.PlayerPropertys[roleI].HpAddWithLevel * lv;
			// Fight = attack × attack multiplier + HP × HP multiplier, truncated to int; tank HP
			// comes from PlayerPropertys, plane HP from FollowCPropertys.
			return (int)(getRoleAttack(roleType,roleI,lv)* tankProperty[roleI].fightMulitpleWithAttack + roleHp*tankProperty[roleI].fightMulitpleWithHp);
		}
		else if(roleType == RoleType.T_Plane)
		{
			int followBP= (int)Data.self.FollowCPropertys[roleI].BaseHp + (int)Data.self.FollowCPropertys[roleI].HpAddWithLevel * lv;
			return (int)(getRoleAttack (roleType,roleI,lv)* planeProperty[roleI].fightMulitpleWithAttack + followBP * planeProperty[roleI].fightMulitpleWithHp);
		}
		return 0;
	}


	/// <summary>
	/// Returns the first entry, in table order, whose repairPercent is below percent; e.g.
	/// thresholds 80, 50, 0 with percent 60 picks the 50 entry. 100 gives null, 0 picks the last
	/// entry unless an earlier one matches, and no match gives null.
	/// </summary>
	public CostDatas getRepairCost(int percent)
	{
		if (percent == 100) {
			return null;
		}
		CostDatas beretu = new CostDatas();
		for (int i = 0; i < repairCost.Length; i++) {
			if (percent > repairCost[i].repairPercent) {
				beretu.costType = repairCost[i].costType;
				beretu.costNum = repairCost[i].costNum;
				return beretu;
			}else if(percent == 0)
			{
				beretu.costType = repairCost[repairCost.Length - 1].costType;
				beretu.costNum = repairCost[repairCost.Length - 1].costNum;
				return beretu;
			}
		}
		return null;
	}



}
