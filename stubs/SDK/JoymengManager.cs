// Stand-in for the maker's older analytics/channel manager (JoymengManager; the SDK can't be had): the same plain-channel answers as AldeniaManager; page logs are log lines.
using UnityEngine;

public class JoymengManager
{
    static JoymengManager instance;

    public static JoymengManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new JoymengManager();
            }
            return instance;
        }
    }

    // 同 AldeniaManager：普通(YG)界面、维修按钮照常
    public bool ShowBtUI { get { return AldeniaManager.GetInstance.ShowBtUI; } }

    public bool beRepairBtn { get { return AldeniaManager.GetInstance.beRepairBtn; } }

    // true：七日登录照常显示 VIP 双倍标记
    public bool beShowVipGet { get { return true; } }

    public void SendPageLog(bool isEnter, string buttonName, string pageName)
    {
        Debug.Log("[SDK] 页面统计: " + pageName + " / " + buttonName);
    }
}
