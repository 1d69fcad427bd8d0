/*
 * Connects the game to the Funplus SDK for installation, account sessions and login, Helpshift
 * support screens, payment requests, and analytics events sent to Funplus BI and Adjust. The
 * static entry points each store one callback in a static field and then call the SDK. The SDK
 * later reports back through the instance methods on the adapter, which Install registers with
 * SetDelegate, and those methods call the stored callback. Every Trace method does nothing until
 * OnSdkInstallSuccess sets sdkInstalled, so Install must run first. TraceLogin also sets a flag
 * that allows exactly one later TraceLogout event.
 */
using Core;
using Funplus;
using Funplus.Internal;
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

public class FunplusAdapter : MonoBehaviour, FunplusSdk.IDelegate, FunplusSdkUtils.IDelegate, FunplusAccount.IDelegate
{
    /// <summary>
    /// Holds the last callback passed to OpenSession. It is never cleared, so every later
    /// OnOpenSession report goes to it.
    /// </summary>
    private static GOAction<bool> openSessionHandler = null;
    /// <summary>
    /// Holds the last callback passed to Login. OnLoginSuccess and OnLoginError both report to it,
    /// and it is never cleared.
    /// </summary>
    private static GOAction<FunplusSession, FunplusError> loginHandler = null;

    /// <summary>
    /// Only OnSdkInstallSuccess sets this to true. Until then, every Trace method below is a no-op.
    /// </summary>
    private static bool sdkInstalled = false;
    /// <summary>
    /// Set by TraceLogin and cleared by TraceLogout, so each login event allows at most one logout
    /// event.
    /// </summary>
    private static bool isTraceLogin = false;
    /// <summary>
    /// Starts at DateTime.MinValue, so the first StartHeartBeat asks for MinValue plus one minute,
    /// a time far earlier than any real clock value. After that it holds the time of the last sent
    /// heartbeat.
    /// </summary>
    private static DateTime lastHeartBeatAt = DateTime.MinValue;

    #region SDK Init

    /// <summary>
    /// Stores the handler and starts SDK installation only if the SDK reports it is not yet
    /// installed. In that case the result arrives later through OnSdkInstallSuccess or
    /// OnSdkInstallError. The ids and environment are set as properties and also passed to Install.
    /// If the SDK is already installed, the handler runs at once with an empty config and a null
    /// error. That branch does not set sdkInstalled.
    /// </summary>
    public static void Install(FunplusAdapter adapter, GOAction<string, FunplusError> handler)
    {
        installHandler = handler;

        LCon.Log("[Funsdk] Start() begins");

        if (!FunplusSdk.Instance.IsSdkInstalled())
        {
            LCon.Log("[Funsdk] SDK.SetDelegate");
            FunplusSdk.Instance.SetDelegate(adapter);

            LCon.Log("[Funsdk] Install production, " + FunplusSettings.Environment);
            FunplusSdk.Instance.GameId = FunplusSettings.FunplusGameId;
            FunplusSdk.Instance.GameKey = FunplusSettings.FunplusGameKey;
            FunplusSdk.Instance.Environment = "production";
            FunplusSdk.Instance.Install(FunplusSettings.FunplusGameId, FunplusSettings.FunplusGameKey, "production");
        }
        else
        {
            // Takes the same shape as a success report, with an empty string and no error, because
            // no config message exists on this path.
            installHandler.Do(string.Empty, null);
        }

        LCon.Log("[Funsdk] Start() ends");
    }

    /// <summary>
    /// Each Install call replaces this callback. On success it gets the SDK config message and a
    /// null error. On failure it gets an empty string and the error.
    /// </summary>
    private static GOAction<string, FunplusError> installHandler = null;

    public void OnSdkInstallSuccess(string config)
    {
        LCon.Log("[Funsdk] SDK successfully installed, message: {0}", config);

        // Must be set before the handler runs, so Trace calls the handler makes right away are not
        // dropped.
        sdkInstalled = true;
        installHandler.Do(config, null);
    }

    public void OnSdkInstallError(FunplusError error)
    {
        LCon.Log("[Funsdk] SDK failed to installed, error: [{0}] {1}", error.ErrorCode, error.ErrorLocalizedMsg);

        installHandler.Do(string.Empty, error);
    }

