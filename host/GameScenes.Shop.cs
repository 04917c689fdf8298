// The start's prefabs for the shop, gift-pack, treasure-hunt, options, licence and CD-key pages (the Unity editor's content, not in the repository): what those jobs read, in its plainest form.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    static partial void RegisterShop();

    /// <summary>
    /// Runs from Register after SetMainMenu has been joined for "PanelMainMenu", so the main-menu
    /// lambda below runs after it.
    /// </summary>
    static partial void RegisterShop()
    {
        Setter("Shop", SetShop);
        Setter("PanelSelectTank", SetTopBar);
        Setter("PanelGifYSQ_20", SetGiftYSQ);
        Setter("PanelGiftQGLW_0.1", go => go.GetComponent<PanelGiftQGLW>().costImgItems = Sprites("costImg", 2));   // [0] other builds, [1] UUC
        Setter("Lucky", SetLucky);
        Setter("PanelGameOption", SetOption);
        Setter("PanelBanHao", go => Label(go.transform, "版号信息"));
        Setter("PanelMainMenu", go =>
        {
            CDKeyPanel cdKey = go.GetComponent<PanelMainMenu>().cdKeyPanel;
            // includeInactive is true because SetMainMenu has already hidden cdKeyPanel; without
            // it an existing Text would be missed and Label would add a second one.
            if (cdKey.GetComponentInChildren<Text>(true) == null)
            {
                Label(cdKey.transform, "兑换码");
            }
        });
        // The key must equal an s_Panels name ("PanelLuckyGet"), since RegisterPanels looks
        // setters up by that name; any other key is never run.
        Setter(PanelLuckyGet.panelName, SetLuckyGet);   // the treasure hunt's result
    }

    // six reward cells: icon and count
    static void SetLuckyGet(GameObject go)
    {
        PanelLuckyGet get = go.GetComponent<PanelLuckyGet>();
        // The two arrays are read by the same index, so they keep one length; each count Text sits
        // under its own icon.
        get.rewardIMGs = new Image[6];
        get.rewardNumTXs = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            get.rewardIMGs[i] = Make<Image>("Reward" + (i + 1), go.transform);
            get.rewardNumTXs[i] = Make<Text>("Num", get.rewardIMGs[i].transform);
        }
    }

    // the coin / diamond / energy bar at the top of the role selection (its coin and diamond buttons open the shop)
    static void SetTopBar(GameObject go)
    {
        // Checked first (inactive included) so a prefab that already carries a TopCompent does not
        // get a second bar.
        if (go.GetComponentInChildren<TopCompent>(true) == null)
        {
            Frames.Create("TopCompent", go.transform, typeof(TopCompent));
        }
    }

    // the shop: coins for diamonds or money, diamonds for money (packs 50-53), and the gift column (GiftScrollView's 8 items)
    static void SetShop(GameObject go)
    {
        PanelGameShop shop = go.GetComponent<PanelGameShop>();

        GoldScrollView gold = shop.goldScrollView;
        gold.goldBuyDatas = new GoldBuyData[]
        {
            new GoldBuyData { buyNum = 10000, costType = PayTypeEnum.Diamond, buyItemEnum = ItemEnum.Coin, costNum = 50 },
            new GoldBuyData { buyNum = 30000, costType = PayTypeEnum.RMB, buyItemEnum = (ItemEnum)50 },
            new GoldBuyData { buyNum = 150000, costType = PayTypeEnum.RMB, buyItemEnum = (ItemEnum)51 },
        };
        // The buttons and show entries take their length from goldBuyDatas, so index i matches
        // across all three; a new data entry gets a BtnBuyGold{n} button.
        gold.btnBuyTF = new Button[gold.goldBuyDatas.Length];
        gold.showTF = new GoldScrollView.ShowCompentTF[gold.goldBuyDatas.Length];
        for (int i = 0; i < gold.btnBuyTF.Length; i++)
        {
            gold.btnBuyTF[i] = Make<Button>("BtnBuyGold" + (i + 1), gold.transform);
            gold.showTF[i] = new GoldScrollView.ShowCompentTF { costType = gold.goldBuyDatas[i].costType };
            // Only the diamond entry (50 diamonds for 10000 coins) gets a Cost text; the RMB
            // entries leave costNumTX null.
            if (gold.goldBuyDatas[i].costType != PayTypeEnum.RMB)
            {
                gold.showTF[i].costNumTX = Make<Text>("Cost", gold.btnBuyTF[i].transform);
            }
        }

        DiamondScrollView diamond = shop.diamondScrollView;
        diamond.diamondBuyDatas = new DiamondBuyData[]
        {
            new DiamondBuyData { buyNum = 20, costType = PayTypeEnum.RMB, buyItemEnum = (ItemEnum)52 },
            new DiamondBuyData { buyNum = 180, costType = PayTypeEnum.RMB, buyItemEnum = (ItemEnum)53 },
        };
        diamond.btnBuyTF = new Button[diamond.diamondBuyDatas.Length];
        diamond.showTF = new DiamondScrollView.ShowCompentTF[diamond.diamondBuyDatas.Length];
        for (int i = 0; i < diamond.btnBuyTF.Length; i++)
        {
            diamond.btnBuyTF[i] = Make<Button>("BtnBuyDiamond" + (i + 1), diamond.transform);
            diamond.showTF[i] = new DiamondScrollView.ShowCompentTF();
        }

        // a column each: picture, buy button with its price, "bought" mark
        GiftScrollView gift = shop.giftScrollView;
        // All six gift arrays share this length and are read by the same index, one column each.
        const int gifts = 8;
        gift.itemImgSprs = new Texture[gifts];
        gift.itemImgs = new RawImage[gifts];
        gift.btnBuyTF = new Button[gifts];
        gift.alreadyBuyTF = new Transform[gifts];
        gift.priceNum = new SpriteNumber[gifts];
        gift.columns = new GameObject[gifts];
        for (int i = 0; i < gifts; i++)
        {
            gift.itemImgSprs[i] = new Texture();
            GameObject column = new GameObject("Gift" + (i + 1));
            // worldPositionStays false keeps the column's local values as made instead of
            // recomputing them against the parent.
            column.transform.SetParent(gift.transform, false);
            gift.columns[i] = column;
            gift.itemImgs[i] = Make<RawImage>("Image", column.transform);
            gift.btnBuyTF[i] = Make<Button>("BtnBuyGift" + (i + 1), column.transform);
            gift.priceNum[i] = Make<SpriteNumber>("Price", gift.btnBuyTF[i].transform);
            gift.alreadyBuyTF[i] = new GameObject("Already").transform;
            gift.alreadyBuyTF[i].SetParent(column.transform, false);
        }
    }

    // the "rock gun" red packet: free claim 2000 coins + 20 diamonds; the paid pack (BuyBack adds it) shown as 30000 coins + 300 diamonds
    static void SetGiftYSQ(GameObject go)
    {
        PanelGiftYSQ ysq = go.GetComponent<PanelGiftYSQ>();
        ysq.freeGetData = new GameItemData[]
        {
            new GameItemData { itemEnum = ItemEnum.Coin, itemNum = 2000 },
            new GameItemData { itemEnum = ItemEnum.Diamond, itemNum = 20 },
        };
        ysq.paymentData = new GameItemData[]
        {
            new GameItemData { itemEnum = ItemEnum.Coin, itemNum = 30000 },
            new GameItemData { itemEnum = ItemEnum.Diamond, itemNum = 300 },
        };
        // One cell per reward; both freeGetData and paymentData hold two entries.
        const int items = 2;
        ysq.itemsTF = new RectTransform[items];
        ysq.itemImgs = new Image[items];
        ysq.itemNums = new Text[items];
        ysq.itemPartical = new Transform[items];
        for (int i = 0; i < items; i++)
        {
            GameObject item = Frames.Create("Item" + (i + 1), ysq.itemsParentTF, typeof(RectTransform), typeof(Image));
            // The cast holds because the item is created with a RectTransform.
            ysq.itemsTF[i] = (RectTransform)item.transform;
            ysq.itemImgs[i] = item.GetComponent<Image>();
            ysq.itemNums[i] = Make<Text>("Num", item.transform);
            ysq.itemPartical[i] = new GameObject("Partical").transform;
            ysq.itemPartical[i].SetParent(item.transform, false);
        }
    }

    // the treasure hunt: normal hunt 100 coins for one draw, special hunt 30 diamonds for five (LuckyData is the scene's,
    // filled here the first time the panel is made, as its Inspector would have it)
    static void SetLucky(GameObject go)
    {
        LuckyData data = LuckyData.self;
        // Fills only an empty table, so values already set are kept on later builds; with no
        // LuckyData.self nothing is filled.
        if (data != null && (data.costLuckyDatas == null || data.costLuckyDatas.Length == 0))
        {
            data.costLuckyDatas = new CostLuckyDatas[]
            {
                new CostLuckyDatas { payType = PayTypeEnum.Coin, findNums = 1, costNums = 100 },
                new CostLuckyDatas { payType = PayTypeEnum.Diamond, findNums = 5, costNums = 30 },
            };
            // The percents add up to 100 (70 + 20 + 10).
            data.nomalRewardDatas = new List<RewardDatas>
            {
                new RewardDatas { getItemId = ItemEnum.Coin, rewardNums = 200, percent = 70 },
                new RewardDatas { getItemId = ItemEnum.Diamond, rewardNums = 5, percent = 20 },
                new RewardDatas { getItemId = ItemEnum.SuiPian_RoleT_3, rewardNums = 1, percent = 10 },
            };
            // These also add up to 100 (50 + 30 + 20).
            data.specialRewardDatas = new List<RewardDatas>
            {
                new RewardDatas { getItemId = ItemEnum.Coin, rewardNums = 1000, percent = 50 },
                new RewardDatas { getItemId = ItemEnum.Diamond, rewardNums = 20, percent = 30 },
                new RewardDatas { getItemId = ItemEnum.SuiPian_RoleT_4, rewardNums = 2, percent = 20 },
            };
            // An empty list rather than null, so code reading it sees zero fixed rewards.
            data.fixRewardDatas = new List<RewardDatas>();
        }
    }

    // the options: Help and About are its hidden sub-pages; the music on/off marks and pages carry their words
    static void SetOption(GameObject go)
    {
        PanelGameOption option = go.GetComponent<PanelGameOption>();
        Label(option.musicOn, "音乐：开");
        Label(option.musicOff, "音乐：关");
        Label(option.panelHelp.transform, "游戏帮助");
        Label(option.panelAbout.transform, "关于我们");
        // The pages are labelled first; their Text children go inactive with them.
        option.panelHelp.gameObject.SetActive(false);
        option.panelAbout.gameObject.SetActive(false);
    }

    // the words a page shows (its art in the game), so that the host's screen names it
    static void Label(Transform parent, string words)
    {
        // Each call adds a new "Text" child, so calling it twice on a parent gives two labels.
        Make<Text>("Text", parent).text = words;
    }
}
