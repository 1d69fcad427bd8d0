/*
 * Wraps a native hub plugin as one lazily created shared object that drives session start and
 * stop, login and external-account steps, in-app purchases on Android and iOS, local pushes and
 * achievements. Each request method records a step in currentStep, resets currentResult to NONE
 * and clears the message, then calls the plugin. A listener pushed in Initialize later calls the
 * matching Set...CallbackResult, which drops the call if the step does not match, stores the
 * status and message, and usually builds a SystemResult. Callers run WaitForResult until the
 * result leaves NONE and then read GetResult. Purchase callbacks parse the store JSON, build a
 * PaymentInfo and send it to the game server through SendPaymentData, whose response handler
 * consumes or finishes the purchase and lowers the in-progress counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;

public class CylarixHubMain
{
    /// <summary>
    /// Product IDs handed to queryInventoryEx in onIABInit; InitIAB only replaces them when given a
    /// non-null array, so a null call keeps the previous list.
    /// </summary>
    internal string[] productList;
    /// <summary>
    /// Count of purchases awaiting an outcome: PurchaseProduct raises it, and failure callbacks or
    /// HandlePaymentResult for non-retry flows lower it, never below zero.
    /// </summary>
    private int iapInprogressTxCount = 0;

    private const string AppStoreMarketCode = "AppleAppStore_IAP";
    /// <summary>
    /// Created on the first read of Instance with no locking, so every later read on any thread
    /// gets this same object once it exists.
    /// </summary>
    private static CylarixHubMain instance = null;
    public static CylarixHubMain Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new CylarixHubMain();
            }

            return instance;
        }
    }
    internal LocalPushHelper pushHelper = null;

    /// <summary>
    /// Set at the very start of Initialize, before any plugin call or callback, so IsInitialized
    /// tells only that Initialize ran, not that the hub accepted it.
    /// </summary>
    private bool initialized = false;
    private string storeLinkUrl = null;

    /// <summary>
    /// Holds the name of the last store callback; failure callbacks append the plugin message, for
    /// example "onFailedToIABInit" followed by the raw text.
    /// </summary>
    internal string callbackMsg = null;
    /// <summary>
    /// Status code and message from the last accepted hub callback; the result builders pass them
    /// into SystemResultOnCylarixHub.
    /// </summary>
    private string callbackResultMessage = null;
    private int callbackStatusCode = 0;

    /// <summary>
    /// currentStep gates which callback may write a result, currentResult NONE means still waiting,
    /// and result keeps the last built outcome, starting as Success.
    /// </summary>
    private CylarixAPIStep currentStep = CylarixAPIStep.NONE;
    private CylarixAPIResult currentResult = CylarixAPIResult.NONE;
    private SystemResult result = SystemResult.Success;

    /// <summary>
    /// Member names are sent as the plugin account type through ToString, so google becomes
    /// "google" and facebook becomes "facebook".
    /// </summary>
    public enum ExternalTypeSTring
    {
        google,
        apple,
        facebook,
    }

    public enum CylarixAPIStep
    {
        NONE       = 0,
        Init       = 1,
        Login      = 2,
        Version    = 3,
        GetCountry = 4,
        SetShardId = 5,
        LoginPopup = 6,
        ExternalLogin = 7,
        ExternalStatus = 8,
        FacebookStatus = 9,
        ExternalRegist = 10,
        FacebookRegist = 11, 
    }

    public enum CylarixAPIResult
    {
        NONE    = 0,
        SUCCESS = 1,
        FAILED  = 2,
    }

    public bool IsInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// currentStep is set to Init before the listener is pushed and the plugin is started, so the
    /// Init callback that follows passes the step check in SetInitCallbackResult.
    /// </summary>
    public void Initialize(string hubUrl, string hubStatUrl)
    {
        LCon.Log("CylarixHub.Initialize");
        initialized = true;
        currentStep = CylarixAPIStep.Init;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixAPICallbackMgr.Instance.PushListener(new CylarixAPIListener(this));

        // sGoogleId ends as the fixed string assigned next and goes to the plugin as the third
        // Initialize argument.
        string sGoogleId = string.Empty;
        sGoogleId = "GOOGLE";

        CylarixHubPlugin.SetDebugMode(false);

        // The URLs and the system popup listener are configured before the plugin Initialize call,
        // and the session and Google Play start only after it.
        CylarixHubPlugin.SetHubUrl(hubUrl);
        CylarixHubPlugin.SetHubStatUrl(hubStatUrl);
        CylarixHubPlugin.SetSystemPopupListener();
        CylarixHubPlugin.Initialize("YOUR_APP_GAME_CODE", "YOUR_APP_SECRET_KEY", sGoogleId, true, GameConfig.GetAppStoreVersionString(), true);
        CylarixHubPlugin.CylarixStartSession();
        CylarixHubPlugin.GooglePlayOnStart();

        //Initialize local push helper
        pushHelper = new LocalPushHelper();
        // Any local pushes left scheduled are cancelled as soon as the helper is created.
        pushHelper.CancelAllLocalPush();
    }

    /// <summary>
    /// Coroutine that yields once per frame until any accepted callback moves currentResult off
    /// NONE; it ends on SUCCESS and FAILED alike, so the caller must read GetResult, and it keeps
    /// yielding if no matching callback ever arrives.
    /// </summary>
    public IEnumerator WaitForResult()
    {
        while (true)
        {
            if (currentResult != CylarixAPIResult.NONE)
            {
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Both Login overloads set the Login step and reach SetLoginCallbackResult; this one forwards
    /// the tester code to the plugin.
    /// </summary>
    public void Login(string testerCode)
    {
        LCon.Log("CylarixHub.Login: " + testerCode);
        currentStep = CylarixAPIStep.Login;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.Login(testerCode);
    }

    public void Login()
    {
        LCon.Log("CylarixHub.Login");
        currentStep = CylarixAPIStep.Login;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.Login();
    }

    public void CheckClientVersion()
    {
        LCon.Log("CylarixHub.CheckClientVersion");
        currentStep = CylarixAPIStep.Version;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.CheckClientVersion();
    }

    public void CheckLoginPopup()
    {
        LCon.Log("CylarixHub.CheckLoginPopup");
        currentStep = CylarixAPIStep.LoginPopup;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.CheckLoginPopup();
    }

    /// <summary>
    /// The outcome comes through SetExternalLoginCallbackResult, which also stores the returned
    /// external ID on the account.
    /// </summary>
    public void LoginBasicExternalAccount()
    {
        LCon.Log("CylarixHub.LoginBasicExternalAccount");
        currentStep = CylarixAPIStep.ExternalLogin;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.LoginBasicExternalAccount(5); // 5 구글 계정
    }

    /// <summary>
    /// Checks the ID already held in GameManager.Account.ExternalID; a FAILED reply in
    /// SetCheckExternalCallbackResult clears that ID.
    /// </summary>
    public void CheckExternalBaseAccount()
    {
        LCon.Log("CylarixHub.CheckExternalBaseAccount");
        string type_str = ExternalTypeSTring.google.ToString();  
        currentStep = CylarixAPIStep.ExternalStatus;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.CheckExternalAccountStatus(GameManager.Account.ExternalID, type_str);
    }

    public void CheckExternalFacebookAccount(string id)
    {
        LCon.Log("CylarixHub.CheckExternalFacebookAccount " + id);
        currentStep = CylarixAPIStep.FacebookStatus;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.CheckExternalAccountStatus(id, ExternalTypeSTring.facebook.ToString());
    }

    /// <summary>
    /// Google and Facebook registration share one plugin call and one callback; the step set here
    /// is what later decides which sign-out runs on failure.
    /// </summary>
    public void RegisterExternalAccount(string id, bool isUnregister)
    {
        LCon.Log("CylarixHub.RegisterExternalAccount ");
        string type_str = ExternalTypeSTring.google.ToString();
        currentStep = CylarixAPIStep.ExternalRegist;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.RegisterExternalAccount(id, type_str, isUnregister);
    }

    public void RegisterFacebookAccount(string id, bool isUnregister)
    {
        LCon.Log("CylarixHub.RegisterFacebookAccount ");
        currentStep = CylarixAPIStep.FacebookRegist;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.RegisterExternalAccount(id, ExternalTypeSTring.facebook.ToString(), isUnregister);
    }

    /// <summary>
    /// On pause, pushes are scheduled before the session and Google Play are stopped; on resume
    /// both restart and every pending local push is cancelled.
    /// </summary>
    public void OnApplicationPause(bool didPause)
    {
        if (didPause)
        {
            SendLocalPush();
            CylarixHubPlugin.CylarixStopSession();
            CylarixHubPlugin.GooglePlayOnDestroy();
        }
        else
        {
            CylarixHubPlugin.CylarixStartSession();
            CylarixHubPlugin.GooglePlayOnStart();

            if (pushHelper != null)
            {
                pushHelper.CancelAllLocalPush();
            }
        }
    }

    /// <summary>
    /// Performs the same plugin teardown as a pause but schedules no local pushes.
    /// </summary>
    public void DisconnectHub()
    {
        CylarixHubPlugin.CylarixStopSession();
        CylarixHubPlugin.GooglePlayOnDestroy();
    }

    /// <summary>
    /// Unregisters in the plugin and then deletes the locally saved user data.
    /// </summary>
    public void UnRegisterHub()
    {
        CylarixHubPlugin.UnRegister();
        DataManager.Instance.DeleteSavedUserData();
    }

    public SystemResult GetResult()
    {
        return result;
    }
    public CylarixAPIStep GetStep()
    {
        return currentStep;
    }

    /// <summary>
    /// Every Set...CallbackResult returns early when currentStep differs, so a late Init reply that
    /// arrives after Login has started is dropped and cannot overwrite the login outcome.
    /// </summary>
    internal void SetInitCallbackResult(CylarixAPIResult apiResult, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.Init)
        {
            return;
        }
        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_InitFailed, this.callbackStatusCode, callbackResultMessage);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// The status code matters only on FAILED: 5103 maps to BlockedSignIn, 5104 to BlockedLogin,
    /// 5106 to TesterCodeFailed, 6006 to UnsupportedDevice and any other code to LoginFailed. A
    /// SUCCESS carrying 5104 still gives Success.
    /// </summary>
    internal void SetLoginCallbackResult(CylarixAPIResult apiResult, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.Login)
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            switch(this.callbackStatusCode)
            {
                case 5103 :
                this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_Login_BlockedSignIn, this.callbackStatusCode, this.callbackResultMessage);
                break;
                case 5104 :
                this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_Login_BlockedLogin, this.callbackStatusCode, this.callbackResultMessage);
                break;
                case 5106 :
                this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_TesterCodeFailed, this.callbackStatusCode, this.callbackResultMessage);
                break;
                case 6006 :
                this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_Login_UnsupportedDevice, this.callbackStatusCode, this.callbackResultMessage);
                break;
                default:
                this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_LoginFailed, this.callbackStatusCode, this.callbackResultMessage);
                break;
            }
            
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    internal void SetGetCountryListCallbackResult(CylarixAPIResult apiResult, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.GetCountry)
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_GetConuntryInfoFailed, this.callbackStatusCode, this.callbackResultMessage);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    internal void SetShardIdCallbackResult(CylarixAPIResult apiResult, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.SetShardId)
        {
            return;
        }
        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_SetShardInfoFailed, this.callbackStatusCode, this.callbackResultMessage);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// A failed version check carries the url into the result as a fourth argument for the caller;
    /// on success the url is dropped.
    /// </summary>
    internal void SetCheckVersionCallbackResult(CylarixAPIResult apiResult, int statusCode, string message, string url)
    {
        if (this.currentStep != CylarixAPIStep.Version)
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_ClientVersionMessage, this.callbackStatusCode, this.callbackResultMessage, url);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// Same shape as the version check: the url is kept only in the failure result.
    /// </summary>
    internal void SetCheckLoginPopupCallbackResult(CylarixAPIResult apiResult, int statusCode, string message, string url)
    {
        if (this.currentStep != CylarixAPIStep.LoginPopup)
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_LoginPopupMessage, this.callbackStatusCode, this.callbackResultMessage, url);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// Accepts either registration step and updates currentResult, status and message, but leaves
    /// the result field as it was. On success, a non-empty externalUserId that differs from the
    /// current UserID deletes saved data and returns to the front-end menu; for example "1234"
    /// against 5678 triggers the reset. long.Parse throws on a non-numeric ID.
    /// </summary>
    internal void SetRegistExternalCallbackResult(CylarixAPIResult apiResult, string externalUserId, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.FacebookRegist && this.currentStep != CylarixAPIStep.ExternalRegist)
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.SUCCESS)
        {
            if(externalUserId != string.Empty && long.Parse(externalUserId) != GameManager.Account.UserID)
            {
                DataManager.Instance.DeleteSavedUserData();
                SceneHelper.BackToFrontendMenu();
            }
        }
        else
        {

            // On failure the sign-out follows the step: Facebook logs out of Facebook, while
            // Google signs out of Play Games and refreshes the settings widget's account button
            // when in town.
            if(this.currentStep == CylarixAPIStep.FacebookRegist)
            {
                FacebookHelper.FBLogout();
            }
            else
            {
                GooglePlayGamesSignOut();
                externalUserId = string.Empty;
                if(GameManager.IsTownScene())
                {
                    SettingWidget settingWidget = WidgetManager.Instance.GetWidget<SettingWidget>("Setting Widget");
                    if(settingWidget!=null)
                    {
                        settingWidget.UpdateExternalAccountButton();
                    }
                }
            }

            // 로그인 Scene 과는 별도로 토스트 출력
            if(GameManager.IsTownScene())
            {
                // CylarixHub 로그아웃 시 5411 에러코드 발생 (토스트 출력)
                if(statusCode == 5411)
                {
                    string msg  = StringUtil.GetAppUIString("HUB_ERROR_5411");
                    WidgetManager.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Info, msg, 0, 0, null);
                }
                else
                {
                    DCon.LogWarning("SetRegistExternalCallbackResult error : " + statusCode);
                }
            }
        }
    }

    /// <summary>
    /// The external ID is written to the account even when the result is FAILED. The result uses
    /// callbackStatusCode and callbackResultMessage as they stand, because this method does not
    /// store its own statusCode or message arguments.
    /// </summary>
    internal void SetExternalLoginCallbackResult(CylarixAPIResult apiResult, string externalId, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.ExternalLogin)
        {
            return;
        }

        this.currentResult = apiResult;

        GameManager.Account.ExternalID = externalId;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_LoginFailed, this.callbackStatusCode, this.callbackResultMessage);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// Serves both the Google and the Facebook status checks; a FAILED reply clears the stored
    /// external ID for both.
    /// </summary>
    internal void SetCheckExternalCallbackResult(CylarixAPIResult apiResult, int statusCode, string message)
    {
        if (this.currentStep != CylarixAPIStep.ExternalStatus && this.currentStep != CylarixAPIStep.FacebookStatus )
        {
            return;
        }

        this.currentResult = apiResult;
        this.callbackStatusCode = statusCode;
        this.callbackResultMessage = message;

        if (apiResult == CylarixAPIResult.FAILED)
        {
            GameManager.Account.ExternalID = string.Empty;
            this.result = new SystemResultOnCylarixHub(SystemResultCode.CylarixHub_External_Failed, this.callbackStatusCode, this.callbackResultMessage);
        }
        else
        {
            this.result = new SystemResultOnCylarixHub(SystemResultCode.Success, this.callbackStatusCode, this.callbackResultMessage);
        }
    }

    /// <summary>
    /// The local account is updated first, and then the new name and level are pushed to the plugin
    /// and to FunplusAdapter.
    /// </summary>
    public void SetGameNickName(string userNickName, int level)
    {
        GameManager.Account.Nickname = userNickName;
        GameManager.Account.Level = level;

        CylarixHubPlugin.ModifyNickName(userNickName, level);
        FunplusAdapter.UpdateUserInfo();
    }

    /// <summary>
    /// Returns early when the hub is disabled. Otherwise it zeroes the transaction counter, so
    /// counts left from an earlier session are lost, then initialises the billing helper; a
    /// successful init reaches onIABInit, which queries the inventory.
    /// </summary>
    public void InitIAB(string[] products)
    {
        if (!GameConfig.Build.UseCylarixHub)
        {
            return;
        }

        if(products != null)
        {
            productList = products;
        }
        this.iapInprogressTxCount = 0;

        CylarixHubIABHelper.Instance.Init();
        CylarixHubIABHelper.android.IABEnableLogging(true);
        CylarixHubIABHelper.android.IABInit("YOUR_GOOGLE_PLAY_LICENSE_KEY", false);
    }

    public bool InProgressIAP()
    {
        return this.iapInprogressTxCount > 0;
    }

    public void BeginIAPTransaction()
    {
        this.iapInprogressTxCount ++;
    }
    /// <summary>
    /// Clamped at zero: with the counter at 0, Max(-1, 0) keeps it at 0, so extra finish calls
    /// cannot make it negative.
    /// </summary>
    public void FinishIAPTransaction()
    {
        this.iapInprogressTxCount = Mathf.Max(this.iapInprogressTxCount - 1, 0);
    }

    /// <summary>
    /// The sale item reference becomes a decimal string payload, for example 42 becomes "42"; the
    /// purchase callbacks parse it back with Int32.TryParse into the SaleItemRef passed to
    /// SendPaymentData.
    /// </summary>
    public void PurchaseProduct(string productId, int saleItemRef)
    {
        PurchaseProduct(productId, saleItemRef.ToString());
    }

    public void PurchaseProduct(string productId, string payload)
    {
        if (!GameConfig.Build.UseCylarixHub)
        {
            return;
        }

        // The counter goes up before the store call, so InProgressIAP is true until a success or
        // failure callback lowers it.
        BeginIAPTransaction();
        CylarixHubIABHelper.android.purchaseProductEx(productId, payload, payload);
    }

    /// <summary>
    /// 사용종료
    /// </summary>
    public void ReleaseIAB()
    {
        if (!GameConfig.Build.UseCylarixHub)
        {
            return;
        }

        CylarixHubIABHelper.android.unbindService();
    }

    public void SetLocalPush()
    {
        if (pushHelper == null)
        {
            return;
        }

        pushHelper.SetAllPush();
    }

    /// <summary>
    /// Full scheduling through SetLocalPush happens only inside the player's own configured town;
    /// the helper's SendLocalPush runs in every case once the helper exists.
    /// </summary>
    public void SendLocalPush()
    {
        if (pushHelper == null)
        {
            return;
        }

        if (GameManager.IsTownScene() && GameManager.IsTownConfigured() && DataManager.Instance.IsInMyTown())
        {
            SetLocalPush();
        }

        pushHelper.SendLocalPush();
    }

    /// <summary>
    /// The plugin flag is written only when it changes. Turning pushes off replaces pushHelper with
    /// a fresh one and cancels every local push, while turning them on schedules nothing.
    /// </summary>
    public void SetPushEnabled(bool enabled)
    {
        bool originEnabled = CylarixHubPlugin.IsPushOnOff();

        if (enabled != originEnabled)
        {
            CylarixHubPlugin.SetPushOnOff(enabled);
        }

        if (enabled == false && enabled != originEnabled)
        {
            pushHelper = new LocalPushHelper();
            pushHelper.CancelAllLocalPush();
        }
    }

    public void SetLocalPushEx()
    {
        if (pushHelper == null)
        {
            return;
        }

        pushHelper.SendLocalPushEx();
    }

    /// <summary>
    /// zh_s maps to "zh-rcn" and zh_t to "zh-ttw"; any other locale is sent under its enum name
    /// unchanged.
    /// </summary>
    public void SetLanguage(Language locale)
    {
        string language = string.Empty;
        if (locale == Language.zh_s)
        {
            language = "zh-rcn";
        }
        else if (locale == Language.zh_t)
        {
            language = "zh-ttw";
        }
        else
        {
            language = locale.ToString();
        }
        CylarixHubPlugin.SetLanguage(language);
    }

    public void GetCountryList()
    {
        LCon.Log("CylarixHub.GetCountryList");
        currentStep = CylarixAPIStep.GetCountry;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.GetCountryList();
    }

    /// <summary>
    /// The user ID is sent as its decimal string; the reply is handled in SetShardIdCallbackResult.
    /// </summary>
    public void SetShardId(long userID)
    {
        LCon.Log("CylarixHub.SetShardId " + userID);
        currentStep = CylarixAPIStep.SetShardId;
        currentResult = CylarixAPIResult.NONE;
        callbackResultMessage = string.Empty;

        CylarixHubPlugin.SetShardId(userID.ToString());
    }

    public void ShowEventPopUp(bool isShowBootomFlag)
    {
        CylarixHubPlugin.ShowEventPopupPage(isShowBootomFlag);
    }

    public void GameCenterLogin()
    {
    }

    /// <summary>
    /// Clears the stored external ID right after the plugin sign-out, so the log line shows the
    /// plugin state afterwards. The widget refresh is queued through JobHelper.Push instead of
    /// running inline, and only when the settings widget is active.
    /// </summary>
    public void GooglePlayGamesSignOut()
    {
        CylarixHubPlugin.GooglePlayGameSignOut();
        GameManager.Account.ExternalID = string.Empty;
        LCon.Log("GooglePlayGamesSignOut called, current state is : " + IsLoginBasicExternalAccount());

        if(WidgetManager.Instance.IsWidgetActive("Setting Widget"))
        {
            JobHelper.Push(()=>
                       {
                            WidgetManager.Instance.GetWidget<SettingWidget>("Setting Widget").UpdateExternalAccountButton();
                       });
        }
    }

    /// <summary>
    /// When Play Games is not connected, this starts the Google external login in place of showing
    /// achievements.
    /// </summary>
    public void ShowAchievements()
    {
        bool connected = CylarixHubPlugin.IsConnectGooglePlayGames();

        if (connected == true)
        {
            GooglePlayServiceHelper.ShowAchieveMents();
        }
        else
        {
            LoginBasicExternalAccount();
        }
    }

    /// <summary>
    /// Achievement updates go out only while Play Games is connected; otherwise the call does
    /// nothing.
    /// </summary>
    public void AchievementsIncrement(string id, int step)
    {
        bool connected = CylarixHubPlugin.IsConnectGooglePlayGames();

        if (connected == true)
        {
            GooglePlayServiceHelper.AchieveMentsIncrement(id, step);
        }
        else
        {
            //게스트로그인 상태에서 업적수행 할경우 
        }
    }

    public void AchievementsSetSteps(string id, int step)
    {
        bool connected = CylarixHubPlugin.IsConnectGooglePlayGames();

        if (connected == true)
        {
            GooglePlayServiceHelper.AchieveMentsSetSteps(id, step);
        }
        else
        {
            //게스트로그인 상태에서 업적수행 할경우 
        }
    }

    public void AchieveMentsUnlock(string id)
    {
        bool connected = CylarixHubPlugin.IsConnectGooglePlayGames();

        if (connected == true)
        {
            GooglePlayServiceHelper.AchieveMentsUnlock(id);
        }
        else
        {
            //게스트로그인 상태에서 업적수행 할경우             
        }
    }

    public static bool IsLoginBasicExternalAccount()
    {
        bool isExternalAccount = CylarixHubPlugin.IsLoginBasicExternalAccount();
        LCon.Log("## IsLoginBasicExternalAccount() " + isExternalAccount);
        return isExternalAccount;
    }



    /// <summary>
    /// Skips empty order IDs and reports one unit priced from the stored payment data in a fixed
    /// KRW currency. Any exception, including a missing payment entry, is caught and dropped, so
    /// the purchase flow goes on.
    /// </summary>
    private void SendPaymentInfoToAdbrix(string productId, string orderId, int paymentRef)
    {
        try
        {
            if (string.IsNullOrEmpty(orderId) == true)
            {
                return;
            }
            PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(productId);
            double amount = paymentInfo.PaymentRef.AdbrixPrice;
            string currencyCode = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW;
            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(orderId, productId, paymentRef.ToString(), amount, 1, currencyCode, string.Empty);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Sends the purchase JSON first and then the payment trace for the product; empty order IDs
    /// skip both, and any exception is swallowed.
    /// </summary>
    private void SendPaymentInfoToFunplus(string productId, string orderId, string fpJson)
    {
        try
        {
            if (string.IsNullOrEmpty(orderId) == true)
            {
                return;
            }

            FunplusAdapter.Purchase(fpJson);

            PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(productId);

            FunplusAdapter.TracePayment(productId, paymentInfo);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Sends the payment to the game server and gets the outcome later in HandlePaymentResult. The
    /// ChanceShop widget is reset right after the request is sent, not when the response arrives.
    /// </summary>
    private void SendPaymentData(int SaleItemRef, QuavaRix.PaymentInfo paymentInfo, bool isRetry, bool inAppType, string productId, string fpJson)
    {
        NetworkHelper.SendSaleItemPaymentCollect(SaleItemRef,
                                            paymentInfo,
                                            (QuavaRix.SaleItemPaymentResult result) =>
                                            {
                                                HandlePaymentResult(result.ToString(), isRetry, inAppType, productId, paymentInfo.OrderId, paymentInfo.PaymentRef, fpJson);
                                            },
                                            isRetry);

        if (WidgetManager.Instance.IsWidgetActive("ChanceShop Widget"))
        {
            UIManager.Instance.ChangeToBasicState();
        }
    }

    /// <summary>
    /// Compares result enum names as strings. "Success", or "DuplicatedOrderId" on a retry,
    /// consumes an in-app product as paid and reports it; any other result except
    /// "VerificationError" consumes it unpaid, and "VerificationError" leaves it unconsumed. Only
    /// non-retry flows lower the counter, since only PurchaseProduct raised it; a fresh purchase
    /// that gets DuplicatedOrderId is consumed unpaid.
    /// </summary>
    private void HandlePaymentResult(string result, bool isRetry, bool inAppType, string productId, string orderId, int paymentRef, string fpJson)
    {
        if (result == "Success" || (isRetry && result == "DuplicatedOrderId"))
        {
            if (inAppType)
            {
                AOSConsumeProduct(productId, true);
            }

            SendPaymentInfoToFunplus(productId, orderId, fpJson);
        }
        else if(result != "VerificationError" && inAppType)
        {
            AOSConsumeProduct(productId, false);
        }

        if (!isRetry)
        {
            FinishIAPTransaction();
        }
    }


    public string GetStoreLinkUrl()
    {
        return this.storeLinkUrl;
    }

    /// <summary>
    /// Asks the plugin only while no URL is cached; GetStoreLinkUrl returns null until
    /// SetStoreLinkUrl stores one.
    /// </summary>
    public void RequestStoreLinkUrl()
    {
        if (string.IsNullOrEmpty(storeLinkUrl))
        {
            FunnelReferrer referrer = new FunnelReferrer("tt_invite");
            CylarixHubPlugin.StoreLinkUrl(referrer, (string)null);
        }
    }

    public void SetStoreLinkUrl(string url)
    {
        this.storeLinkUrl = url;
    }

    /// <summary>
    /// Builds the Android purchase JSON sent through SendPaymentInfoToFunplus; the token goes under
    /// the key "purchaseToken" and type is 1 for in-app items and 0 for others.
    /// </summary>
    public string GetFunplusPurchaseAndroidJson(string orderId, string packageName, string productId, int type, long purchaseTime, long purchaseState, string developerPayload, string token, string signature)
    {
        var dict = new Dictionary<string, object>();
        dict.Add("orderId", orderId);
        dict.Add("packageName", packageName);
        dict.Add("productId", productId);
        dict.Add("type", type);
        dict.Add("purchaseTime", purchaseTime);
        dict.Add("purchaseState", purchaseState);
        dict.Add("developerPayload", developerPayload);
        dict.Add("purchaseToken", token);
        dict.Add("signature", signature);
        return MiniJSON.Json.Serialize(dict);
    }

    //구글마켓 API
    public void AOSConsumeProduct(string productID, bool isPaid)
    {
        CylarixHubIABHelper.android.consumeProduct(productID, isPaid);
    }

    /// <summary>
    /// Store init succeeded, so the inventory is queried for productList, and the answer arrives in
    /// onQueryInventory.
    /// </summary>
    public void onIABInit(string msg)
    {
        this.callbackMsg = "onIABInit";

        // 인벤 토리 조회 (Google Play API Ver 3)
        CylarixHubIABHelper.android.queryInventoryEx(productList);
    }

    public void onFailedToIABInit(string msg)
    {
        this.callbackMsg = "onFailedToIABInit" + msg;
    }

    // (Google Play API Ver 3)
    public void onQueryInventory(string msg, bool isEx)
    {
        this.callbackMsg = "onQueryInventory";

        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        Dictionary<string, object> resultList = (Dictionary<string, object>)parser["result"];

        var skuinfoList = (List<object>)resultList["skuinfo"];
        for (int i = 0; i < skuinfoList.Count; i++)
        {
            Dictionary<string, object> skuinfo = (Dictionary<string, object>)skuinfoList[i];
            DataManager.Instance.SetStoreProductInfo((string)skuinfo["productId"], (string)skuinfo["price"], null, null, null);
        }

        var productList = (List<object>)resultList["purchase"];
        for (int i = 0; i < productList.Count; i++)
        {
            Dictionary<string, object> product = (Dictionary<string, object>)productList[i];
            string orderId = (string)product["orderId"];
            string productId = (string)product["productId"];
            string packageName = (string)product["packageName"];
            long purchaseTime = (long)product["purchaseTime"];
            long purchaseState = (long)product["purchaseState"];
            string developerPayload = (string)product["developerPayload"];
            string originalDeveloperPayload = (string)product["originalDeveloperPayload"];
            string token = (string)product["purchaseToken"];
            string signature = (string)product["signature"];
            // isEx picks the receipt source: originalJsonEx when true, originalJson otherwise.
            string receiptData = ((bool)isEx) ? (string)product["originalJsonEx"] : (string)product["originalJson"];
            string itemType = (string)product["itemType"];
            string marketType = (string)product["marketType"];
            bool inAppType = ("inapp").Equals(itemType);

            int tempParamette = 0;
            int paymentRef = 0;
            // paymentRef stays 0 when no stored payment data matches the product ID.
            PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(productId);
            if (paymentInfo != null)
            {
                paymentRef = paymentInfo.PaymentRef.ID;
            }
            // The developer payload must parse as an int sale item reference; "42" gives 42 and
            // sends the payment as a retry.
            if (System.Int32.TryParse(developerPayload, out tempParamette))
            {
                QuavaRix.PaymentInfo pInfo =
                    new QuavaRix.PaymentInfo
                {
                    MarketCode = marketType,
                    OrderId = orderId,
                    PaymentRef = paymentRef,
                    ReceiptData = receiptData,
                    Signature = signature,
                };

                // The tracking JSON carries originalDeveloperPayload, not the parsed
                // developerPayload.
                string throughCargo = GetFunplusPurchaseAndroidJson(orderId, packageName, productId, inAppType?1:0, purchaseTime, purchaseState, originalDeveloperPayload, token, signature);
                
                SendPaymentData(tempParamette, pInfo, true, inAppType, productId, throughCargo);
            }
            else
            {
                // A purchase whose payload does not parse is consumed as paid for in-app items,
                // and the break stops processing of the rest of the purchase list.
                DCon.LogError("Failed payment : " + productId);

                if(inAppType)
                {
                    AOSConsumeProduct(productId, true);
                }
                break;
            }
        }
    }

    public void onFailedToQueryInventory(string msg)
    {
        this.callbackMsg = "onFailedToQueryInventory" + msg;
    }

    public void onFailedToQueryInventoryEx(string msg)
    {
        this.callbackMsg = "onFailedToQueryInventoryEx" + msg;
    }

    /// <summary>
    /// Handles one new purchase the same way as one inventory entry, but with isRetry false, so
    /// HandlePaymentResult lowers the counter once the server answers.
    /// </summary>
    public void onPurchaseProduct(string msg, bool isEx)
    {
        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        Dictionary<string, object> resultList = (Dictionary<string, object>)parser["result"];
        Dictionary<string, object> product = (Dictionary<string, object>)resultList["purchase"];
        string orderId = (string)product["orderId"];
        string productId = (string)product["productId"];
        string packageName = (string)product["packageName"];
        long purchaseTime = (long)product["purchaseTime"];
        long purchaseState = (long)product["purchaseState"];
        string developerPayload = (string)product["developerPayload"];
        string originalDeveloperPayload = (string)product["originalDeveloperPayload"];
        string token = (string)product["purchaseToken"];
        string itemType = (string)product["itemType"];
        string signature = (string)product["signature"];
        string marketType = (string)product["marketType"];
        string receiptData = ((bool)isEx) ? (string)product["originalJsonEx"] : (string)product["originalJson"];
        bool inAppType = ("inapp").Equals(itemType);

        int tempParamette = 0;
        int paymentRef = 0;
        PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(productId);
        if (paymentInfo != null)
        {
            paymentRef = paymentInfo.PaymentRef.ID;
        }
        if (System.Int32.TryParse(developerPayload, out tempParamette))
        {
            QuavaRix.PaymentInfo pInfo =
                new QuavaRix.PaymentInfo
            {
                MarketCode = marketType,
                OrderId = orderId,
                PaymentRef = paymentRef,
                ReceiptData = receiptData,
                Signature = signature,
            };

            string throughCargo = GetFunplusPurchaseAndroidJson(orderId, packageName, productId, inAppType?1:0, purchaseTime, purchaseState, originalDeveloperPayload, token, signature);

            SendPaymentData(tempParamette, pInfo, false, inAppType, productId, throughCargo);
        }
        else
        {
            DCon.LogError("Failed payment : " + productId);

            // The counter is lowered here because no server call will follow for this purchase.
            FinishIAPTransaction();

            if (inAppType)
            {
                AOSConsumeProduct(productId, true);
            }
            return;
        }
    }

    /// <summary>
    /// Each store purchase failure lowers the in-progress counter that PurchaseProduct raised.
    /// </summary>
    public void onFailedToPurchaseProduct(string msg)
    {
        this.callbackMsg = "onFailedToPurchaseProduct" + msg;

        this.FinishIAPTransaction();
    }

    public void onFailedToPurchaseProductEx(string msg)
    {
        this.callbackMsg = "onFailedToPurchaseProductEx" + msg;

        this.FinishIAPTransaction();
    }

    public void onConsumeProduct(string msg)
    {
        this.callbackMsg = "onConsumeProduct";
    }

    public void onFailedToConsumeProduct(string msg)
    {
        this.callbackMsg = "onFailedToConsumeProduct" + msg;
    }

    public void onConsumeProducts(string msg)
    {
        this.callbackMsg = "onConsumeProducts";
    }

    public void onFailedToConsumeProducts(string msg)
    {
        this.callbackMsg = "onFailedToConsumeProducts" + msg;
    }

    /// <summary>
    /// Builds the iOS purchase JSON; the callers always pass an empty throughCargo.
    /// </summary>
    public string GetFunplusPurchaseIosJson(string amount, string currencyCode, string countryCode, string receiptData, string throughCargo)
    {
        var dict = new Dictionary<string, object>();
        dict.Add("amount", amount);
        dict.Add("currencyCode", currencyCode);
        dict.Add("countryCode", countryCode);
        dict.Add("receiptData", receiptData);
        dict.Add("throughCargo", throughCargo);
        return MiniJSON.Json.Serialize(dict);
    }

    public void IOSFinishTransanction(string transactionID, bool isPaid)
    {
        CylarixHubIABHelper.iOS.finishTransaction(transactionID, isPaid);
    }

    /// <summary>
    /// Stores each product's price, country, currency and amount from result.productList, then asks
    /// the plugin to process pending App Store transactions.
    /// </summary>
    public void onProductData(string msg)
    {
        this.callbackMsg = "onProductData";

        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        Dictionary<string, object> resultInfo = (Dictionary<string, object>)parser["result"];

        List<object> requestProductList = (List<object>)resultInfo["productList"];
        for (int i = 0; i < requestProductList.Count; i++)
        {
            Dictionary<string, object> product = (Dictionary<string, object>)requestProductList[i];
            string productId = (string)product["productId"];
            string countryCode = (string)product["countryCode"];
            string currencyCode = (string)product["currencyCode"];
            string amount = (string)product["amount"];
            string price = (string)product["price"];

            DataManager.Instance.SetStoreProductInfo(productId, price, countryCode, currencyCode, amount);
        }

        CylarixHubIABHelper.iOS.finishPendingTransactionsEx_v2();
    }

    public void onFailedToProductData(string msg)
    {
        this.callbackMsg = "onFailedToProductData" + msg;
    }

    /// <summary>
    /// Substring match on the product ID: "x.ios.coin.100" gives Money, and any ID without
    /// ".ios.diamond" or ".ios.coin" gives None.
    /// </summary>
    PayloadPaymentType GetPaymentType(string productID)
    {
        if (productID.Contains(".ios.diamond"))
        {
            return PayloadPaymentType.Money;
        }
        else if (productID.Contains(".ios.coin"))
        {
            return PayloadPaymentType.Money;
        }
        return PayloadPaymentType.None;
    }

    /// <summary>
    /// Linear scan of the payment table that returns the first key whose Apple product code
    /// matches, or 0 when none does.
    /// </summary>
    int GetPaymentRefID(string productID)
    {
        foreach (var item in BlueprintStorage.Instance.Tables.Payment.Records)
        {
            if (item.Value.AppleProductCode == productID)
            {
                return item.Key;
            }
        }
        return 0;
    }

    /// <summary>
    /// Only entries whose error_code is -1 are processed. A numeric payload resends the payment as
    /// a retry, with the transaction ID as order ID and the App Store market code.
    /// </summary>
    public void onFinishPendingTransactionsEx(string msg)
    {
        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        Dictionary<string, object> resultInfo = (Dictionary<string, object>)parser["result"];

        List<object> billingDataList = (List<object>)resultInfo["pendingList"];
        for (int i = 0; i < billingDataList.Count; i++)
        {
            Dictionary<string, object> billingData = (Dictionary<string, object>)billingDataList[i];

            string transactionID = (string)billingData["transaction_id"];

            long error = (long)billingData["error_code"];

            if (error == -1)
            {
                string sID = (string)billingData["id"]; //프로덕트 아이디
                string sReceipt = (string)billingData["receipt"]; //구매 후 받은 영수증

                string strPayload = string.Empty;
                if(billingData.ContainsKey("payload"))
                {
                    strPayload = (string)billingData["payload"];
                }

                PayloadPaymentType type = PayloadPaymentType.None;

                int tempParamette = 0;
                int paymentRef = 0;
                PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(sID);
                if (paymentInfo != null)
                {
                    paymentRef = paymentInfo.PaymentRef.ID;
                }
                if (System.Int32.TryParse(strPayload, out tempParamette))
                {
                    QuavaRix.PaymentInfo pInfo =
                        new QuavaRix.PaymentInfo
                    {
                        MarketCode = CylarixHubMain.AppStoreMarketCode,
                        OrderId = transactionID,
                        PaymentRef = paymentRef,
                        ReceiptData = sReceipt,
                    };

                    string throughCargo;

                    // Without stored payment data, the amount, currency and country in the
                    // tracking JSON are empty strings.
                    if (paymentInfo != null)
                    {
                        throughCargo = GetFunplusPurchaseIosJson(paymentInfo.Amount, paymentInfo.CurrencyCode, paymentInfo.CountryCode, sReceipt, string.Empty);
                    }
                    else
                    {
                        throughCargo = GetFunplusPurchaseIosJson(string.Empty, string.Empty, string.Empty, sReceipt, string.Empty);
                    }

                    SendPaymentData(tempParamette, pInfo, true, true, sID, throughCargo);
                }
                else
                {
                    // For a non-numeric payload on a product that GetPaymentType classes as None,
                    // the transaction is finished unpaid and the break stops the remaining pending
                    // entries.
                    type = GetPaymentType(sID);
                    paymentRef = GetPaymentRefID(sID);
                    if(type == PayloadPaymentType.None)
                    {
                        DCon.LogError("Failed payment : " + sID);
                        IOSFinishTransanction(transactionID, false);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles one new App Store purchase with isRetry false; a missing payload key leaves an empty
    /// string, which fails TryParse.
    /// </summary>
    public void onPurchaseProductItem(string msg)
    {
        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        Dictionary<string, object> resultInfo = (Dictionary<string, object>)parser["result"];
        string sID = (string)resultInfo["productId"]; //프로덕트 아이디
        string sReceipt = (string)resultInfo["receipt"]; //구매 후 받은 영수증
        string transactionID = (string)resultInfo["transactionId"];
        string strPayload = string.Empty;
        if (resultInfo.ContainsKey("payload"))
        {
            strPayload = (string)resultInfo["payload"];
        }

        PayloadPaymentType type = PayloadPaymentType.None;

        int tempParamette = 0;
        int paymentRef = 0;
        PaymentData paymentInfo = DataManager.Instance.GetStorePaymentInfo(sID);
        if (paymentInfo != null)
        {
            paymentRef = paymentInfo.PaymentRef.ID;
        }
        if (System.Int32.TryParse(strPayload, out tempParamette))
        {
            QuavaRix.PaymentInfo pInfo =
                new QuavaRix.PaymentInfo
            {
                MarketCode = CylarixHubMain.AppStoreMarketCode,
                OrderId = transactionID,
                PaymentRef = paymentRef,
                ReceiptData = sReceipt,
            };

         string throughCargo;

            if (paymentInfo != null)
            {
                throughCargo = GetFunplusPurchaseIosJson(paymentInfo.Amount, paymentInfo.CurrencyCode, paymentInfo.CountryCode, sReceipt, string.Empty);
            }
            else
            {
                throughCargo = GetFunplusPurchaseIosJson(string.Empty, string.Empty, string.Empty, sReceipt, string.Empty);
            }

            SendPaymentData(tempParamette, pInfo, false, true, sID, throughCargo);
        }
        else
        {
            type = GetPaymentType(sID);
            paymentRef = GetPaymentRefID(sID);
            // An unparsable payload on an unknown product type lowers the counter and finishes the
            // transaction unpaid.
            if (type == PayloadPaymentType.None)
            {
                DCon.LogError("Failed payment : " + sID);
                FinishIAPTransaction();
                IOSFinishTransanction(transactionID, false);
                return;
            }
        }
    }

    /// <summary>
    /// Lowers the counter before showing the alert. Status 204 picks the purchase-in-progress
    /// message and any other status the generic one; a missing statusCode key throws.
    /// </summary>
    public void onFailedToPurchaseProductItem(string msg)
    {
        this.callbackMsg = "onFailedToPurchaseProductItem" + msg;

        Dictionary<string, object> parser = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        long statusCode = (long)parser["statusCode"];

        FinishIAPTransaction();

        if (statusCode == 204)
        {
            UIManager.Instance.ProcessSystemResult(new SystemResultWithMessage(SystemResultCode.AppleAppStore_PurchaseProductItemFailed, StringUtil.GetUIString("Alert_IOSPurchaseInProgressError")));
        }
        else
        {
            UIManager.Instance.ProcessSystemResult(new SystemResultWithMessage(SystemResultCode.AppleAppStore_PurchaseProductItemFailed, StringUtil.GetUIString("Alert_IOSPurchaseError")));
        }
    }
}
