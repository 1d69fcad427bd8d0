// Stand-in for the game engine's (UnityEngine) Application: platform facts, paths under the data folder, quit.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataDir;

        /// <summary>The data folder (holding Resources/, AssetBundles/, StreamingAssets/): $GAME_DATA_DIR, else the nearest "data" folder above the program.</summary>
        public static string gameDataPath
        {
            get
            {
                if (s_DataDir != null) return s_DataDir;
                string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (!string.IsNullOrEmpty(env)) return s_DataDir = env;
                foreach (var start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string data = Path.Combine(d.FullName, "data");
                        if (Directory.Exists(Path.Combine(data, "Resources")) || Directory.Exists(Path.Combine(data, "AssetBundles")) || Directory.Exists(Path.Combine(data, "StreamingAssets")))
                            return s_DataDir = data;
                    }
                return s_DataDir = Path.Combine(AppContext.BaseDirectory, "data");
            }
            set => s_DataDir = value;
        }

        /// <summary>
        /// Settable here with a Linux player default; in the engine, platform, version and
        /// identifier are read-only values that come from the build.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isPlaying { get; internal set; } = true;
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.company.game";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath => gameDataPath;
        public static string streamingAssetsPath => Path.Combine(gameDataPath, "StreamingAssets");
        public static string persistentDataPath => Folder("GAME_PERSISTENT_DIR", "persistent");

        internal static string Folder(string env, string name)
        {
            string dir = Environment.GetEnvironmentVariable(env);
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-client", name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Only sets a flag on PlayerLoop and returns, whereas the engine's Quit ends the running
        /// player.
        /// </summary>
        public static void Quit() { PlayerLoop.QuitRequested = true; }
        /// <summary>
        /// Does nothing here; the engine's OpenURL hands the address to the system's browser.
        /// </summary>
        public static void OpenURL(string url) { }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }
}
