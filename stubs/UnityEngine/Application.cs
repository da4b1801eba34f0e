// Stand-in for UnityEngine.Application: the project's Assets folder, a temporary cache folder made for each run,
// a desktop platform by default (settable by the host), Quit, which the host sees, and the user's permissions, granted.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum UserAuthorization { WebCam = 1, Microphone = 2 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string s_DataPath, s_Cache;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying { get { return true; } }
        /// <summary>True once a script has called Quit.</summary>
        public static bool QuitRequested { get; private set; }

        public static string dataPath
        {
            get
            {
                if (s_DataPath != null) return s_DataPath;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && Directory.Exists(Path.Combine(d.FullName, "src")))
                        return s_DataPath = Path.Combine(d.FullName, "Assets");
                return s_DataPath = Path.GetFullPath("Assets");
            }
            set { s_DataPath = value; }
        }
        // On Android the streaming assets are inside the package: a URL that only WWW reads.
        public static string streamingAssetsPath { get { return (platform == RuntimePlatform.Android ? "file://" : "") + dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath
        {
            get
            {
                if (s_Cache == null) UseCache(null);
                return s_Cache;
            }
        }
        public static string persistentDataPath { get { return temporaryCachePath; } }

        /// <summary>Points the cache at a folder, made if missing; null starts a new, empty one.</summary>
        public static void UseCache(string folder)
        {
            s_Cache = folder ?? Path.Combine(Path.GetTempPath(), "arplug-cache", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s_Cache);
        }
        // Each run and each test starts on the desktop platform and, unless told otherwise, a new, empty cache.
        internal static void Reset()
        {
            s_Cache = null;
            QuitRequested = false;
            platform = RuntimePlatform.WindowsPlayer;
        }

        public static void Quit() { QuitRequested = true; }

        // The user grants what the app asks for.
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation(); }
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
    }
}
