// Stand-in for the game engine's (UnityEngine) Screen, SystemInfo and SleepTimeout: a fixed 1280x720 device.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        static string s_Id;
        /// <summary>
        /// The value comes from GAME_DEVICE_ID, or else a new random GUID on each run. Unity's
        /// identifier stays the same on a given device.
        /// </summary>
        public static string deviceUniqueIdentifier => s_Id ??= System.Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? System.Guid.NewGuid().ToString("N");
        public static string deviceModel => "PC";
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static string graphicsDeviceName => "Null Device";
        public static int graphicsShaderLevel => 30;
        public static bool supportsImageEffects => false;
    }
}
