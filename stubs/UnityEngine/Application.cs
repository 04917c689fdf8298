// Stand-in for Unity's UnityEngine.Application and UnityEngine.SceneManagement (the engine is not rebuilt): the platform, and scene loads through the builders registered with Frames.
namespace UnityEngine
{
    public sealed class Application
    {
        // this machine is not a phone: the Android-only paths stay off
        public static RuntimePlatform platform
        {
            // This is a fixed value, unlike Unity, which reports the platform actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        // roots not kept by DontDestroyOnLoad go, then the registered builder makes the scene; both happen next frame
        public static void LoadLevel(string name)
        {
            Engine.LoadSceneLater(name);
        }

        // isDone (progress 1) a frame later, when the load happens
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadSceneLater(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // src only imports this namespace
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadSceneLater(sceneName);
        }
    }
}
