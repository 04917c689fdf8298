// Stand-in for the maker's SDK level-result analytics (Logment; the SDK can't be had): one log line per result.
using UnityEngine;

public class Logment
{
    static Logment instance;

    public static Logment GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new Logment();
            }
            return instance;
        }
    }

    // 第三个参数只有无尽模式结算传（0）
    public void SetDeathLog(bool isWin, int coin, int extra = 0)
    {
        Debug.Log("[SDK] 结算统计: " + (isWin ? "胜利" : "失败") + " 金币 " + coin);
    }
}
