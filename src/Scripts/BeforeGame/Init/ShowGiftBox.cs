/*
 * Decides which gift pack to pop up when a screen opens. beShowGiftBox first checks per-run and
 * player-state conditions. It then takes the first entry in giftBoxDatas for that screen whose
 * pack is not yet bought, records the screen in shownPaths and opens that pack's panel. The table
 * can be replaced from a screen:id string, which also clears shownPaths. Other screens read the
 * two display flags through their getters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 推送礼包：打开某些界面（GiftBoxPathEnum）时弹出对应的礼包。
/// 每个界面每次启动最多弹一次；已买过的不弹；新手（第一关未过）和教学中不弹。
/// 推送表可由字符串替换（InitSet 测试开关 showGift/showGiftStr）：GetShowGiftBoxData("Path_SelectTank:45,Path_Settle:7")
/// 挂在常驻（DontDestroyOnLoad）的管理物体上，面板 Awake 前就要有 self。
/// </summary>
public class ShowGiftBox : MonoBehaviour
{
    public static ShowGiftBox self;

    [Serializable]
    public class GiftBoxData
    {
        public GiftBoxPathEnum path;    //弹出的界面
        public int giftItemId;          //礼包 ItemID：45 全坦克 46 全飞机 47 岩石枪 48 钱罐 56 0.01礼包 6 黄金VIP 7 钻石VIP
    }

    //推送表：各界面推送与该界面内容相关的礼包
    public List<GiftBoxData> giftBoxDatas = new List<GiftBoxData>()
    {
        new GiftBoxData() { path = GiftBoxPathEnum.Path_LoginClose, giftItemId = 6 },
        new GiftBoxData() { path = GiftBoxPathEnum.Path_SelectTank, giftItemId = 45 },
        new GiftBoxData() { path = GiftBoxPathEnum.Path_SelectPlane, giftItemId = 46 },
        new GiftBoxData() { path = GiftBoxPathEnum.Path_SelectChapter, giftItemId = 48 },
        new GiftBoxData() { path = GiftBoxPathEnum.Path_Settle, giftItemId = 7 },
    };

    //选关界面显示岩石枪红包按钮
    public bool showGiftYSQBtn = true;

    //试用角色的关卡胜利后弹角色礼包（TaskShow：第1、3关全坦克，第5关全飞机）
    public bool showTryRoleBuy = true;

    //本次启动已弹过的界面
    [NonSerialized]
    public List<GiftBoxPathEnum> shownPaths = new List<GiftBoxPathEnum>();

    void Awake()
    {
        // Set in Awake with no duplicate check, so the last instance to awake becomes self.
        self = this;
    }

    /// <summary>
    /// 用字符串替换推送表："界面:礼包ItemID"，逗号分隔
    /// </summary>
    public void GetShowGiftBoxData(string data)
    {
        // The old table is cleared before parsing. An unknown screen name or non-numeric id makes
        // Enum.Parse or int.Parse throw, and an entry without ':' throws on kv[1], so the table is
        // left partly filled.
        giftBoxDatas.Clear();
        string[] items = data.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(':');
            GiftBoxData giftBoxData = new GiftBoxData();
            giftBoxData.path = (GiftBoxPathEnum)Enum.Parse(typeof(GiftBoxPathEnum), kv[0].Trim());
            giftBoxData.giftItemId = int.Parse(kv[1].Trim());
            giftBoxDatas.Add(giftBoxData);
        }
        // shownPaths is reset so screens can pop again under the new table.
        shownPaths.Clear();
    }

    /// <summary>
    /// 打开界面时调用：需要推送就弹出礼包，返回是否弹出
    /// </summary>
    public bool beShowGiftBox(GiftBoxPathEnum path)
    {
        // A screen that already popped this run, an active teaching panel, or a pass index below 0
        // each block the pop.
        if (shownPaths.Contains(path) || PanelTeach.bePanelActive() || GameDataSave.GetPassChapterI() < 0)
        {
            return false;
        }
        for (int i = 0; i < giftBoxDatas.Count; i++)
        {
            // The first unbought entry for the screen wins, and once it pops the screen stays
            // blocked for the run. If every entry is bought, nothing is recorded, and later calls
            // check again.
            if (giftBoxDatas[i].path == path && !beBuyGift(giftBoxDatas[i].giftItemId))
            {
                shownPaths.Add(path);
                OpenGift(giftBoxDatas[i].giftItemId);
                return true;
            }
        }
        return false;
    }

    public bool beShowGiftYSQBtn()
    {
        return showGiftYSQBtn;
    }

    public bool beShowTryRoleBuy()
    {
        return showTryRoleBuy;
    }

    //礼包是否已买（同商城礼包页 GiftScrollView）
    bool beBuyGift(int itemId)
    {
        switch (itemId)
        {
            case 45:
                return Data.self.CheckBuyGiftCJ();
            case 46:
                return Data.self.CheckBuyGiftWD();
            case 6:
                return PanelVip.beBuyVip1;
            case 7:
                return PanelVip.beBuyVip2;
            case 48:
                return PanelGiftQGLW.beBuyGiftQGLW;
            case 56:
                // This id also counts as bought when the manager's isCanShow001 flag is false, so
                // it is not offered then.
                return PanelGiftLHQ.beBuyGiftLHQ || !AldeniaManager.GetInstance.isCanShow001;
            // Unlisted ids, including 47, are treated as never bought.
            default:
                return false;
        }
    }

    //弹出礼包面板（同 GiftScrollView.ShowGift）
    void OpenGift(int itemId)
    {
        switch (itemId)
        {
            case 45:
                Data.self.ShowGiftRole1CJ(false);
                break;
            case 46:
                Data.self.ShowGiftRole2WD(false);
                break;
            case 47:
                PanelGiftYSQ.OpenPanel();
                break;
            case 48:
                PanelGiftQGLW.OpenPanel();
                break;
            case 56:
                PanelGiftLHQ.OpenPanel();
                break;
            case 6:
                PanelVip_Gold.OpenPanel(false);
                break;
            case 7:
                PanelVip_Diamond.OpenPanel(false);
                break;
        }
    }
}
