/*
 * Singleton bridge to an Android Java class. Awake calls Initialize, which on Android alone wraps
 * the class and calls its static init with the current Unity activity. Login then calls the
 * class's static login.
 */
using UnityEngine;

public class AnZhi : MonoBehaviour 
{
    public static AnZhi self;

    AndroidJavaClass mJavaClass;
	// Use this for initialization
	void Start () {
	}
	void Awake () 
    {
        self = this;
        Initialize();
	}

    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)//手机平台初始化
        {
            Debug.Log("anzhi Initialize");
            mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", activity);
                }
            }

        }
    }

    public void Login()
    {
        // mJavaClass is assigned only on Android, so this relies on Initialize having run there.
        mJavaClass.CallStatic("login");
    }



}
