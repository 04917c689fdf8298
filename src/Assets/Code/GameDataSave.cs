/*
 * Loads and saves player progress across two stores. Role ownership and chapter progress are item
 * counts in LItemManager. Role levels, HP and chapter stars are PlayerPrefs integers, keyed by a
 * name plus an index. ReadGameData fills Data's save arrays and stars, grants the first tank and
 * plane while their level is still 0, and reads the VIP and gift flags. A level of 0 is what marks
 * a role as never granted.
 */
using UnityEngine;

/// <summary>
/// 存档：角色（拥有、等级、耐久）、关卡进度与星级、已购买的礼包/VIP。
/// 拥有的角色与关卡进度记在 SDK 的物品表里（LItemManager：角色 ItemID 10-15/20-25，进度 ItemID 4），
/// 其余存在 PlayerPrefs。
/// </summary>
public static class GameDataSave
{
    #region 角色

    /// <summary>
    /// 是否拥有角色
    /// </summary>
    public static bool BeHas(RoleType roleType, int roleI)
    {
        return LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).Count > 0;
    }

    /// <summary>
    /// 获得角色：记入物品表，等级 1，满耐久；打开着的选角/升级界面随之刷新（解锁按钮换成升级按钮）
    /// </summary>
    public static void BuyRole(RoleType roleType, int roleI)
    {
        // The guard keeps the ownership count at 1 when a role is bought again.
        if (!BeHas(roleType, roleI))
        {
            LItemManager.Instance.AddItem(ItemID.GetRoleItemID(roleType, roleI), 1);
        }
        // The trial flag is cleared even when the role was already owned.
        GetSavePlayer(roleType, roleI).beTry = 0;   //已真正拥有，不再是体验
        // Only a first grant sets level 1 and runs the HP update. Buying an owned role keeps its
        // current level.
        if (GetLevel(roleType, roleI) == 0)
        {
            AddLevel(roleType, roleI);
            Data.self.UpdateLvRoleHp(roleType, roleI, false);
        }
        Data.self.ShowUpdateUI();
    }

    /// <summary>
    /// 角色等级（未拥有为 0，获得时为 1）
    /// </summary>
    public static int GetLevel(RoleType roleType, int roleI)
    {
        // The key is a name plus the index, for example "TankLevel2". A missing key reads as 0.
        return PlayerPrefs.GetInt(LevelKey(roleType, roleI), 0);
    }

    /// <summary>
    /// 升一级
    /// </summary>
    public static void AddLevel(RoleType roleType, int roleI)
    {
        PlayerPrefs.SetInt(LevelKey(roleType, roleI), GetLevel(roleType, roleI) + 1);
    }

    /// <summary>
    /// 直接满级
    /// </summary>
    public static void AddMaxLevel(RoleType roleType, int roleI)
    {
        // This writes MaxLevel whatever the current level is.
        PlayerPrefs.SetInt(LevelKey(roleType, roleI), RoleCostData.self.MaxLevel);
    }

    /// <summary>
    /// 保存 Data 中所有角色的耐久
    /// </summary>
    public static void SaveRoleProperty()
    {
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // HP keys are indexed by array position, so reading them back needs the arrays to have
            // the same order.
            PlayerPrefs.SetInt("TankHp" + i, Data.self._savePlayers[i].Hp);
            PlayerPrefs.SetInt("TankMaxHp" + i, Data.self._savePlayers[i].MaxHp);
        }
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            PlayerPrefs.SetInt("PlaneHp" + i, Data.self._saveFollowC[i].Hp);
            PlayerPrefs.SetInt("PlaneMaxHp" + i, Data.self._saveFollowC[i].MaxHp);
        }
    }

    static string LevelKey(RoleType roleType, int roleI)
    {
        // Any roleType other than T_Tank uses the plane keys.
        return (roleType == RoleType.T_Tank ? "TankLevel" : "PlaneLevel") + roleI;
    }

    static Data.SavePlayer GetSavePlayer(RoleType roleType, int roleI)
    {
        return roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
    }

    #endregion

    #region 关卡

    /// <summary>
    /// 最后通过的关卡序号，一关未过为 -1。
    /// GetPassChapterI()+1 是下一个要打的关卡，所以最多到倒数第二关（全部通关时下一关仍是最后一关）。
    /// </summary>
    public static int GetPassChapterI()
    {
        int passNum = LItemManager.Instance.GetItem(ItemID.GameLevel).Count;
        // With ChapterMaxNum 10: 3 passed gives 2, 10 passed gives min(10, 9) − 1 = 8, and 0
        // passed gives −1.
        return Mathf.Min(passNum, Data.self.ChapterMaxNum - 1) - 1;
    }

    /// <summary>
    /// 关卡进度：beAbsolute 为 false 时多通过 num 关；为 true 时解锁到第 num 关（从 1 数起，即通过了前 num-1 关）
    /// </summary>
    public static void AddPassChapterI(int num, bool beAbsolute)
    {
        var item = LItemManager.Instance.GetItem(ItemID.GameLevel);
        // In absolute mode num = 5 gives a count of 4, meaning chapters 1 to 4 are passed and the
        // fifth is open.
        int passNum = beAbsolute ? num - 1 : item.Count + num;
        passNum = Mathf.Min(passNum, Data.self.ChapterMaxNum);
        // Only the positive difference is added, so a smaller absolute num leaves the count
        // unchanged.
        if (passNum > item.Count)   //进度只增不减
        {
            LItemManager.Instance.AddItem(ItemID.GameLevel, passNum - item.Count);
        }
    }

    /// <summary>
    /// 保存各关星级 Data.chapterStars
    /// </summary>
    public static void SaveChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            PlayerPrefs.SetInt("chapterStars" + i, Data.self.chapterStars[i]);
        }
    }

    #endregion

    /// <summary>
    /// 记下买到的物品（礼包、VIP）：物品表中该 ItemID 加 1
    /// </summary>
    public static void BuyItem(int itemId)
    {
        LItemManager.Instance.AddItem(itemId, 1);
    }

    /// <summary>
    /// 读档到 Data：角色耐久、开局自带的角色、关卡星级、VIP 与礼包标记
    /// </summary>
    public static void ReadGameData()
    {
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // Missing keys read as 0, so a new save starts every role at 0 HP until something else
            // sets it.
            Data.self._savePlayers[i].Hp = PlayerPrefs.GetInt("TankHp" + i, 0);
            Data.self._savePlayers[i].MaxHp = PlayerPrefs.GetInt("TankMaxHp" + i, 0);
        }
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            Data.self._saveFollowC[i].Hp = PlayerPrefs.GetInt("PlaneHp" + i, 0);
            Data.self._saveFollowC[i].MaxHp = PlayerPrefs.GetInt("PlaneMaxHp" + i, 0);
        }

        //开局自带：第一辆坦克与第一架飞机（Data.curPlayerI/curFollowCI 默认 0）
        if (GetLevel(RoleType.T_Tank, 0) == 0)
        {
            // BuyRole runs after the HP loop, so whatever UpdateLvRoleHp writes is not overwritten
            // by the stored values. It also calls ShowUpdateUI.
            BuyRole(RoleType.T_Tank, 0);
        }
        if (GetLevel(RoleType.T_Plane, 0) == 0)
        {
            BuyRole(RoleType.T_Plane, 0);
        }

        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            Data.self.chapterStars[i] = PlayerPrefs.GetInt("chapterStars" + i, 0);
        }

        //PanelVip 与礼包面板用 LPlayerUtils.Save 存的标记
        PanelVip.beBuyVip1 = LPlayerUtils.GetInt("beBuyVip1", 0) == 1;
        // Only a stored value of 1 counts as bought; any other value reads as false.
        PanelVip.beBuyVip2 = LPlayerUtils.GetInt("beBuyVip2", 0) == 1;
        PanelGiftLHQ.beBuyGiftLHQ = LPlayerUtils.GetInt("beBuyGiftLHQ", 0) == 1;
        PanelGiftQGLW.beBuyGiftQGLW = LPlayerUtils.GetInt("beBuyGiftQGLW", 0) == 1;
    }
}
