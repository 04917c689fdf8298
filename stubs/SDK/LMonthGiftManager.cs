// Stand-in for the maker's SDK month-card manager (LMonthGiftManager; the SDK can't be had): the card the game registers is on sale and never bought; a buy answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MonthGiftTypeEnum
{
    HalfMonth,
    MGTE_CU,
    T_BS,
    四档月卡,
}

public enum MonthGiftStatusType
{
    Sale,
    Activatted,
    Renew,
}

// SDK 点击“每日领取”时交给游戏的参数
public class MonthGiftCallbackParam
{
    public int pageId;
    public bool isGiftCharge;
    public string title;
    public Action<bool> OnPlayerCallback;
}

public static class LMonthGiftManager
{
    static MonthGiftTypeEnum monthGiftType = MonthGiftTypeEnum.HalfMonth;
    static List<int> chargeIds = new List<int>();
    static Action<bool, bool> onBuyResult;
    static Action<MonthGiftCallbackParam> onGiftButton;

    public static MonthGiftTypeEnum MonthGiftType
    {
        get { return monthGiftType; }
    }

    // 第一档价格
    public static int MonthGiftPriceUse
    {
        get { return 0; }
    }

    // 在售，没有买过
    public static MonthGiftStatusType MonthGiftStatus
    {
        get { return MonthGiftStatusType.Sale; }
    }

    public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, List<int> ids)
    {
        monthGiftType = type;
        chargeIds = new List<int>(ids);
    }

    // onBuyResult(成功, 是否是刚买的)；onGiftButton 在 SDK 的每日领取按钮被点时调用（这里没有那个按钮）
    public static void Initialize(Action<bool, bool> onBuyResult, Action<MonthGiftCallbackParam> onGiftButton)
    {
        LMonthGiftManager.onBuyResult = onBuyResult;
        LMonthGiftManager.onGiftButton = onGiftButton;
    }

    // 游戏登记了月卡计费点（InitSet.Start）就有月卡
    public static bool GetHasMonthGift()
    {
        return chargeIds.Count > 0;
    }

    public static bool GetIsMonthGiftHasBuy()
    {
        return false;
    }

    // 和 Payment 一样回答未支付；只有测试打开 Payment.TestAnswerPaid 时回答已支付（不改任何状态）
    public static void OnBuyMonthGiftButtonClick()
    {
        bool paid = LSDK.Payment.TestAnswerPaid;
        Debug.Log("[SDK] 购买月卡 " + string.Join(",", chargeIds) + ": " + (paid ? "已支付（测试）" : "未支付"));
        if (onBuyResult != null)
        {
            onBuyResult(paid, paid);
        }
    }
}
