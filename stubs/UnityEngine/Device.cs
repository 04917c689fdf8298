// Stand-in for Unity's UnityEngine.Screen, SystemInfo, AndroidJavaObject and AndroidJavaClass (the engine is not rebuilt): a 1920x1080 landscape screen, this machine's facts, and Java bridges that do nothing.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        private const int s_Width = 1920;
        private const int s_Height = 1080;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }

        /// <summary>
        /// Only stores the value; on a device, Unity uses it to stop the screen from dimming or
        /// sleeping.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        private static string s_Id;

        public static string deviceModel { get { return "Stand-in PC (" + Environment.OSVersion.Platform + ")"; } }

        // 由机器名得出的稳定 id（40 位十六进制，像 Unity 一样）
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                    s_Id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_Id;
            }
        }

        // MB
        public static int systemMemorySize
        {
            // This is the GC's TotalAvailableMemoryBytes, which can be a container or configured
            // limit rather than the installed RAM that Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    // 只有 Application.platform == Android 时才会走到，这里永远不会：调用都返回默认值
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
