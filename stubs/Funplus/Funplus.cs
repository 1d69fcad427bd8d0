// Stand-in for the Funplus SDK (install, account, analytics, payment, help desk): the outside service is not here.
// Install calls its delegate back at once with success, the account has no session and signs no one in,
// analytics and payment calls are logged and go nowhere.
using UnityEngine;

namespace Funplus
{
    public class FunplusError
    {
        public long ErrorCode;
        public string ErrorLocalizedMsg;

        public FunplusError(long code, string message)
        {
            ErrorCode = code;
            ErrorLocalizedMsg = message;
        }
    }

    public class FunplusSession
    {
        public string Fpid;
        public string AccountType;
    }

    public class FunplusSdk
    {
        public interface IDelegate
        {
            void OnSdkInstallSuccess(string config);
            void OnSdkInstallError(FunplusError error);
        }

        public static readonly FunplusSdk Instance = new FunplusSdk();

        IDelegate sdkDelegate;
        bool installed;

        public string GameId;
        public string GameKey;
        public string Environment;

        public bool IsSdkInstalled() { return installed; }

        public void SetDelegate(IDelegate d) { sdkDelegate = d; }

        public void Install(string gameId, string gameKey, string environment)
        {
            installed = true;
            if (sdkDelegate != null)
                sdkDelegate.OnSdkInstallSuccess("{}");
        }

        public void LogUserLogin(string userId) { Debug.Log("[Funplus stand-in] user login " + userId); }

        public void LogNewUser(string userId) { Debug.Log("[Funplus stand-in] new user " + userId); }

        public void LogUserInfoUpdate(string serverId, string userId, string userName, string userLevel, string userVipLevel, bool isPaidUser)
        {
            Debug.Log("[Funplus stand-in] user info " + userId + " " + userName + " " + userLevel);
        }
    }

    public class FunplusSdkUtils
    {
        public interface IDelegate
        {
            void OnFunplusSdkUtilsGetGaidSuccess(string gaid);
        }

        public static readonly FunplusSdkUtils Instance = new FunplusSdkUtils();

        public string GetOsName() { return SystemInfo.operatingSystem; }

        public string GetOsVersion() { return System.Environment.OSVersion.VersionString; }

        public string GetDeviceName() { return SystemInfo.deviceModel; }
    }

    public class FunplusAccount
    {
        public interface IDelegate
        {
            void OnOpenSession(bool isLoggedIn);
            void OnLoginSuccess(FunplusSession session);
            void OnLoginError(FunplusError error);
            void OnLogout();
        }

        public static readonly FunplusAccount Instance = new FunplusAccount();

        /// <summary>The stand-in signs no one in: there is never a session.</summary>
        public FunplusSession GetSession() { return null; }

        public void OpenSession() { }

        public void Login() { }

        public void Logout() { }
    }

    public class FunplusBi
    {
        public static readonly FunplusBi Instance = new FunplusBi();

        public void TraceEvent(string eventName, string properties) { Debug.Log("[Funplus stand-in] BI " + eventName + " " + properties); }
    }

    public class FunplusAdjust
    {
        public static readonly FunplusAdjust Instance = new FunplusAdjust();

        public void trackEvent(string eventToken) { Debug.Log("[Funplus stand-in] Adjust " + eventToken); }
    }

    public class FunplusPayment
    {
        public static readonly FunplusPayment Instance = new FunplusPayment();

        public void paymentServerApi(string json) { Debug.Log("[Funplus stand-in] payment " + json); }
    }

    public class FunplusHelpshift
    {
        public static readonly FunplusHelpshift Instance = new FunplusHelpshift();

        public void ShowConversation() { }

        public void ShowFAQs() { }
    }
}

namespace Funplus.Internal
{
    public static class FunplusSettings
    {
        public static string Environment = "production";
        public static string FunplusGameId = "";
        public static string FunplusGameKey = "";
    }
}
