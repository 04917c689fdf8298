/// <summary>
/// Integer item IDs, with conversions between them and role or payment types. Roles fill two blocks
/// of six consecutive IDs, tanks from 10 and planes from 20, so a role's index is its offset within
/// its block.
/// </summary>
public class ItemID
{
		public const int NONE = 0;
		public const int Physical = 3;		//物理能量
		public const int GameLevel = 4;		//当前游戏进度

		public const int VIP1 = 6;	//暗金VIP
		public const int VIP2 = 7;	//黑金VIP

		public const int Role1_T = 10;//坦克角色
		public const int Role2_T = 11;
		public const int Role3_T = 12;
		public const int Role4_T = 13;
		public const int Role5_T = 14;
		public const int Role6_T = 15;

		public const int Role1_P = 20;//飞机角色
		public const int Role2_P = 21;
		public const int Role3_P = 22;
		public const int Role4_P = 23;
		public const int Role5_P = 24;
		public const int Role6_P = 25;

		public const int SuiPian_RoleT_3 = 30;
		public const int SuiPian_RoleT_4 = 31;
		public const int SuiPian_RoleP_3 = 32;
		public const int SuiPian_RoleP_4 = 33;

		public const int Relive = 40;
		public const int Repair = 41; 	//维修包
		public const int NomalTreasure = 42; 	//普通宝箱（兑换物品）
		public const int SpecialTreasure = 43;//特殊宝箱（解锁角色）
		public const int Lottery = 44;	//转盘幸运里程
		public const int Gift_CJ = 45;//暗金月卡Id
		public const int Gift_WD = 46;//维德月卡Id
		public const int Gift_KX = 47;//卡西月卡Id
		public const int Gift_QG = 48;//钱罐
		public const int MaxLevel = 49;	//关卡数量(无限关卡可忽略)
		public const int Coin_30000 = 50;//铜币
		public const int Coin_150000 = 51;//铜币
		public const int Diamond_20 = 52;//钻石
		public const int Diamond_180 = 53;//钻石

		public const int Gift_LHQ = 56;//海峡礼包
		public const int MonthlyPackage = 57;//渡劫月卡
		public const int MonthlyPackageVIP = 58;//海峡月卡
		public const int MonthlyPackageJP = 59;//渡劫月卡
		public const int MonthlyPackageHY = 60;//海峡月卡


		/// <summary>
		/// 从Role获取itemId
		/// </summary>
		public static int GetRoleItemID (RoleType roleType, int roleI)
		{
				// Example: plane index 2 gives 20 + 2 = 22. roleI is not range-checked.
				return roleType == RoleType.T_Tank ? Role1_T + roleI : Role1_P + roleI;
		}
		/// <summary>
		/// 从itemId获取Role
		/// </summary>
		public static Role GetRole (int itemId)
		{
				Role role = new Role ();
				// -1 marks an ID outside both role blocks, and roleType then keeps its default.
				role.roleI = -1;
				// Example: 13 falls in the tank block and gives index 13 - 10 = 3.
				if (itemId >= ItemID.Role1_T && itemId <= ItemID.Role6_T) {
						role.roleType = RoleType.T_Tank;
						role.roleI = itemId - ItemID.Role1_T;
				} else if (itemId >= ItemID.Role1_P && itemId <= ItemID.Role6_P) {
						role.roleType = RoleType.T_Plane;
						role.roleI = itemId - ItemID.Role1_P;
				}
				return role;
		}
		/// <summary>
		/// 从payTypeEnum获取相应的Item
		/// </summary>
		public static int GetPayTypeItemId (PayTypeEnum payTypeEnum)
		{
				// Coin gives 2, Diamond gives 1, the four fragment types give their own constants,
				// and any other type also gives 1.
				switch (payTypeEnum) {
				case PayTypeEnum.Coin:
						return 2;

				case PayTypeEnum.Diamond:
						return 1;

				case PayTypeEnum.SuiPian_RoleT_3:
						return SuiPian_RoleT_3;

				case PayTypeEnum.SuiPian_RoleT_4:
						return SuiPian_RoleT_4;

				case PayTypeEnum.SuiPian_RoleP_3:
						return SuiPian_RoleP_3;

				case PayTypeEnum.SuiPian_RoleP_4:
						return SuiPian_RoleP_4;


				default:
						return 1;

				}
		}
}
