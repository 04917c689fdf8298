// Stand-in for the maker's payment SDK front (LPayment; the SDK can't be had): the month-card question and the pay listener.
using LAldeniaSDK;

// src 两个文件写了 using LPayment;（已改成 using static LPayment;），其余九处把它当类用：所以它是全局类
public class LPayment
{
    static LPayment instance;

    public static LPayment Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LPayment();
            }
            return instance;
        }
    }

    OnStartPayListener listener;

    // 不推月卡界面（否则各礼包的返回键会发起购买）
    public bool IsNeedShowMonthGiftUI(float price)
    {
        return false;
    }

    // 记下监听者；这里没有支付会开始，所以从不通知它
    public void SetPaymentListener(OnStartPayListener listener)
    {
        this.listener = listener;
    }
}

namespace LAldeniaSDK
{
    // 支付开始时的监听者（InitSet 交给 LPayment）；没有支付会开始，所以没有成员
    public class OnStartPayListener
    {
    }
}