    public void OnReceiveNotificationMessage(string message)
    {
        LCon.Log("[Funsdk] SDK received notification, message: {0}", message);
    }

    public void OnFunplusSdkPushRegisterReadyMessage(string message)
    {
        LCon.Log("[Funsdk] SDK push register ready message, message: {0}", message);
        // The push token is forwarded only when the CylarixHub build flag is on. Otherwise the
        // message is only logged.
        if (!string.IsNullOrEmpty(message) && GameConfig.Build.UseCylarixHub)
        {
            // The message is parsed as a JSON object. The token is read only when an "isRegister"
            // key exists and its text parses as a boolean true.
            Dictionary<string, object> registerResult = Json.Deserialize(message) as Dictionary<string, object>;
            if (registerResult.ContainsKey("isRegister") && bool.Parse(registerResult["isRegister"].ToString()))
            {
                string PushToken = registerResult["pushToken"].ToString();
                LCon.Log("PushToken: " + registerResult["pushToken"].ToString());

                // Passes the token read from the "pushToken" key to the CylarixHub plugin.
                CylarixHubPlugin.SetPushId(PushToken);
            }
        }
    }

    //Receive some conversion callback from FunSDK, just log it to check.
    public void OnReceiveMarketingMessage(string message)
    {
        LCon.Log("[Funsdk] SDK received marketing message, message: {0}", message);
    }

    public void OnFunplusSdkUtilsGetGaidSuccess(string gaid)
    {
    }

    #endregion SDK Init

    #region Login/Logout

    /// <summary>
    /// Only one open-session request is tracked at a time. A second call before the SDK answers
    /// replaces the first handler.
    /// </summary>
    public static void OpenSession(GOAction<bool> handler)
    {
        openSessionHandler = handler;
        FunplusAccount.Instance.OpenSession();
    }

    public static FunplusSession GetSession()
    {
        return FunplusAccount.Instance.GetSession();
    }

    public static void UpdateUserInfo()
    {
        // Reads the current account from GameManager. UserID and Level are sent as strings, and
        // the other arguments are fixed empty strings and false.
        AccountInfo account = GameManager.Account;
        LCon.Log("[Funsdk] UserInfoUpdate userID: {0}, nickname: {1}, level: {2}", account.UserID, account.Nickname, account.Level);
        FunplusSdk.Instance.LogUserInfoUpdate(string.Empty, account.UserID.ToString(), account.Nickname, account.Level.ToString(), string.Empty, false);

        //NOTE: assign account userID to Bugly for issue tracking
        BuglyAgent.SetUserId(account.UserID.ToString());
    }

    public static void SetLoginUser(string userID)
    {
        LCon.Log("[Funsdk] Login User: {0}", userID);
        FunplusSdk.Instance.LogUserLogin(userID);
    }

    public static void SetNewUser(string userID)
    {
        LCon.Log("[Funsdk] New User: {0}", userID);
        FunplusSdk.Instance.LogNewUser(userID);
    }

    /// <summary>
    /// Starts the SDK login flow. The handler receives either a session with a null error or a null
    /// session with an error.
    /// </summary>
    public static void Login(GOAction<FunplusSession, FunplusError> handler)
    {
        loginHandler = handler;
        FunplusAccount.Instance.Login();
    }

    public static void Logout()
    {
        FunplusAccount.Instance.Logout();
    }

    public static void OpenConversation()
    {
        FunplusHelpshift.Instance.ShowConversation();
    }

    public static void OpenFAQ()
    {
        FunplusHelpshift.Instance.ShowFAQs();
    }


    public void OnOpenSession(bool isLoggedIn)
    {
        LCon.Log("[Funsdk] Session opened, isLoggedIn: {0}", isLoggedIn);
        // Skips the callback when OpenSession was never called, such as when the SDK opens a
        // session by itself.
        if (openSessionHandler != null)
        {
            openSessionHandler.Do(isLoggedIn);
        }
    }

    //Called when the FunSDK logged in successfully.
    public void OnLoginSuccess(FunplusSession session)
    {
        LCon.Log("[Funsdk] Logged in successfully, ID: {0}", session.Fpid);

        if (loginHandler != null)
        {
            // Success passes the session with a null error, so the handler can branch on which
            // argument is null.
            loginHandler.Do(session, null);
        }
    }

