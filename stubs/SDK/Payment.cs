// Stand-in for the maker's payment SDK (LSDK.Payment; the SDK can't be had): there is no billing here, so every purchase answers unpaid.
using System;
using UnityEngine;

namespace LSDK
{
    public class Payment
    {
        // 只给测试自己用：为 true 时购买回答“已支付”（回调拿到成功码，别的什么都不做，物品由游戏的回调发放）。
        // src、stubs、host 都不设置它。
        public static bool TestAnswerPaid = false;

        static Payment instance;

        public static Payment GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Payment();
                }
                return instance;
            }
        }

        protected Payment()
        {
        }

        // 同步回答：callback(结果, 数量, 支付方式)。最后两个 bool 的含义随 SDK 一起丢了（返回键触发的购买传 false），这里不看
        public void CallBuyItemCharge(int itemId, Action<PayResult, int, int> callback, int forItemId, int count, LPayReason reason, bool showTips, bool byPlayer)
        {
            bool paid = TestAnswerPaid;
            Debug.Log("[SDK] 购买 item " + itemId + " x" + count + " (" + reason + "): " + (paid ? "已支付（测试）" : "未支付"));
            if (callback != null)
            {
                callback(new PayResult(paid ? PayResultCode.PayResult_Success : PayResultCode.PayResult_OperCancel), paid ? count : 0, 0);
            }
        }

        // 没有进行中的支付
        public bool GetIsPaying()
        {
            return false;
        }

        // 不是审核/特殊用户
        public bool GetIsSpecialUser()
        {
            return false;
        }

        // 不推月卡界面（否则各礼包的返回键会发起购买）
        public bool IsNeedShowMonthGiftUI(float price)
        {
            return false;
        }

        // 默认开声音
        public bool IsOpenMusic()
        {
            return true;
        }

        // 运营商计费初始化：这里没有运营商
        public void InitOperator(bool online)
        {
        }

        public bool HaveMoreGame()
        {
            return false;
        }

        public void ShowMoreGame()
        {
            Debug.Log("[SDK] 更多游戏: 无");
        }

        // 引擎替身没有 Application.Quit（src 不用它），只记一行；退出由 host 的 quit 完成
        public void ExitGame()
        {
            Debug.Log("[SDK] 退出游戏");
        }
    }
}

// src 多数文件不写 using LSDK 就用 Payment.GetInstance，所以全局再放一个同名类，静态成员继承自 LSDK.Payment
public class Payment : LSDK.Payment
{
    Payment()
    {
    }
}
