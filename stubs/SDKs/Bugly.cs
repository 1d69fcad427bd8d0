// Stand-in for the Bugly crash-report SDK: the outside service is not here; settings are kept and nothing is sent.
public enum LogSeverity { Log, LogDebug, LogInfo, LogWarning, LogAssert, LogError, LogException }

public static class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, UnityEngine.LogType type);

    static string userId;

    public static void ConfigDebugMode(bool enable) { }

    public static void ConfigDefault(string channel, string version, string user, long delay) { userId = user; }

    public static void ConfigAutoReportLogLevel(LogSeverity level) { }

    public static void ConfigAutoQuitApplication(bool autoQuit) { }

    public static void RegisterLogCallback(LogCallbackDelegate handler) { }

    public static void InitWithAppId(string appId) { }

    public static void EnableExceptionHandler() { }

    public static void SetUserId(string id) { userId = id; }
}
