// Stand-in for UnityEngine (the engine host): Application (platform, paths, level loading, quit, log event),
// AsyncOperation, RuntimePlatform, NetworkReachability.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The game runs as a desktop player here. The code's checks (CameraCtrl/CameraManager: Android or IPhonePlayer
        // -> touch input, else mouse; InputKeyEvent: WindowsEditor or OSXEditor -> debug cheat keys) then take their
        // off-device player path: mouse input (fed from EngineHost.SetTouch) and no editor-only cheat keys.
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string persistentDataPath => EngineHost.PrefsFolder;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(EngineHost.ResourcesFolder, "StreamingAssets");
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName => EngineHost.ActiveScene;
        public static int loadedLevel => EngineHost.ActiveSceneIndex;
        public static void LoadLevel(string name) => EngineHost.LoadScene(name);
        public static void LoadLevel(int index) => EngineHost.LoadScene(EngineHost.SceneNameAt(index) ?? index.ToString());
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadSceneAsync(name);
        public static AsyncOperation LoadLevelAsync(int index) => EngineHost.LoadSceneAsync(EngineHost.SceneNameAt(index) ?? index.ToString());

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        // Sends OnApplicationQuit to the live behaviours and raises EngineHost.QuitRequested; the start stops its loop.
        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            Debug.Log("Application.Quit");
            EngineHost.SendToAll("OnApplicationQuit", null);
            EngineHost.QuitRequested = true;
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;
        internal void Complete() => isDone = true;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
