// Stand-in for the maker's channel SDK manager (LSDKManager; the SDK can't be had): a plain channel with no channel login.
using UnityEngine;

// 渠道 SDK（360、安智……的登录和暂停页）
public class LChannelSDK
{
    public void Login()
    {
        Debug.Log("[SDK] 渠道登录: 普通渠道没有");
    }

    // 渠道的暂停页：没有
    public void OnGamePause()
    {
    }
}

public class LSDKManager
{
    static LSDKManager instance;

    public static LSDKManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LSDKManager();
            }
            return instance;
        }
    }

    public LChannelSDK sdkInstance = new LChannelSDK();
}
