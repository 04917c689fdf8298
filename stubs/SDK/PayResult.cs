// Stand-in for the maker's payment SDK result types (the SDK can't be had): the code a purchase callback receives.

// 成功的各种写法都是同一个值
public enum PayResultCode
{
    PAYRESULT_SUCCESS = 0,
    PayResult_Success = 0,
    PAY_RESULT_SUCCESS = 0,
    PAY_SUCCEED = 0,
    PaySuccess = 0,
    Success = 0,
    succ = 0,

    PayResult_OperCancel = 1,   // 没有付款（取消/失败）
}

public class PayResult
{
    public PayResultCode code;

    public PayResult(PayResultCode code)
    {
        this.code = code;
    }
}