    //Called when the FunSDK failed to login.
    public void OnLoginError(FunplusError error)
    {
        LCon.Log("[Funsdk] SDK failed to login, error: [{0}] {1}", error.ErrorCode, error.ErrorLocalizedMsg);

        if (loginHandler != null)
        {
            // Failure passes a null session together with the error.
            loginHandler.Do(null, error);
        }
    }

    //Called after the FunSDK reset password successfully.
    public void OnResetPasswordSuccess(string fpid)
    {
        LCon.Log("[Funsdk] SDK reset password successfully, ID: {0}", fpid);
    }

    //Called after the FunSDK failed to reset password.
    public void OnResetPasswordError(FunplusError error)
    {
        LCon.Log("[Funsdk] SDK failed to reset password, message: [{0}] {1}", error.ErrorCode, error.ErrorLocalizedMsg);
    }

    //Called when the account logged out.
    public void OnLogout()
    {
        LCon.Log("[Funsdk] Logged out");
    }

    //Called when bind account successfully.
    public void OnBindAccountSuccess(FunplusSession session)
    {
        LCon.Log("[Funsdk] SDK binded account successfully, ID: {0}, AccountType: {1}", session.Fpid, session.AccountType);
    }

    //Called when bind account failed.
    public void OnBindAccountError(FunplusError error)
    {
        LCon.Log("[Funsdk] SDK failed to bind account, message: [{0}] {1}", error.ErrorCode, error.ErrorLocalizedMsg);
    }

    //Called when unbind account successfully.
    public void OnUnbindAccountSuccess(FunplusSession session)
    {
        LCon.Log("[Funsdk] SDK unbinded account successfully, ID: {0}, AccountType: {1}", session.Fpid, session.AccountType);
    }

    //Called when unbind account failed.
    public void OnUnbindAccountError(FunplusError error)
    {
        LCon.Log("[Funsdk] SDK failed to unbind account, message: [{0}] {1}", error.ErrorCode, error.ErrorLocalizedMsg);
    }

    public void OnCloseUserCenter()
    {
        LCon.Log("[Funsdk] user center closed");
    }

    #endregion Login/Logout

    #region FUNBI & FUNPAYMENT

    /// <summary>
    /// Sends the caller's JSON text to the payment server API unchanged. Unlike the Trace methods,
    /// this call does not check sdkInstalled.
    /// </summary>
    public static void Purchase(string json)
    {
        LCon.Log("[FunBI] paymentServerApi data=" + json);
        FunplusPayment.Instance.paymentServerApi(json);
    }

    public static void TraceSessionStart()
    {
        if (sdkInstalled)
        {
            LCon.Log("[FunBI] session_start");
            // Sends an empty JSON object, so the BI event carries no properties beyond what the
            // SDK adds itself.
            FunplusBi.Instance.TraceEvent("session_start", "{}");
        }
    }

    public static void TraceSessionEnd()
    {
        if (sdkInstalled)
        {
            LCon.Log("[FunBI] session_end");
            FunplusBi.Instance.TraceEvent("session_end", "{}");
        }
    }

    public static void TraceNewUser()
    {
        if (sdkInstalled)
        {
            LCon.Log("[FunBI] new_user");
            FunplusBi.Instance.TraceEvent("new_user", "{}");
        }
    }

