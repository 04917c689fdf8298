/*
 * Reports numbered startup steps to a remote stats endpoint, each at most once per app version.
 * Awake makes this the persistent singleton and loads version, ids and the device identifier from
 * PlayerPrefs. If any value is missing, it downloads a key:value config for appId and channelId
 * and, on Android, reads versionCode and a device id through Java calls. SendStep posts a form
 * only while that step's PlayerPrefs flag is unset, and the flag is written only after an
 * error-free reply.
 */
using KV;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;

public class StepLoggerManager : MonoBehaviour
{

    static private StepLoggerManager _instance;
    int version;
    public bool printSendData;
    public string appId = "-1";
    string channelId = "0";
    string imei = string.Empty;

    /// <summary>
    /// Returns the instance set in Awake, else one found in the scene, else a new persistent
    /// GameObject with this component, whose Awake also sets _instance.
    /// </summary>
    public static StepLoggerManager Instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StepLoggerManager>();
                // 如果在其他GameObject中没找到则自己创建一个放到场景中
                if (_instance == null)
                {
                    GameObject go = new GameObject("StepLoggerManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<StepLoggerManager>();
                }
            }
            return _instance;
            
        }

    }

    //读取配置文件
    IEnumerator ReadConfig()
    {
        var www = new WWW("http://config.example/v/tank/run_config/auth/platform_300000100801/conf.json");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            var srScriptsJe = new StreamReader(new MemoryStream(www.bytes));
            string srScriptsString = srScriptsJe.ReadToEnd();
            // Each non-empty line is split at ':' into key and value; only appId and channelId are
            // read.
            var array = srScriptsString.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < array.Length; i++)
            {
                var splitConfig = array[i].Split(':');
                if (splitConfig[0].Equals("appId"))
                {
                    appId = splitConfig[1];
                }
                else if (splitConfig[0].Equals("channelId"))
                {
                    channelId = splitConfig[1];
                }
            }
            
            
            
        }

    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        var versionStr = PlayerPrefs.GetString("version", "0");
        int.TryParse(versionStr, out version);

        appId = PlayerPrefs.GetString("appId", string.Empty);
        channelId = PlayerPrefs.GetString(string.Empty, string.Empty);
        imei = PlayerPrefs.GetString("imei", string.Empty);

        Debug.Log("version = " + version);
        Debug.Log("channelId = " + channelId);
        Debug.Log("imei = " + imei);
        Debug.Log("appId = " + appId);
        

        // Values found by the lookups below are kept in memory only and are not written back to
        // PlayerPrefs here.
        if (version <= 0 || string.IsNullOrEmpty(channelId) || string.IsNullOrEmpty(imei) || string.IsNullOrEmpty(appId))
        {
            // Runs asynchronously, so appId and channelId may still be unset when the code below
            // or early SendStep calls run.
            StartCoroutine(ReadConfig());

            try
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
                            if (pm != null)
                            {
                                var packageName = currentActivity.Call<String>("getPackageName");
                                version = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, 0).Get<int>("versionCode");
                            }

                            AndroidJavaObject tm = currentActivity.Call<AndroidJavaObject>("getSystemService", "phone");
                            if (tm != null)
                            {
                                imei = tm.Call<string>("getDeviceId");
                            }

                            // If the phone service gives no id, the Unity device identifier is
                            // used; the catch block does the same when a Java call throws.
                            if (string.IsNullOrEmpty(imei))
                            {
                                imei = SystemInfo.deviceUniqueIdentifier;
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError($"get versionCode error:{e.Message}");
                if (string.IsNullOrEmpty(imei))
                {
                    imei = SystemInfo.deviceUniqueIdentifier;
                }
            }
        }

        
    }

    public void SendStep(int step)
    {
        // Two quick calls for one step can both start a send, since the flag is set only after a
        // reply arrives.
        if (!IsStepSend(step))
        {
            StartCoroutine(Send(step));
        }
    }

    static object lockObj = new object();

    IEnumerator Send(int step)
    {
        lock (lockObj)
        {
            WWWForm form = new WWWForm();
            form.AddField("versionCode", version);
            form.AddField("app_id", appId);
            form.AddField("channel_id", channelId);
            form.AddField("imei", imei);
            form.AddField("type", step);
            form.AddField("mobile", SystemInfo.deviceModel);
            form.AddField("ram", SystemInfo.systemMemorySize);

            var www = new WWW("http://stats.example:8100/game/addInitLog", form);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                SaveStepSaved(step);
                Debug.Log($"{step}=>{www.text}");
            }
        }
       
    }

    /// <summary>
    /// 成功发送log的记录
    /// </summary>
    /// <param name="step"></param>
    void SaveStepSaved(int step)
    {
        // The key joins step and version digits directly; for example, step 2 with version 15
        // gives Step_Logger_215, so a new version sends each step again.
        PlayerPrefs.SetInt("Step_Logger_" + step + version, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 判断是否已经发送log过
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    bool IsStepSend(int step)
    {
        return PlayerPrefs.GetInt("Step_Logger_" + step + version, 0) == 1;
    }
}
