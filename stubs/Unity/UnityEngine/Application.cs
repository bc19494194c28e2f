// Stand-in for the engine's UnityEngine.Application: paths under the working folder, levels and Quit carried out by EngineLoop.
// dataPath = <cwd>/Data, streamingAssetsPath = <cwd>/StreamingAssets, persistentDataPath = <cwd>/PersistentData,
// temporaryCachePath = <cwd>/PersistentData/Cache. A loaded level that no builder fills has a blank root (the scenes are not in the repository).
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        static string s_LoadedLevelName = "GameStart";
        static int s_LoadedLevel;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The handler is not registered here, unlike Unity, so it never receives messages; only
        /// logMessageReceived subscribers get them through RaiseLog.
        /// </summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
        }

        /// <summary>
        /// These answers are fixed whatever machine this runs on, where Unity reports the real
        /// platform, network state and language.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isLoadingLevel { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "4.7.2"; } }
        public static string bundleIdentifier { get { return "game.client"; } }
        public static string identifier { get { return bundleIdentifier; } }
        public static string productName { get { return "Game"; } }
        public static string companyName { get { return ""; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        /// <summary>
        /// levelCount stays 1 even when a higher level index is loaded.
        /// </summary>
        public static int levelCount { get { return 1; } }
        public static int loadedLevel { get { return s_LoadedLevel; } }
        public static string loadedLevelName { get { return s_LoadedLevelName; } }

        /// <summary>
        /// Each path is rebuilt from the current directory on every read, so changing that
        /// directory moves them, unlike Unity's fixed install and per-user folders.
        /// </summary>
        static string Under(string folder)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), folder);
        }

        public static string dataPath { get { return Under("Data"); } }
        public static string streamingAssetsPath { get { return Under("StreamingAssets"); } }
        public static string persistentDataPath { get { return Under("PersistentData"); } }
        public static string temporaryCachePath { get { return Path.Combine(Under("PersistentData"), "Cache"); } }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void LoadLevel(string name)
        {
            EngineLoop.RequestLoadLevel(name, 0, false);
        }

        /// <summary>
        /// The level is named "Level" plus its index, rather than the scene name from build
        /// settings as in Unity.
        /// </summary>
        public static void LoadLevel(int index)
        {
            EngineLoop.RequestLoadLevel("Level" + index, index, false);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return EngineLoop.RequestLoadLevel(levelName, 0, false);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return EngineLoop.RequestLoadLevel("Level" + index, index, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            EngineLoop.RequestLoadLevel(name, 0, true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return EngineLoop.RequestLoadLevel(levelName, 0, true);
        }

        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("Application.CaptureScreenshot " + filename);
        }

        /// <summary>
        /// Nothing is called here; the call is dropped.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
        }

        internal static void SetLoadedLevel(string name, int index)
        {
            s_LoadedLevelName = name;
            s_LoadedLevel = index;
            Time.LevelLoaded();
        }

        internal static void ResetLevel()
        {
            s_LoadedLevelName = "GameStart";
            s_LoadedLevel = 0;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback h = logMessageReceived;
            if (h != null)
            {
                h(condition, stackTrace, type);
            }
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15,
        WebGLPlayer = 17,
        MetroPlayerX86 = 18,
        WSAPlayerX86 = 18,
        MetroPlayerX64 = 19,
        WSAPlayerX64 = 19,
        MetroPlayerARM = 20,
        WSAPlayerARM = 20,
        WP8Player = 21,
        BlackBerryPlayer = 22,
        TizenPlayer = 23,
        PSP2 = 24,
        PS4 = 25,
        PSMPlayer = 26,
        XboxOne = 27
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
}