    /// <summary>
    /// Builds the login event from the account, device and network state. It also sets isTraceLogin
    /// so that a later TraceLogout sends its event.
    /// </summary>
    public static void TraceLogin()
    {
        if (sdkInstalled)
        {
            isTraceLogin = true;
            Dictionary<string, object> properties = new Dictionary<string, object>();
            // GetPublicAddress fills this through ref. If it stays null, the "ip" property is sent
            // as an empty string.
            IPEndPoint addr = null;
            NetworkManager.Instance.GetPublicAddress(TSocketType.TS, ref addr);

            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("os", FunplusSdkUtils.Instance.GetOsName());
            properties.Add("os_version", FunplusSdkUtils.Instance.GetOsVersion());
            properties.Add("device", FunplusSdkUtils.Instance.GetDeviceName());
            properties.Add("lang", GameConfig.GetLanguage());
            properties.Add("ip", addr != null ? addr.Address.ToString() : string.Empty);
            // Level is sent as a string here, while the other events add it as an int.
            // Json.Serialize therefore writes it quoted here and as a number elsewhere.
            properties.Add("level", GameManager.Account.Level.ToString());
            properties.Add("install_ts", string.Empty);
            properties.Add("install_source", string.Empty);
            properties.Add("stepnumid", "2050");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("accname", GameManager.Account.Nickname);
            // AvatarID is added as is, not converted with ToString as in the other events, so its
            // JSON form follows its own type.
            properties.Add("roleid", GameManager.Account.AvatarID);
            properties.Add("rolename", GameManager.Account.Nickname);
            properties.Add("device id", SystemInfo.deviceUniqueIdentifier);
            // The login event always reports a value amount of 0. TraceRoleLogin and TraceLogout
            // send real amounts.
            properties.Add("valueamount", 0);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] login properties=" + props);
            FunplusBi.Instance.TraceEvent("login", props);
        }
    }

    /// <summary>
    /// Sends only the Adjust event token, with no BI event.
    /// </summary>
    public static void TraceRoleBuildWait()
    {
        if (sdkInstalled)
        {
            LCon.Log("[FunBI] rolebuildwait");
            FunplusAdjust.Instance.trackEvent("7zb1t0");
        }
    }

    /// <summary>
    /// Sends a BI "rolebuild" event and then an Adjust event token. Both are sent only when the SDK
    /// is installed.
    /// </summary>
    public static void TraceRoleBuild()
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("stepnumid", "3025");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("rolename", GameManager.Account.Nickname);
            properties.Add("roletypeid", string.Empty);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] rolebuild properties=" + props);
            FunplusBi.Instance.TraceEvent("rolebuild", props);
            FunplusAdjust.Instance.trackEvent("m1kcwl");
        }
    }

    /// <summary>
    /// The caller supplies valueAmount, which is sent unchanged as "valueamount". Level is added as
    /// an int.
    /// </summary>
    public static void TraceRoleLogin(int valueAmount)
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("level", GameManager.Account.Level);
            properties.Add("stepnumid", "3030");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("accname", GameManager.Account.Nickname);
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("rolename", GameManager.Account.Nickname);
            properties.Add("device id", SystemInfo.deviceUniqueIdentifier);
            properties.Add("valueamount", valueAmount);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] rolelogin properties=" + props);
            FunplusBi.Instance.TraceEvent("rolelogin", props);
        }
    }

    /// <summary>
    /// The step number is offset by 4009 and sent as a string in both "stepnumid" and
    /// "tutorialstep_id". For example, step 1 gives "4010" and step 0 gives "4009". The BI event
    /// name is "tutorial", not "newstages".
    /// </summary>
    public static void TraceNewStages(int step)
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            string steps = (4009 + step).ToString();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("level", GameManager.Account.Level);
            properties.Add("stepnumid", steps);
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("tutorialstep_id", steps);
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] newstages properties=" + props);
            FunplusBi.Instance.TraceEvent("tutorial", props);
        }
    }

    public static void TraceLogout()
    {
        if (sdkInstalled)
        {
            // Returns without sending when no TraceLogin has run since the last logout event. This
            // keeps repeated logout calls from sending duplicate events.
            if (!isTraceLogin)
            {
                return;
            }

            // The flag is cleared before the event is built, so a second call returns early even
            // if building the properties below throws.
            isTraceLogin = false;
            int crystalAmount = 0;
            // When no avatar data is loaded, the crystal amount stays 0.
            MyAvatarData avatarData = DataManager.Instance.GetMyAvatar();
            if (avatarData != null)
            {
                crystalAmount = avatarData.Money.Crystal;
            }
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("level", GameManager.Account.Level);
            properties.Add("stepnumid", "9999");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("accname", GameManager.Account.Nickname);
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("rolename", GameManager.Account.Nickname);
            properties.Add("device id", SystemInfo.deviceUniqueIdentifier);
            properties.Add("valueamount", crystalAmount);
            properties.Add("onlinetimes", 0);
            properties.Add("Vip", string.Empty);
            properties.Add("energy", 0);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] logout properties=" + props);
            FunplusBi.Instance.TraceEvent("logout", props);
        }
    }

    /// <summary>
    /// Only productID and the current crystal balance come from live data. Most other fields are
    /// fixed zeros or empty strings.
    /// </summary>
    public static void TracePayment(string productID, PaymentData data)
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            MyAvatarData avatarData = DataManager.Instance.GetMyAvatar();

            IPEndPoint addr = null;
            NetworkManager.Instance.GetPublicAddress(TSocketType.TS, ref addr);
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("level", GameManager.Account.Level);
            properties.Add("stepnumid", "5050");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("gamechannel", string.Empty);
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("currency", string.Empty);
            // The current crystal balance from the avatar data, or 0 when the avatar data is null.
            properties.Add("valueamount", avatarData != null ? avatarData.Money.Crystal : 0);
            properties.Add("amount", 0);
            properties.Add("ip", addr != null ? addr.Address.ToString() : string.Empty);
            properties.Add("purchasechannel", string.Empty);
            properties.Add("valuequantity", 0);
            properties.Add("product_id", productID);
            properties.Add("vip", 0);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] purchase properties=" + props);
            FunplusBi.Instance.TraceEvent("purchase", props);
        }
    }

    /// <summary>
    /// Both levels come from the caller and are sent as ints. "time_spend" is always 0.
    /// </summary>
    public static void TraceLevelUp(int levelBefore, int levelAfter)
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("stepnumid", "6010");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("rolename", GameManager.Account.Nickname);
            properties.Add("level_after", levelAfter);
            properties.Add("level_before", levelBefore);
            properties.Add("time_spend", 0);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] levelup properties=" + props);
            FunplusBi.Instance.TraceEvent("levelup", props);
        }
    }

    public static void TraceServerEvent()
    {
        if (sdkInstalled)
        {
            LCon.Log("[FunBI] serverevent");
            FunplusBi.Instance.TraceEvent("serverevent", "{}");
        }
    }

    /// <summary>
    /// Item and currency details come straight from the arguments. itemRefID is converted to a
    /// string, while the counts stay numbers in the JSON.
    /// </summary>
    public static void TraceShopTrade(string shopID, string itemType, int itemRefID, int itemCount, string currencyID, int currencyCount)
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("level", GameManager.Account.Level);
            properties.Add("itemtypeid", itemType);
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("itemid", itemRefID.ToString());
            properties.Add("roleid", GameManager.Account.AvatarID.ToString());
            properties.Add("itemcount", itemCount);
            properties.Add("moneytypeid", currencyID);
            properties.Add("moneycount", currencyCount);
            properties.Add("shopid", shopID);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] shoptrade properties=" + props);
            FunplusBi.Instance.TraceEvent("shoptrade", props);
        }
    }

    /// <summary>
    /// Sends one BI "heart" event. StartHeartBeat calls this about once a minute while the town is
    /// active.
    /// </summary>
    public static void TraceHeart()
    {
        if (sdkInstalled)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("app_version", GameConfig.GetVersionString());
            properties.Add("stepnumid", "B9990");
            properties.Add("serverid", GameManager.Account.ShardID.ToString());
            properties.Add("onlineuser", 0);
            string props = Json.Serialize(properties);
            LCon.Log("[FunBI] heart properties=" + props);
            FunplusBi.Instance.TraceEvent("heart", props);
        }
    }

    /// <summary>
    /// Schedules a timer for one minute after the last heartbeat. When it fires, it sends a
    /// heartbeat only if the town is active, records the time, and schedules the next run through
    /// JobHelper. If the town is not active when the timer fires, nothing is rescheduled, so the
    /// heartbeats stop until StartHeartBeat is called again.
    /// </summary>
    public static void StartHeartBeat()
    {
        TimerManager.Instance.RunAt(lastHeartBeatAt + TimeSpan.FromMinutes(1), (ITimer _) =>
        {
            if (GameManager.IsTownActive())
            {
                // Uses NetworkManager's clock, not the local clock, so the next target is one
                // minute after this network time.
                lastHeartBeatAt = NetworkManager.Instance.Now;
                TraceHeart();
                // The next scheduling is pushed to JobHelper rather than called directly inside
                // the timer callback.
                JobHelper.Push(() =>
                {
                    StartHeartBeat();
                });
            }
        });
    }
    #endregion /FUNBI
}
