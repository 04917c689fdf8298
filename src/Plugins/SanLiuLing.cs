/*
 * Singleton bridge to an Android Java class. Awake calls Initialize, which on Android alone wraps
 * the class and calls its static init with the current Unity activity. SetLandScape then calls
 * isLandScapeLogin with true.
 */
using UnityEngine;

public class SanLiuLing : MonoBehaviour 
{

    public static SanLiuLing self;

    AndroidJavaClass mJavaClass;
    // Use this for initialization
    void Start()
    {
    }
    void Awake()
    {
        self = this;
        Initialize();
    }

    /// <summary>
    /// 360初始化
    /// </summary>
    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)//手机平台初始化
        {
            Debug.Log("360 Initialize");

            mJavaClass = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", activity);
                }
            }

        }
    }

    public void SetLandScape()
    {
        // mJavaClass is assigned only on Android, so this relies on Initialize having run there
        // first.
        mJavaClass.CallStatic("isLandScapeLogin", true);
    }
}
