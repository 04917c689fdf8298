// Stand-in for the maker's SDK entry point (LAldenia, LSDKInf; the SDK can't be had): the game registers its LSDKInf here; the SDK is ready at once.
using System;

// 游戏实现、SDK 调用的接口（src 的 DefaultSDKInfImpl 实现它）
public interface LSDKInf
{
    bool ChangeItemCount(int itemId, int count, bool isBasicDataAlreadyChanged);
    int GetGameLevel(bool isMaxLevel);
    void OpenLevel(int levelCount, LOpenLevelType type);
    void ShowAlertTip(string tip);
    void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged);
    string getPackageData();
    void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, Action<bool> callback);
    void RegisterItemCountChanged(Action<int, int, LogData> callback);
    void OnGotServerItemReward(string serverData);
}

namespace LAldeniaSDK
{
    public class LAldenia
    {
        static LAldenia instance;

        public static LAldenia Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LAldenia();
                }
                return instance;
            }
        }

        // SDK 初始化完成的通知。这里没有要等的东西：订阅时立刻调用，不保存（所以不会越积越多）
        public static event Action OnInit
        {
            add
            {
                if (value != null)
                {
                    value();
                }
            }
            remove
            {
            }
        }

        // 游戏注册的接口（兑换码被拒时用它给玩家提示）
        internal LSDKInf sdkInf;

        public void RegisterSDKInf(LSDKInf sdkInf)
        {
            this.sdkInf = sdkInf;
            sdkInf.RegisterItemCountChanged(OnItemCountChanged);
        }

        // 物品数量变化时游戏回调这里。真 SDK 把变化报给服务器；这里没有服务器，什么都不做
        void OnItemCountChanged(int itemId, int nums, LogData logData)
        {
        }
    }
}
