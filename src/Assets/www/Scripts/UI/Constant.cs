/*
 * Scene-wide lookup table holding inspector-set sprite arrays, role push rules and boss names,
 * reached through self, which Start assigns. The static getItemImg overloads read self, so they
 * need this component to have started first.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public static Constant self;

    public Sprite[] gameObjImgs;

    public Sprite[] tankNamesImg;
    public Sprite[] planeNamesImg;
    public Sprite[] starLvImg;
    public Sprite[] tankDebrisImg;
    public Sprite[] planeDebrisImg;

    /// <summary>
    /// Inspector row mapping a chapter and role type to the role index that GetPushRole returns.
    /// </summary>
    [System.Serializable]
    public class PushRole
    {
        public int chapterI;
        public RoleType roleType;
        public int roleI;
    }

    public PushRole[] pushRole;

    public string[] BossName;

    [System.NonSerialized]
    public float uiScaleX;
    [System.NonSerialized]
    public float uiScaleY;
    void Start()
    {
        self = this;
        // Ratios from screen pixels to a 960 by 540 layout; a 1920 by 1080 screen gives 0.5 for
        // both.
        uiScaleX = 960f / Screen.width;
        uiScaleY = 540f / Screen.height;
	}

    /// <summary>
    /// Maps a payment type to an icon in gameObjImgs; unlisted types, including RMB, fall back to
    /// index 0.
    /// </summary>
    public static Sprite getItemImg(PayTypeEnum type)
    {
        switch (type)
        {
            case PayTypeEnum.Coin:
                {
                    return self.gameObjImgs[1];
                }
            case PayTypeEnum.Diamond:
                {
                    return self.gameObjImgs[0];
                }
            case PayTypeEnum.Enargy:
                {
                    return self.gameObjImgs[2];
                }
            case PayTypeEnum.SuiPian_RoleT_3:
                {
                    return self.gameObjImgs[3];
                }
            case PayTypeEnum.SuiPian_RoleT_4:
                {
                    return self.gameObjImgs[4];
                }
            case PayTypeEnum.SuiPian_RoleP_3:
                {
                    return self.gameObjImgs[5];
                }
            case PayTypeEnum.SuiPian_RoleP_4:
                {
                    return self.gameObjImgs[6];
                }
            default:
                {
                    return self.gameObjImgs[0];
                }

        }
    }

    /// <summary>
    /// Item-ID overload. For the debris items, RoleT entries use indices 5 and 6 and RoleP entries
    /// use 3 and 4, the opposite of the PayTypeEnum overload.
    /// </summary>
    public static Sprite getItemImg(int itemID)
    {
        switch (itemID)
        {
            case (int)ItemEnum.Coin:
                {
                    return self.gameObjImgs[1];
                }
            case (int)ItemEnum.Diamond:
                {
                    return self.gameObjImgs[0];
                }
            case (int)ItemEnum.Enargy:
                {
                    return self.gameObjImgs[2];
                }
            case (int)ItemEnum.SuiPian_RoleT_3:
                {
                    return self.gameObjImgs[5];
                }
            case (int)ItemEnum.SuiPian_RoleT_4:
                {
                    return self.gameObjImgs[6];
                }
            case (int)ItemEnum.SuiPian_RoleP_3:
                {
                    return self.gameObjImgs[3];
                }
            case (int)ItemEnum.SuiPian_RoleP_4:
                {
                    return self.gameObjImgs[4];
                }
            default:
                {
                    return self.gameObjImgs[0];
                }

        }
    }

    /// <summary>
    /// Returns the display label shown after a price; unlisted types get the same label as Coin.
    /// </summary>
    public string getObjStr(PayTypeEnum type)
    {
        switch (type)
        {
            case PayTypeEnum.Coin:
                {
                    return "金币";
                }
            case PayTypeEnum.Diamond:
                {
                    return "钻石";
                }
            case PayTypeEnum.RMB:
                {
                    return "元";
                }
            case PayTypeEnum.SuiPian_RoleT_3:
                {
                    return "工程车碎片";
                }
            case PayTypeEnum.SuiPian_RoleT_4:
                {
                    return "机甲碎片";
                }
            case PayTypeEnum.SuiPian_RoleP_3:
                {
                    return "玩具机碎片";
                }
            case PayTypeEnum.SuiPian_RoleP_4:
                {
                    return "星际碎片";
                }
            default:
                {
                    return "金币";
                }
        }
    }

    /// <summary>
    /// Returns the first matching row's role index, or -1 when AldeniaManager has role popping off
    /// or no row matches. Example: a row {chapterI 3, PLAYER, roleI 2} makes (PLAYER, 3) return 2.
    /// </summary>
    public int GetPushRole(RoleType roleType, int chapterI)
    {
        if (!AldeniaManager.GetInstance.bePopRole)
        {
            return -1;
        }
        for (int i = 0; i < pushRole.Length; i++)
        {
            if (chapterI == pushRole[i].chapterI && roleType == pushRole[i].roleType)
            {
                return pushRole[i].roleI;
            }
        }

        return -1;
    }

    /// <summary>
    /// An out-of-range or null entry falls back to BossName[0].
    /// </summary>
    public string GetBossName(ChapterBossEnum bossEnum)
    {
        int index = (int)bossEnum;
        if (index < BossName.Length && BossName[index] != null)
        {
            return BossName[index];
        }

        return BossName[0];
    }
}
