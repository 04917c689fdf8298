/*
 * Singleton bridge to an Android Java class. Awake calls Initialize, which on Android alone wraps
 * the class and calls its static init with the current Unity activity and a true flag. Pause
 * forwards to the class's static gamePause.
 */
using UnityEngine;

public class BaiduInit : MonoBehaviour {

    public static BaiduInit self;

    AndroidJavaClass mJavaClass;
	// Use this for initialization
	void Start () {
	}
	void Awake () 
    {
        self = this;
        Initialize();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// 百度初始化
    /// </summary>
    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)//手机平台初始化
        {
            Debug.Log("Baiduint Initialize");
            mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The using blocks release the local Java references to the player class and
                    // the activity once init returns.
                    mJavaClass.CallStatic("init", activity, true);
                }
            }

        }
    }

    /// <summary>
    /// 返回暂停界面
    /// </summary>
    public void Pause()
    {
        // mJavaClass is set only on Android, so this relies on Initialize having run there.
        mJavaClass.CallStatic("gamePause");
    }


}
