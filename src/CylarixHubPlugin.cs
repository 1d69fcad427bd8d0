using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Provides methods to access the pluin (which calls the native code). <br/><br/>
/// <b>Notice!!</b><br/>
/// 모든 스팀 빌드 전 메소드명 앞에 Selvas를 붙여주어야 합니다.(iOS Link오류)
/// </summary>
public class CylarixHubPlugin : MonoBehaviour
{
    /// <summary>
    /// Name handed to the native side at Initialize; per the Awake log, native replies are sent by
    /// UnitySendMessage to the object with this name.
    /// </summary>
    private static string callbackMethod = "CylarixAPICallbackMgr";
    /// <summary>
    /// Name handed with the Facebook calls, so their results go to a separate receiver from the
    /// other hub callbacks.
    /// </summary>
    private static string fbSocialCallbackMethod = "CylarixFBHelper";

    /// <summary> 프로필 사진 제공처 구분 </summary>
    public delegate void ProfilePickerStatusChangeDelegate(long status);
    /// <summary>
    /// Set by UploadProfileImageFromPicker and read back through getProfilePickerDelegate. Only one
    /// is held, so a newer call replaces the previous caller's delegate.
    /// </summary>
    private static ProfilePickerStatusChangeDelegate mProfileDelegate;

    /// <summary> 프로필 사진 등록 후 호출됨 </summary>
    public delegate void OnUploadDelegate(long errorCode, string msg);
    /// <summary>
    /// Set together with mProfileDelegate by UploadProfileImageFromPicker; the same single-slot
    /// rule applies.
    /// </summary>
    private static OnUploadDelegate mOnUploadDelegate;

    /// <summary> Yes/No 사용자 선택에 따른 결과 전달 </summary>
    public delegate void YesNoDialogDelegate(bool result);
    /// <summary>
    /// Holds only the delegate of the most recent ShowYesNoDialog call. Opening a second dialog
    /// before the first answers sends the first result to the second caller's delegate.
    /// </summary>
    private static YesNoDialogDelegate mYesNoDialogDelegate;

    /// <summary> 디바이스의 볼륨값 변경 시 호출됨 </summary>
    public delegate void DeviceVolumeChangeDelegate(float volume);
    /// <summary>
    /// Only the most recently registered volume delegate is kept; passing null clears it.
    /// </summary>
    private static DeviceVolumeChangeDelegate mDeviceVolumeChangeDelegate;

    /// <summary>
    /// These are static fields rather than const, so they can be reassigned at runtime. Login
    /// compares loginType against whatever they currently hold.
    /// </summary>
    public static class CYLARIX_LOGIN_TYPE
    {
        public static string GUEST = "guest";
        public static string AUTO = "auto";
    }

    public static class HTTP_METHOD
    {
        public static string GET = "GET";
        public static string POST = "POST";
        public static string DELETE = "DELETE";
        public static string PUT = "PUT";
    }

    public static class STATISTIC_TYPE
    {
        public static string START = "start";
        public static string STOP = "stop";
        public static string REWARD = "nf_reward";
    }

    /// <summary>
    /// SETTING_KEY, SOCIAL_TYPE and STORE_TYPE use const, so their values can serve as default
    /// parameter values, as CylarixPurchaseComplete does with STORE_TYPE.T_STORE.
    /// </summary>
    public static class SETTING_KEY
    {
        public const string CHATTING = "timelinechat";
    }

    public static class SOCIAL_TYPE
    {
        public const string FACEBOOK = "facebook";
        public const string KAKAO = "kakao";
        public const string LINE = "line";
        public const string EMAIL = "email";
        public const string IMESSAGE = "imessage";
        public const string WHATSAPP = "whatsapp";
    }

    public static class STORE_TYPE
    {
        public const string ONE_STORE = "ONE_STORE";
        public const string T_STORE = "T_STORE";
        public const string N_STORE = "N_STORE";
        public const string OLLEH = "OLLEH";
        public const string GOOGLE = "GOOGLE";
        public const string QIHOO = "QIHOO";
        public const string ND = "ND";
        public const string UC = "UC";
        public const string BAIDU = "BAIDU";
        public const string XIAOMI = "XIAOMI";
        public const string IAPPPAY = "IAPPPAY";
        public const string LENOVO = "LENOVO";
        public const string GFAN = "GFAN";
        public const string APPLE = "APPLE";
        public const string ETC = "ETC";
    }

    /// <summary>
    /// DontDestroyOnLoad keeps this object alive across scene loads, so the receiver and the static
    /// callback state stay in place after a scene change.
    /// </summary>
    void Awake()
    {
        print("CylarixHubPlugin | Awake() UnitySendMessage directs to " + callbackMethod);
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// <b>본 메소드는  Initialize(string clientId, string secretKey, string storeType, string appVersion, bool agreed, bool isRegisterPlayGamesCallback) 함수로 대체 되었습니다.</b>
    /// Init과 Setup(자동 로그인). When Error occur, call CylarixAPICallbackMgr.FailInitAndLogin()
    /// </summary>
    /// <param name="clientId"></param>
    /// <param name="secretKey"></param>
    /// <param name="isRegisterPlayGamesCallback"></param> GooglePlayGames Unity Library Version에 따라서 자동으로 내부 함수에서 셋팅됨. 
    [System.Obsolete("Initialize(string,string,string,bool) is deprecated, please use Initialize(string,string,string,string,bool) instead.")]
    public static void Initialize(string clientId, string secretKey, bool isRegisterPlayGamesCallback, string appVersion = null, bool agreed = false)
    {
        // The obsolete overload always reports the store as GOOGLE and forwards appVersion and
        // agreed unchanged.
        Initialize(clientId, secretKey, STORE_TYPE.GOOGLE, isRegisterPlayGamesCallback, appVersion, agreed);
    }

    /// <summary>
    /// 셀바스허브 호출 URL을 셋팅한다.<br/>
    /// -> CylarixAPICallbackMgr.onHubUrlSetValueActionFinished(int retValue[0:null or empty, 1:success]) 으로 결과 반환 </br>
    /// -> not Used Before CylarixAPICallbackMgr Class Initialization
    /// -> 개발서버에서 개발/상용을 구분하기 위해서 사용
    /// </summary>
    public static void SetHubUrl(string url)
    {
        CylarixHubPluginAndroid.setHubUrl(url);
    }

    /// <summary>
    /// 셀바스허브 통계 URL을 셋팅한다.<br/>
    /// -> CylarixAPICallbackMgr.onHubStatUrlSetValueActionFinished() 으로 결과 반환<br/>
    /// -> not Used Before CylarixAPICallbackMgr Class Initialization<br/>
    /// -> 구글플레이게임 통계 legacy library 지원코드에서는 Initialization 이전에 호출됨. <br/>
    /// -> 개발서버에서 개발/상용을 구분하기 위해서 사용
    /// </summary> 
    public static void SetHubStatUrl(string url)
    {
        CylarixHubPluginAndroid.setHubStatUrl(url);
    }

    /// <summary>
    /// 외부계정 가입여부 체크 - 외부계정, 베이직 계정 체크
    /// </summary>
    /// <param name="externalId">전화번호, 이메일 주소</param>
    /// <param name="externalType">external type 정의</param>
    public static void CheckExternalAccountStatus(string externalId, string externalType)
    {
        CylarixHubPluginAndroid.CheckExternalAccountStatus(externalId, externalType);
    }

    /// <summary>
    /// 외부계정 가입 / 해제
    /// </summary>
    /// <param name="externalId">전화번호, 이메일 주소</param>
    /// <param name="externalType">external type 정의</param>
    /// <param name="isUnregister">true : 해제, false : 신규가입</param>
    public static void RegisterExternalAccount(string externalId, string externalType, bool isUnregister)
    {
        CylarixHubPluginAndroid.RegisterExternalAccount(externalId, externalType, isUnregister);
    }

    /// <summary>
    /// 외부계정으로 로그인
    /// </summary>
    /// <param name="timeout">fail time out callback 시간</param>
    public static void LoginBasicExternalAccount(int timeout = -1)
    {
        CylarixHubPluginAndroid.LoginBasicExternalAccount(timeout);
    }

    /// <summary>
    /// 게임버전을 체크하여 강제 업데이트를 요청하는 경우 CylarixAPICallbackMgr.onHubClientVersionCheckComplete 콜백 함수가 호출됨.
    /// </summary>
    public static void CheckClientVersion()
    {
        CylarixHubPluginAndroid.CheckClientVersion();
    }

    /// <summary>
    /// <b>사용금지</b>
    /// </summary>
    public static void CheckLoginPopup()
    {
        CylarixHubPluginAndroid.CheckLoginPopup();
    }

    /// <summary>
    /// 통계를 위한 유저 행동 로그 남기는 메소드 - 셀바스 허브 홈페이지에서 각 인자값의 정보 확인 및 설정 가능
    /// </summary>
    /// <param name="target">localhost:8080/api/homeapp/userlog 의 target 값</param>
    /// <param name="value">localhost:8080/api/homeapp/userlog 의 value 값</param>
    /// <param name="method">localhost:8080/api/homeapp/userlog 의 method 값</param>
    /// <param name="payload">localhost:8080/api/homeapp/userlog 의 payload 값</param>
    public static void UserLog(string target, string value, string method, string payload)
    {
        CylarixHubPluginAndroid.UserLog(target, value, method, payload);
    }

    /// <summary>
    /// 플러그인의 URL 호출 도메인(Base URL)을 변경한다.
    /// </summary>
    /// <param name="domain"> API Base URL </param>
    public static void SetApiDomain(string domain)
    {
        CylarixHubPluginAndroid.SetApiDomain(domain);
    }

    /// <summary> <b>주의</b> 본 초기화 이전 CylarixHubPluginAndroid.java 안 initDelegetor 메소드에서 setHubUrl() or SetHubStatUrl() Method 사용</summary>
    /// <param name="isRegisterPlayGamesCallback"> GooglePlayGames Unity Library Version에 따라서 자동으로 내부 함수에서 셋팅됨. </param>
    public static void Initialize(string clientId, string secretKey, string storeType, bool isRegisterPlayGamesCallback, string appVersion = null, bool agreed = false)
    {
        // In the macOS editor this returns without calling the native side, so the hub is never
        // initialized there and no init callback follows.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        // callbackMethod is passed first so that every later native result is sent back to that
        // receiver.
        CylarixHubPluginAndroid.Initialize(callbackMethod, clientId, secretKey, storeType, appVersion, agreed, isRegisterPlayGamesCallback);
    }


    /// <summary>
    /// call this to auto-login.
    /// </summary>
    /// <param name="loginType"> CYLARIX_LOGIN_TYPE.AUTO, CYLARIX_LOGIN_TYPE.GUEST 중 하나</param>
    /// <param name="nickName"></param>
    [System.Obsolete("Login(string,string) is deprecated, please use Login() instead.")]
    public static void Login(string loginType, string nickName)
    {
        //Validation: you can only choose "CYLARIX_LOGIN_TYPE.AUTO" or "CYLARIX_LOGIN_TYPE.GUEST"
        if(loginType != CYLARIX_LOGIN_TYPE.AUTO && loginType != CYLARIX_LOGIN_TYPE.GUEST)
        {
            // An invalid type only logs and returns. No native call is made, so no success or
            // failure callback will arrive.
            print("Cylarix Login Type param is invalid! loginType:"+loginType);
            return;
        }

        // Only "auto" or "guest" reach this call; the strings are compared by value.
        CylarixHubPluginAndroid.Login(loginType, nickName);
    }

    /// <summary>
    /// 계정 연동을 위해 띄워준 웹 팝업창에서 개임 로그인을 위해 활성화코드값 사용
    /// </summary>
    /// <param name="activationCode">셀바스허브 로그인에 필요한 활성화 코드값(JWT)</param>
    public static void Login(string activationCode)
    {
        CylarixHubPluginAndroid.Login(activationCode);
    }

    /// <summary>
    /// micro-hub url에 있는 계정설정에 기입된 옵션값을 사용하여 로그인 UI 혹은 바로 로그인 진행(게스트 계정 혹은 Play Games 계정 자동 로그인 시도)
    /// </summary>
    public static void Login()
    {
        CylarixHubPluginAndroid.Login();
    }

    /// <summary>
    /// 게임 런칭 시 외부계정 파라미터를 전달받아 바로 로그인 (외부계정 자동 로그인)
    /// </summary>
    /// <param name="externalType">전화번호, 이메일 주소</param>
    /// <param name="externalId">external type 정의</param>
    public static void ExternalLogin(string externalType, string externalId)
    {
        CylarixHubPluginAndroid.ExternalLogin(externalType, externalId);
    }
        
    /// <summary>
    /// <b>Logout 호출 시 계정정보 삭제에 따른 데이터 손실이 발생할 수 있으며 반드시 유저에게 공지 후 호출</b>
    /// </summary>
    public static void Logout()
    {
        CylarixHubPluginAndroid.Logout();
    }

    /// <summary>
    /// <b>주의</b> 베이직 계정을 탈퇴시키지 않는 시나리오이므로 반드시 서로 다른 계정이 되도록 만들어 주어야 한다.<br/>
    /// </summary>
    public static void UnRegister()
    {
        CylarixHubPluginAndroid.UnRegister();
    }

    /// <summary>
    /// Requests to send a push message to the specified user
    /// </summary>
    public static void SendMessage(string userId, string payload, string alert = "", string sound = "bingbong.aiff", string badge = "1")
    {
        CylarixHubPluginAndroid.SendMessage(userId, payload, alert, sound, badge);
    }

    /// Get Friends from Facebook.
    [System.Obsolete("Friends() is deprecated ")]
    public static void Friends()
    {
        CylarixHubPluginAndroid.Friends();
    }

    /// <summary>
    /// Sends an SMS invitation.
    /// </summary>
    [System.Obsolete("InviteBySms(string,string) is deprecated ")]
    public static void InviteBySms(string phoneNumber, string message)
    {
        CylarixHubPluginAndroid.InviteBySms(phoneNumber, message);
    }

    /// <summary>
    /// Sends an SMS message.
    /// </summary>
    public static void SendSms(string phoneNumber, string message)
    {
        CylarixHubPluginAndroid.SendSms(phoneNumber, message);
    }

    /// <summary> SMS 초대 장문 메시지를 링크로 치환하기 위한 작업<br/>
    /// 상세 추천 URL, 추천 코드, 통계로그 를 저장하고 이를 수신자의 RecipientPhoneNumber와 매칭시킨다.<br/>
    /// 수신자(RecipientPhoneNumber)의 폰번호는 게임서버에서 추출하여 게임의 샌드박스 초대메시지에 내포시킨다.<br/>
    /// 해당 메시지 내의 외부 링크를 게임서버에서 미리 등록한 app 다운로드 URL로 변경하도록 설정해 놓는다.(사전 작업)<br/>
    /// 사전 작업이 끝났다면 게임은 추천이 발생할 때 StoreLinkUrlForSMS(recipientPhoneNumber)를 호출한다.<br/>
    /// 그런 다음에 SendSMS(phoneNumber, message)를 통해 돌아온 message(외부링크 버전메시지)를 recipiendPhoneNumber로 전송하면<br/>
    /// recipientPhoneNumber는 장문 메시지를 한번만 받지만 externalPhoneNumber는 장문 메시지 받은 이후에 외부링크 메시지를 받게된다.<br/>
    /// SMS 수신자의 링크 요청이 있을 때 본 추적 정보를 삽입하여 app 다운로드 URL로 리다이렉트한다.
    /// </summary>
    public static void StoreLinkUrlForSMS(string recipientPhoneNumber)
    {
        CylarixHubPluginAndroid.StoreLinkUrlForSMS(recipientPhoneNumber);
    }

    /// <summary>
    /// SNS 초대 코드 생성하여 샌드박스 메시지에 내재함.
    /// </summary>
    /// <param name="socialType">SNS type</param>

    public static void StoreLinkUrlForSNS(string socialType)
    {
        CylarixHubPluginAndroid.StoreLinkUrlForSNS(socialType);
    }

    /// <summary>
    /// SMS 초대코드 생성하여 전달(SMS 장문초대코드는 StoreLinkUrlForSMS(recipientPhoneNumber)를 사용해주세요.)
    /// </summary> 
    [System.Obsolete("StoreLinkUrl(string) is deprecated, please use StoreLinkUrlForSms(string) or  StoreLinkUrlForSNS(string) instead.")]
    public static void StoreLinkUrl(string recommandCode = null)
    {
        CylarixHubPluginAndroid.StoreLinkUrl(recommandCode);
    }

    /// <summary>
    /// 추천코드, 리퍼러 코드를 사용한 추천인 인센티브 제공 코드
    /// </summary>
    /// <param name="referrer">추천을 집행하는 IBO/PLA는 FunnelReferrer 리스트를 사용하여 관리한다.</param>
    public static void StoreLinkUrl(FunnelReferrer referrer, string recommandCode = null)
    {
        CylarixHubPluginAndroid.StoreLinkUrl(referrer, recommandCode);
    }

    /// <summary>
    /// 계정설정 페이지를 띄운다.
    /// </summary>
    public static void ShowProfilePage()
    {
        CylarixHubPluginAndroid.ShowProfilePage();
    }

    /// <summary>
    /// 클라이언트 계정 정보를 셀바스허브에 업데이트 하기위해 호출 
    /// 계정정보가 로컬과 서버에서 상이할 경우 서버의 계정정보가 업데이트 됨.
    /// 셀바스허브하지 존재하지 않으면 로그인 진행
    /// </summary>
    public static void LocalUser()
    {
        CylarixHubPluginAndroid.LocalUser();
    }


    /// <summary>
    /// Guest의 NickName을 가져온다.(해당기능은 더이상 사용영유 없으므로 지원 중지)
    /// </summary>
    /// <returns></returns>
    public static string GetGuestNickName()
    {
        return CylarixHubPluginAndroid.GetGuestNickName();
    }

    /// <summary>
    /// Session(Access Token)이 있는지 확인
    /// </summary>
    /// <returns>
    /// false - Access Token 이 없는 상태, 로그인이 되지 않은 상태이므로 IsValidSession를 호출하지 않는다.<br/>
    /// true - 로그인이 된 정상 상태이므로 IsValidSession를 호출하여도 된다.<br/>
    /// </returns>
    public static bool HasToken()
    {
        return CylarixHubPluginAndroid.HasToken();
    }

    /// <summary>
    /// Session(Access Token)이 유효한지 확인.<br/>
    /// 세션 유효여부 확인을 위해 반드시 사용해야하는 케이스
    /// 게임런칭 시 최초 IsValidSession 메소드 호출 시에는 Sesion token이 Api Context에 셋팅되기 전이므로<br/>
    /// 실패 케이스 (CylarixAPICallbackMgr.onHubIsValidSessionFailed), 성공 케이스(CylarixAPICallbackMgr.onHubAutoLoginInAppLaunching) 가 발생할 수 있다.<br/>
    /// 게임런칭 시 IsValidSession 메소드가 호출되어 CylarixAPICallbackMgr.onHubIsValidSessionFailed 가 호출된 경우
    /// 게임 클라이언트에서 실패함수와 Login 메소드의 성공 콜백의 결과로 hasLogined True Return 확인하지 않도록 처리하여야 한다.<br/>
    ///  - 토큰 유효성 체크 시점에 토큰 리셋<br/><br/>
    /// 존재하지 않는 계정정보가 로컬에만 있는 경우 onHubIsValidSessionFailed 호출 후 로그인 화면 노출<br/>
    /// 로그 아이디정보가 로컬,  서버 모두 존재하는 경우 에 유효 계정 정보로 판단<br/>
    /// <br/>
    /// CylarixAPICallbackMgr.onHubIsValidSessionSuccess, CylarixAPICallbackMgr.onHubIsValidSessionFailed 콜백 함수에서 결과 Value 를 통보해 준다<br/>
    /// </summary>
    public static void IsValidSession()
    {
        CylarixHubPluginAndroid.IsValidSession();
    }

    /// <summary>
    /// Android System에서 제공하는 팝업을 띄운다.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    public static void ShowDialog(string title, string message)
    {
        CylarixHubPluginAndroid.ShowDialog(title, message);
    }

    /// <summary>
    /// Android System에서 제공하는 Yes/No에 대한 사용자 선택 결과를 'YesNoDialogDelegate' 인터페이스를 구현하여 전달받을 수 있습니다. 
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    /// <param name="dialogDelegate"> 'YesNoDialogDelegate' 인터페이스 구현체</param>
    public static void ShowYesNoDialog(string title, string message, YesNoDialogDelegate dialogDelegate = null)
    {
        // Store the delegate before opening the dialog, so it is already in place when the user's
        // answer comes back. A null delegate clears any earlier one.
        mYesNoDialogDelegate = dialogDelegate;

        CylarixHubPluginAndroid.ShowYesNoDialog(title, message);
    }

    // facebook 전용.
    public static void RegistSocialId(string socialId)
    {
        // The Facebook helper receiver is passed here rather than callbackMethod, so the result
        // goes to the Facebook receiver.
        CylarixHubPluginAndroid.RegistSocialId(socialId, fbSocialCallbackMethod);
    }

    // facebook 전용.
    public static void SetSocialFriends(string friendsList)
    {
        CylarixHubPluginAndroid.SetSocialFriends(friendsList);
    }

    // facebook 전용.
    public static bool IsValidFBFriendsCache()
    {
        return CylarixHubPluginAndroid.IsValidFBFriendsCache();
    }

    // facebook 전용.
    public static bool HasFBFriendsCache()
    {
        return CylarixHubPluginAndroid.HasFBFriendsCache();
    }

    /// <summary>
    /// [2015.09.01 사용 중지]
    /// </summary>
    [System.Obsolete("SendStatistics(START or STOP) is deprecated, please use CylarixStartSession or CylarixStopSession instead.")]
    public static void SendStatistics(string type)
    {
        CylarixHubPluginAndroid.SendStatistics(type);
    }

    /// <summary>
    /// 기기 설정 언어값 변경하며 이후 서버통신 시 변경된 언어값으로 통신.
    /// </summary>
    public static void SetLanguage(string code)
    {
        CylarixHubPluginAndroid.SetLanguage(code);
    }

    /// <summary>
    /// 기기 설정 언어값 반환.
    /// </summary>
    /// <returns></returns>
    public static string GetLanguage()
    {
        return CylarixHubPluginAndroid.GetLanguage();
    }

    /// <summary>
    /// 모바일 국가코드 반환(Android 6.0 Only(API 23))
    /// </summary>
    /// <returns></returns>
    public static string GetCountry()
    {
        return CylarixHubPluginAndroid.GetCountry();
    }

    /// <summary>
    /// 모바일 MCCMNC 조회
    /// </summary>
    /// <returns></returns>
    public static string GetMCCCode()
    {
        return CylarixHubPluginAndroid.GetMCCCode();
    }

    /// <summary>
    /// SIM 국가코드 반환(Android 6.0 Only(API 23))
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceCountry()
    {
        return CylarixHubPluginAndroid.GetDeviceCountry();
    }

    /// <summary>
    /// micro-hub 게시판 화면 오픈
    /// </summary>
    /// <param name="categoryId">미니허브에서 게시판 카테고리 별 ID확인 가능</param>
    public static void ShowArticlePage(int categoryId)
    {
        CylarixHubPluginAndroid.ShowArticlePage(categoryId);
    }

    /// <summary>
    /// micro-hub 게시판 게시물 상세화면 오픈
    /// </summary>
    /// <param name="categoryId">미니허브에서 게시판 카테고리 별 ID확인 가능</param>
    /// <param name="contentId">게시물 ID</param>
    public static void ShowArticleContentPage(int categoryId, int contentId)
    {
        CylarixHubPluginAndroid.ShowArticleContentPage(categoryId, contentId);
    }

    /// <summary>
    /// micro-hub 연맹 게시판 화면 오픈
    /// </summary>
    /// <param name="clanId">연맹 고유 ID</param>
    public static void ShowClanArticlePage(string clanId)
    {
        CylarixHubPluginAndroid.ShowClanArticlePage(clanId);
    }

    /// <summary>
    /// WebApi 호출 시 x-api-token 값으로 전달하는 AccessToken 반환
    /// </summary>
    public static string GetAccessToken()
    {
        return CylarixHubPluginAndroid.GetAccessToken();
    }

    /// <summary>
    /// 게임유저 리스트 중 무작위로 30인 리턴
    /// </summary>
    public static void RandomGameUserList()
    {
        CylarixHubPluginAndroid.RandomGameUserList();
    }

    /// <summary>
    /// 게임친구 요청 리스트 반환
    /// </summary>
    public static void GetFriendRequestList()
    {
        CylarixHubPluginAndroid.GetFriendRequestList();
    }

    /// <summary>
    /// 게임친구 수락
    /// </summary>
    public static void AcceptFriend(string userId)
    {
        CylarixHubPluginAndroid.AcceptFriend(userId);
    }

    /// <summary>
    /// 게임친구 거부
    /// </summary>
    public static void RefuseFriend(string userId)
    {
        CylarixHubPluginAndroid.RefuseFriend(userId);
    }

    /// <summary>
    /// 게임친구 요청
    /// </summary>
    public static void RequestGameFriend(string userId)
    {
        CylarixHubPluginAndroid.RequestGameFriend(userId);
    }

    // facebook 전용.
    public static void LogoutFacebook()
    {
        CylarixHubPluginAndroid.LogoutFacebook();
    }

    // facebook 전용.
    public static void FacebookAppRequest(string param)
    {
        CylarixHubPluginAndroid.FacebookAppRequest(param);
    }

    public static void GetFacebookFriendList()
    {
        CylarixHubPluginAndroid.GetFacebookFriendList();
    }

    // facebook 전용.
    public static bool IsFBLoggedin()
    {
        return CylarixHubPluginAndroid.IsFBLoggedin();
    }

    // facebook 전용.
    public static void RegisterFBCallback(string callbackMethod)
    {
        CylarixHubPluginAndroid.RegisterFBCallback(callbackMethod);
    }

    /// <summary>
    /// False - 페이스북 샌드박스 초대메시지가 아니거나
    ///       - RecommendCode의 없거나
    ///       - 페이스북 지인초대 코드 생성에 실패했거나
    ///       - 페이스북 지인초대 코드 생성했지만, 만료기간이 지났거나
    ///       - 페이스북 지인초대 코드와 일치하지않는 경우 
    ///       모두 invitation없이 일반 로그인으로 진입
    /// </summary>
    public static bool IsInvitationFromFacebook()
    {
        return CylarixHubPluginAndroid.IsInvitationFromFacebook();
    }

    /// <summary>
    /// 페이스북 로그인 타이밍 체크 시 사용. 
    /// 페이스북이 로그인 된 상태면 클라이언트에 FyberPlugin 게임 App 생성 후 페이스북 스탯을 기록한다. (게임 실행 체류시간 페이스북 correlation 확인 가능)
    /// 로그인과 로그아웃의 tuple이 맞아야하기 때문에 페이스북에 로그인 될 때 마다 항상 호출하는 로직이 필요하다.
    /// </summary>
    public static void FacebookInitAndLogin()
    {
        CylarixHubPluginAndroid.FacebookInitAndLogin(fbSocialCallbackMethod);
    }

    public static void LoginFacebook()
    {
        CylarixHubPluginAndroid.LoginFacebook(fbSocialCallbackMethod);
    }

    public static void LoginFacebookWithCustomActivity()
    {
        CylarixHubPluginAndroid.LoginFacebookWithCustomActivity(fbSocialCallbackMethod);
    }

    /// <summary>
    /// Facebook의 FriendsPlaying 과 InvitableFriends를 갱신한다. 비동기로 동작하며, 프로토콜은 GetFacebookFriendList()와 동일.
    /// </summary>
    public static void UpdateFriendsFromFacebook()
    {
        CylarixHubPluginAndroid.UpdateFriendsFromFacebook();
    }

    /// <summary>
    /// 페이스북 설치코드 생성.
    /// </summary>
    public static void FacebookActiveApp(string fbAppId)
    {
        CylarixHubPluginAndroid.FacebookActiveApp(fbAppId);
    }

    /// <summary>
    /// Play Games Mobile Sdk legacy 에서  Init된 Hub Plugin은 onStart 시 다시 Init 한다.
    /// </summary>
    public static void GooglePlayOnStart()
    {
        CylarixHubPluginAndroid.GooglePlayOnStart();
    }

    /// <summary>
    /// GooglePlayOnStart과 내부 구조 동일
    /// </summary>
    public static void GooglePlayOnDestroy()
    {
        CylarixHubPluginAndroid.GooglePlayOnDestroy();
    }

    /// <summary>
    /// 해당 ID 로 로컬 내 GCM 여부 체크 하여 존재 시 기존 GCM 코드를 새로 갱신하고 없을 경우 저장처리 진행.<br/>
    /// 현재는 플레이스토어에서 자동 처리되므로 게임 클라이언트에서는 신경쓰지 않고 자동 업데이트 적용됨.<br/>
    /// </summary>
    public static void SetGCMProjectId(string id)
    {
        CylarixHubPluginAndroid.SetGCMProjectId(id);
    }

    /// <summary>
    /// Login 전 호출해야한다.<br/>	
    /// 게스트 로그인 시에는 파라미터 사용 불가능<br/>
    /// shardId는 최대 255byte -> 딴 계정(SNS 다른 계정 혹은 게스트)에 기존 진행 정보가 실수로 보이는 일이 없도록 강력하게 권장함
    /// </summary>
    public static void SetShardId(string userId)
    {
        CylarixHubPluginAndroid.SetShardId(userId);
    }

    /// <summary>
    /// CylarixAPICallbackMgr.onHubResultReceived()의 Success 와 Fail에 모두 리턴되리라 생각된다.
    /// </summary>
    public static void SetPushId(string pushId)
    {
        CylarixHubPluginAndroid.SetPushId(pushId);
    }

    /// <summary>
    /// Login, Initialization 하지 않은 경우에도 사용가능한 API
    /// </summary>
    public static void GetCountryList()
    {
        CylarixHubPluginAndroid.GetCountryList();
    }

    /// <summary>
    /// 계정관리 닉네임 설정 API
    /// </summary>
    public static void ModifyNickName(string nickName, int level)
    {
        CylarixHubPluginAndroid.ModifyNickName(nickName, level);
    }

    [System.Obsolete("GetSmsAuthCode(string) is deprecated")]
    public static void GetSmsAuthCode(string phoneNumber)
    {
        CylarixHubPluginAndroid.GetSmsAuthCode(phoneNumber);
    }

    [System.Obsolete("VerifySmsCode(string) is deprecated")]
    public static void VerifySmsCode(string smsCode)
    {
        CylarixHubPluginAndroid.VerifySmsCode(smsCode);
    }

    /// <summary>
    /// 마이크로 허브 URL을 통해 셀바스 허브의 Webpage 출력
    /// </summary>
    /// <param name="url"></param>
    public static void ShowWebPage(string url)
    {
        CylarixHubPluginAndroid.ShowWebPage(url);
    }

    public static bool SetStage(int stage)
    {
        return CylarixHubPluginAndroid.SetStage(stage);
    }
    public static int GetStage()
    {
        return CylarixHubPluginAndroid.GetStage();
    }


    /// <summary>
    /// 로그인 타입 구분하여 반환
    /// -1: 오류
    ///  0: 로그인한 적 없음
    /// 1: loginType = guest
    /// 2: loginType = googleplaygame
    /// 3: loginType = email
    /// 4: loginType = facebook (현재  guest, googleplaygame 제외한 나머지는 4 값 반환)
    /// 5: loginType = kakao
    /// 6: loginType = line
    /// </summary>
    public static int GetLoginType()
    {
        return CylarixHubPluginAndroid.GetLoginType();
    }

    /// <summary>
    /// Email 로그인 여부 확인용 메소드 입니다. 안내 텍스트, 버튼 등의 UI 처리 시 유용함. 더 이상 사용하지 않음.
    /// ex) 이메일로 로그인하신 경우…, 연동하신 이메일 계정으로 Email OR 소셜계정으로 로그인 해주세요. 등의 안내 표시로 사용
    /// </summary>
    /// <returns></returns>
    [System.Obsolete("IsEmailLoggedin() is deprecated, this function will be return false always.")]
    public static bool IsEmailLoggedin()
    {
        return CylarixHubPluginAndroid.IsEmailLoggedin();
    }

    public delegate void WebApiDelegate(string msg);

    private static Hashtable mCallbackTable = new Hashtable();

    /// <summary>
    /// 셀바스 허브 API URL 에 대해 Generic하게 호출할 수 있다.
    /// 현재는 안드로이드만 지원하고 있다.
    /// Player's Account 관련 API는 개별 API를 호출할 수 있고, 나머지 API는 이 WebApi() 를 통해 호출하도록 설계되었다.
    /// ex) CylarixHubPlugin.WebApi(url, method, paramJson, (string responseJson) => {  Debuf.Log(responseJson); });
    /// WebApi는 CylarixAPICallbackMgr.WebApiActionFinished를 통해 처리되며, 
    /// CylarixAPICallbackMgr.SetCallBackDelegate로 등록된 화면만 처리되므로 주의해서 사용하자.
    /// </summary>
    /// <param name="url">API URL</param>
    /// <param name="method">GET, POST, PUT, DELETE</param>
    /// <param name="param">JSON String</param>
    /// <param name="webApiDelegate">delegate when API Call is finished</param>
    public static void WebApi(string url, string method, string param, WebApiDelegate webApiDelegate = null)
    {
        // The current millisecond count serves as the request id that pairs the reply with its
        // delegate. Two calls in the same millisecond get the same id.
        long requestId = getCurrentTimeStamp();

        // Without a delegate nothing is stored, but the request is still sent with an id, and
        // popCallbackFunction will return null for that id.
        if (webApiDelegate != null)
        {
            // Hashtable.Add throws ArgumentException if an earlier request with the same id is
            // still waiting. That happens when two calls with delegates land in the same
            // millisecond, and then the native call below is never made.
            mCallbackTable.Add(requestId, webApiDelegate);
        }

        Dictionary<string, object> paramDic = null;

        // A null param becomes an empty object, so the request body is just {"requestId": ...}.
        if (param == null)
        {
            paramDic = new Dictionary<string, object>();
        }
        else
        {
            // param must be a JSON object. An array, a scalar or invalid JSON makes the "as" cast
            // give null, and the Add below then throws NullReferenceException.
            paramDic = MiniJSON.Json.Deserialize(param) as Dictionary<string, object>;
        }

        // Dictionary.Add throws if param already has a "requestId" key, so callers must not supply
        // one.
        paramDic.Add("requestId", requestId);
        string requestJson = MiniJSON.Json.Serialize(paramDic);

        CylarixHubPluginAndroid.WebApi(url, method, requestJson);
    }

    /// <summary>
    /// Hands back the delegate for a reply and forgets it, so each delegate runs at most once. An
    /// unknown id, an id already popped, or a request sent without a delegate returns null. The key
    /// must be a long, because a boxed int with the same value does not match the stored long key.
    /// </summary>
    public static WebApiDelegate popCallbackFunction(long requestId)
    {
        object call = mCallbackTable[requestId];

        if (call != null)
        {
            // The entry is removed before it is returned, so a repeated reply with the same id
            // finds nothing.
            mCallbackTable.Remove(requestId);

            return (WebApiDelegate)call;
        }
        else
        {
            return null;
        }
    }

    /**
	 * get current timestamp
	 * @return current timestamp
	 */
    private static long getCurrentTimeStamp() //long
    {
        long currentTime = 0;
        System.DateTime Time1970; System.DateTime nowTime; System.TimeSpan ts;
        // The parsed epoch has DateTimeKind.Unspecified and DateTime.Now is local. The subtraction
        // ignores kinds, so the result is plain wall-clock distance.
        Time1970 = System.DateTime.Parse("1970-01-01 09:00:00");
        nowTime = System.DateTime.Now;
        ts = nowTime - Time1970;
        // The cast drops fractional milliseconds, so 1500.9 becomes 1500.
        currentTime = (long)ts.TotalMilliseconds;

        return currentTime;
    }

    /// Uploads a profile image from photo picker.<br/>
    /// 프로필 사진 등록을 위한 Native 페이지 출력
    public static void UploadProfileImageFromPicker(ProfilePickerStatusChangeDelegate statusDelegate, OnUploadDelegate uploadDelegate)
    {
        // Both delegates are stored before the native picker opens, so status and upload results
        // that arrive later find them. Each call replaces the pair set by the previous call.
        mProfileDelegate = statusDelegate;
        mOnUploadDelegate = uploadDelegate;

        CylarixHubPluginAndroid.UploadProfileImageFromPicker();
    }

    /// <summary>
    /// 프로필 사진 제공처 구분 Delegate
    /// </summary>
    /// <returns></returns>
    public static ProfilePickerStatusChangeDelegate getProfilePickerDelegate()
    {
        return mProfileDelegate;
    }

    /// <summary>
    /// Yes/No 사용자 입력 Delegate
    /// </summary>
    /// <returns></returns>
    public static YesNoDialogDelegate getYesNoDialogDelegate()
    {
        return mYesNoDialogDelegate;
    }

    /// <summary>
    /// 프로필 사진 등록결과 Delegate
    /// </summary>
    /// <returns></returns>
    public static OnUploadDelegate getOnUploadDelegate()
    {
        return mOnUploadDelegate;
    }

    /// <summary>
    /// GL권한요청시 Selvas에서 제공하는 로그인 화면 출력
    /// </summary>
    public static void ShowLoginGuidePage()
    {
        CylarixHubPluginAndroid.ShowLoginGuidePage();
    }

    /// <summary>
    /// GL권한요청시 Selvas에서 제공하는 계정설정 화면 출력
    /// </summary>
    public static void ShowAccountSettingPage()
    {
        CylarixHubPluginAndroid.ShowAccountSettingPage();
    }

    /// <summary>
    /// 인앱 결제 (결제 uid, price(화폐 단위 환산하여 호출 ex - KR 1100원, US 2.0달러 등))
    /// </summary>
    public static void CylarixPurchaseComplete(string productId, double price, string storeType = STORE_TYPE.T_STORE)
    {
        // The default store is T_STORE, not GOOGLE, so callers on other stores must pass storeType
        // explicitly.
        CylarixHubPluginAndroid.CylarixPurchaseComplete(productId, price, storeType);
    }

    public static void QueryUserForReward(string recommendCode)
    {
        CylarixHubPluginAndroid.QueryUserForReward(recommendCode);
    }

    /// <summary>
    /// 입력한 3가지 파라미터를 근거로 AARRR에 대한 이벤트 생성
    /// </summary>    
    public static void CreateEvent(string category, string action, string label, long optionValue = 0)
    {
        CylarixHubPluginAndroid.CreateEvent(category, action, label, optionValue);
    }

    /// <summary>
    /// 최초 사용자용 이벤트 추적 함수<br/>
    /// category : 퍼널 단계를 표시할 카테고리 값<br/>
    /// action : 사용자가 경험한 이벤트 이름(옵션, 누락해도 DB에는 option null)<br/>
    /// label : 이벤트 분류에 대한 자세한 내용(옵션, 누락해도 DB에는 option null)<br/>
    /// optionValue : 이벤트 분류에 대한 정량 정보(옵션, 누락해도 DB에는 option null)<br/>
    /// -> DB에 설정되는 category 값 에 반환 (other protocol 사용)<br/>
    /// -> 이 방법을 따른다면 growth hacking dashboard에서 첫 번째 퍼널 차트에 대한 사용자의 이탈관련 통계 배너를 볼 수 있다.<br/>
    /// -> 현재 growth hacking dashboard 첫 호출 만 category에 대한 구분이 가능하다.<br/>
    /// </summary>
    public static void FirstTimeExperienceEvent(string category)
    {
        // The one-argument form sends empty action and label strings and 0 as optionValue.
        CylarixHubPluginAndroid.FirstTimeExperienceEvent(category, string.Empty, string.Empty, 0);
    }

    public static void FirstTimeExperienceEvent(string category, string action, string label, long optionValue = 0)
    {
        CylarixHubPluginAndroid.FirstTimeExperienceEvent(category, action, label, optionValue);
    }

    /// <summary>
    /// 기존 사용자용 Join call
    /// </summary>
    public static void OldUser()
    {
        CylarixHubPluginAndroid.OldUser();
    }

    /// <summary>
    /// 업무 프로세스 변경으로 사용 중단
    /// 앱 최초 시작 시 추천 문구를 통해 받은 RecommendCode 또는 ReferralCode 반환
    /// </summary>
    [System.Obsolete("GetRecommendCodeFromSMSMMS() is deprecated ")]
    public static void GetRecommendCodeFromSMSMMS()
    {
        CylarixHubPluginAndroid.GetRecommendCodeFromSMSMMS();
    }

    /// <summary>
    /// 잔존 유저 알림을 위한 롤백 타임스탬프 반환
    /// </summary>
    public static void GetRejoinTimestamp()
    {
        CylarixHubPluginAndroid.GetRejoinTimestamp();
    }

    /// <summary>
    /// Micro-Hub 이벤트 팝업 페이지 출력
    /// </summary>
    /// <param name="isShowBootomFlag">팝업 해제버튼 제거</param>
    public static void ShowEventPopupPage(bool isShowBootomFlag)
    {
        CylarixHubPluginAndroid.ShowEventPopupPage(isShowBootomFlag);
    }

    /// <summary>
    /// 프리미엄 메시지 보기/끄기 시 사용. 로그인 성공 및 계정체크 시 푸시 ON/OFF 메시지에 따른 변경처리동안 대기상태 및 콜백 처리 지연됨.
    /// </summary>
    /// <param name="enabled">프리미엄 보기 </param>
    public static void SetPushOnOff(bool enabled)
    {
        CylarixHubPluginAndroid.SetPushOnOff(enabled);
    }

    /// <summary>
    /// 프리미엄 메시지 설정여부 확인 시 사용.
    /// </summary>
    /// <returns>프리미엄 메시지 설정 (true) 프리미엄 메시지 해제(flase) </returns>
    public static bool IsPushOnOff()
    {
        return CylarixHubPluginAndroid.IsPushOnOff();
    }

    /// <summary>
    /// 현재 스팀에서 새로 정의한 2015.09.01 Start & Reward Stat 2g API 형식만을 지원하도록 변경됨.
    /// Login 나 LoginFacebook으로 로그인하셨으면 (Singleton Method CylarixHubPlugin.CylarixStartSession() 없이) 내부에서 2g API Hub Server Call, 이외에는 원래대로 이전 방식.
    /// Usage - 프리미엄 메시지
    /// </summary>
    public static void CylarixStartSession()
    {
        CylarixHubPluginAndroid.CylarixStartSession();
    }

    /// <summary>
    /// 세션 종료 시 사용한다 - (CylarixStartSession과 마찬가지로 세션 시작한 유저 로그인 타입과 무관하게 2g Hub Call 진행됨)
    /// Usage - 프리미엄 메시지
    /// </summary>
    public static void CylarixStopSession()
    {
        CylarixHubPluginAndroid.CylarixStopSession();
    }

    /// <summary>
    /// 백그라운드로 진입한 기점으로부터 X초가 지난 후 Session 종료되므로 Stop 통계전문으로 서버가 일감을 감지하는 시간을 조절할 수 있다.
    /// (micro hub 프리미엄 메시지 기능은 세션 시작/종료 API 기반으로 동작하므로 정상적으로 instance 내부 api application context가 세팅된 이후에 호출해야 합니다.)
    /// </summary>
    /// <param name="second"></param>
    public static void SetCylarixSessionInterval(int second)
    {
        CylarixHubPluginAndroid.SetCylarixSessionInterval(second);
    }

    /// <summary>
    /// 카카오 설치여부 확인
    /// --> Android : null for Higher than API 19, boolean for lower than API 18
    /// --> iOS : accurate boolean with opening dialog
    /// </summary>
    public static bool IsAvailableKakao()
    {
        return CylarixHubPluginAndroid.IsAvailableKakao();
    }

    /// <summary>
    /// 카카오톡 초대 사용
    /// </summary>
    public static void InviteByKakao(string message, string downloadUrl)
    {
        CylarixHubPluginAndroid.InviteByKakao(message, downloadUrl);
    }

    public static void HasNewArticle()
    {
        CylarixHubPluginAndroid.HasNewArticle();
    }

    public static void HasNewClanArticle(string clanId)
    {
        CylarixHubPluginAndroid.HasNewClanArticle(clanId);
    }

    /// <summary>
    /// 업무 프로세스 변경으로 사용 중단
    /// [ATTENTION] Method not supported for use from this Revision
    /// 회원가입 시 전화번호 입력하는 기능
    /// </summary>
    [System.Obsolete("RegistPhoneNumber(string) is deprecated ")]
    public static void RegistPhoneNumber(string phoneNumber)
    {
    }

    /// <summary>
    /// 업무 프로세스 변경으로 사용 중단
    /// [ATTENTION] Method not supported for use from this Revision
    /// 가입된 전화번호 및 그룹명 조회
    /// </summary>
    [System.Obsolete("QueryRegistedPhoneInfo() is deprecated ")]
    public static void QueryRegistedPhoneInfo()
    {
    }

    /// <summary>
    /// (개선된 API)친구 정보를 반환 한다. <br/>
    /// Custom GooglePlayGames Android Library를 제작하여 사용합니다. Android PlayGame official library 는 본 메소드 사용 시 crash발생합니다.<br/>
    /// </summary>
    public static void GetFriendsEx()
    {
        CylarixHubPluginAndroid.GetFriendsEx();
    }

    /// <summary>
    /// Turn on/off Debug Mode. <br/>
    /// Each delegate will log to ClientLog if turned on debug mode.<br/>
    /// Debug Mode means ClickLog.
    /// </summary>
    public static void SetDebugMode(bool debugMode)
    {
        CylarixHubPluginAndroid.SetDebugMode(debugMode);
    }

    /// <summary>
    /// 연맹 타임라인 초기화
    /// </summary>
    public static void InitTimelineSession(string clanId)
    {
        CylarixHubPluginAndroid.InitTimelineSession(clanId);
    }

    /// <summary>
    /// 타임라인 업데이트 수신기 Open, 초기화 함수 호출후에 호출
    /// </summary>
    public static void OpenRefreshTimeline()
    {
        CylarixHubPluginAndroid.OpenRefreshTimeline();
    }

    /// <summary>
    /// 타임라인 업데이트 수신기 Close, 초기화 함수 호출후에 호출
    /// </summary>
    public static void CloseRefreshTimeline()
    {
        CylarixHubPluginAndroid.CloseRefreshTimeline();
    }

    /// <summary>
    /// 타임라인 리소스 반환
    /// </summary>
    public static void DestroyTimelineSession()
    {
        CylarixHubPluginAndroid.DestroyTimelineSession();
    }

    /// <summary>
    /// 타임라인에 메시지 전송
    /// </summary>
    /// <param name="message">보낼 메시지</param>
    public static void SendTimelineMessage(string message)
    {
        CylarixHubPluginAndroid.SendTimelineMessage(message);
    }

    /// <summary>
    /// 타임라인의 메시지 리스트를 요청. 그 결과는 콜백으로 전달.
    /// </summary>
    public static void GetTimelineList()
    {
        CylarixHubPluginAndroid.GetTimelineList();
    }

    /// <summary>
    /// 타임라인 업데이트 체크 회수를 설정.<br/>
    /// (default값는 1초당 1회 체크)		
    /// </summary>
    public static void SetTimelineCheckInterval(int second)
    {
        CylarixHubPluginAndroid.SetTimelineCheckInterval(second);
    }

    /// <summary>
    /// [22시 ~ 8시] - 야간 푸시 수신 여부 설정 (PushToggleLogic 객체가 로컬에 관리하므로 아직 유지중입니다.)
    /// </summary>
    public static void SetIsBlockNightPush(bool isBlockNightPush)
    {
        CylarixHubPluginAndroid.SetIsBlockNightPush(isBlockNightPush);
    }

    /// <summary>
    /// [22시 ~ 8시] - 야간 푸시 수신 여부 확인 (PushToggleLogic 객체가 로컬에 관리하므로 아직 유지중입니다.)
    /// </summary>
    public static bool GetIsBlockNightPush()
    {
        return CylarixHubPluginAndroid.GetIsBlockNightPush();
    }

    /// <summary>
    /// 그룹 푸시 수신 여부 설정 (PushToggleLogic 객체가 로컬에 관리하므로 아직 유지중입니다.)
    /// </summary>
    public static void SetGroupPushOnOff(int groupId, bool isOn)
    {
        CylarixHubPluginAndroid.SetGroupPushOnOff(groupId, isOn);
    }

    /// <summary>
    /// 그룹 푸시 수신 여부 확인
    /// default value is ture (with all ON mode)
    /// </summary>
    public static bool GetGroupPushOnOff(int groupId)
    {
        return CylarixHubPluginAndroid.GetGroupPushOnOff(groupId);
    }

    /// <summary>
    /// 그룹 푸시 수신여부 off 되어있는 리스트를 받음 (PushToggleLogic 객체가 로컬에 관리하므로 아직 유지중입니다.)
    /// </summary> 
    public static int[] GetGroupPushOffList()
    {
        return CylarixHubPluginAndroid.GetGroupPushOffList();
    }

    /// <summary>
    /// IOS 전용 로컬푸시(현재 비지원)
    /// </summary>
    public static double SetIOSLocalPush(IOSPushOption option)
    {

        return CylarixHubPluginAndroid.SetIOSLocalPush(option);
    }

    /// <summary>
    /// ANDROID 전용 로컬푸시 (현재 비지원)
    /// </summary>
    public static double SetAndroidLocalPush(AndroidPushOption option)
    {
        return CylarixHubPluginAndroid.SetAndroidLocalPush(option);
    }
    /// <summary>
    /// 설정된 로컬푸시 취소
    /// ID는  SetAndroidLocalPush or  SetIOSLocalPush 호출 시 함께 반환됨.
    /// </summary>
    public static void CancelLocalPush(double localPushId)
    {
        CylarixHubPluginAndroid.CancelLocalPush(localPushId);
    }

    /// <summary>
    /// 설정된 로컬푸시 모두 취소
    /// ID는  SetAndroidLocalPush or  SetIOSLocalPush 호출 시 함께 반환됨.
    /// </summary>
    public static void CancelAllLocalPush()
    {
        CylarixHubPluginAndroid.CancelAllLocalPush();
    }

    /// <summary>
    /// 통계 업종 Code와 Value를 통해 통계 DB 에 insert (Client단에서 GooglePlayGames 통계 로그 Request Failure를 방지하기 위해)
    /// </summary>
    /// <param name="code"> 6자리 영문 코드 </param>
    /// <param name="statisticsValue"> 1자리 또는 2자리 숫자값 1byte</param>
    public static void SendStatisticsCode(string code, string statisticsValue)
    {
        CylarixHubPluginAndroid.SendStatisticsCode(code, statisticsValue);
    }

    /// <summary>
    /// 마이크로 허브 팝업을 노출하기 위한 리스너 등록
    /// </summary>
    public static void SetSystemPopupListener()
    {
        CylarixHubPluginAndroid.SetSystemPopupListener();
    }

    /// <summary>
    /// 마이크로 허브 시스템팹업 '더보기' 버튼 클릭시 open할 기본 브라우져의 Url 등록(서버에 등록된 url 적용)
    /// --> 사용 중지됨(2015.09.01), 클라이언트의 코드 재수정 필요 없도록 로직 OFF 함
    /// </summary>
    public static void OpenUrl()
    {
        CylarixHubPluginAndroid.OpenUrl();
    }

    /// <summary>
    /// 페이스북 초대코드 메시지를 전달한다. CylarixAPICallbackMgr.FacebookInvitationCallbackActionFinished 콜백 함수로 결과 반환.
    /// </summary> 
    public static void FacebookInvitationRequest(string message, string callbackFunc)
    {
        CylarixHubPluginAndroid.FacebookInvitationRequest(message, callbackFunc);
    }

    /// <summary>
    /// CylarixHub Server안에서 자동으로 초대코드 분류를 한다. 
    /// 각 초대코드의 source를 "facebook_invitation" or "facebook_appinvited" 로 구분한다. (appinvited 의 경우 자동으로 
    /// 
    /// 서버에 저장 되므로 Where 구문으로 "invite_type = 1" 으로 검색하면 페이스북 초대 코드가 된다.
    ///
    /// 스팀의 보고서 쿼리 Table Join 없이 쉽게 통계 확인 가능). 
    /// </summary> 
    public static void LoginFacebookWithCheckSource()
    {
        CylarixHubPluginAndroid.LoginFacebookWithCheckSource();
    }

    /// <summary>
    /// iMessage 초대 사용
    /// </summary>
    public static void InviteByIMessage(string targetUser, string message)
    {
        CylarixHubPluginAndroid.InviteByIMessage(targetUser, message);
    }

    /// <summary>
    /// 라인 설치여부 확인 (AOS/iOS allow this)
    /// </summary>
    public static bool IsAvailableLine() 
    {
        return CylarixHubPluginAndroid.IsAvailableLine();
    }

    /// <summary>
    /// Line 초대 사용
    /// </summary>
    public static void InviteByLine(string message)
    {
        CylarixHubPluginAndroid.InviteByLine(message);
    }

    /// <summary>
    /// email로 초대메시지 보내기
    /// </summary>
    public static void SendEmail(string to, string title, string message)
    {
        CylarixHubPluginAndroid.SendEmail(to, title, message);
    }

    /// <summary>
    /// SharedPreference에 동적키 세팅 ex - key "CHATTING" true/false
    /// </summary>
    public static void SetEnabled(string key, bool enabled)
    {
        CylarixHubPluginAndroid.SetEnabled(key, enabled);
    }

    /// <summary>
    /// 페북 친구 리스트 timestamp 리셋
    /// </summary> 
    public static void ResetFriendsExCacheTime()
    {
        CylarixHubPluginAndroid.ResetFriendsExCacheTime();
    }

    /// <summary>
    /// 마이크로 허브 토스트 메시지 출력 메소드 입니다. (isLongMessage true - 길이가 긴 토스트 메시지, false - 길이가 짧은 토스트 메시지)
    /// </summary>
    /// <param name="message"></param>
    /// <param name="isLongMessage"></param>
    public static void ShowToast(string message, bool isLongMessage)
    {
        CylarixHubPluginAndroid.ShowToast(message, isLongMessage);
    }

    /// <summary>
    /// 채팅을 위한 Chatting callback을 반환 
    /// func(bool result, string errorMessage), result 성공시 - true, 실패시 false 처리하고 있으니 errorMessage 처리도 필요합니다.
    /// </summary>
    public static void RegisterChattingCallback(string callback)
    {
        CylarixHubPluginAndroid.RegisterChattingCallback(callback);
    }

    /// <summary>
    /// 채팅할 방에 대한 진입
    /// </summary>
    /// <param name="roomName"></param>
    public static void EnterRoom(string roomName)
    {
        CylarixHubPluginAndroid.EnterRoom(roomName);
    }

    /// <summary>
    /// 채팅방에서 나가기.
    /// </summary>
    /// <param name="roomName"></param>
    public static void LeaveRoom(string roomName)
    {
        CylarixHubPluginAndroid.LeaveRoom(roomName);
    }

    /// <summary>
    /// 채팅방 메시지 전송.
    /// </summary>
    /// <param name="roomName"></param>
    /// <param name="message"></param>
    public static void SendChatMessage(string roomName, string message)
    {
        CylarixHubPluginAndroid.SendChatMessage(roomName, message);
    }

    /// <summary>
    /// REST API 인터벌에 의한 메시지 리스트 확인 설정 (메시지 수신 리스너 등록)
    /// </summary>
    /// <param name="roomName"></param>
    public static void RegisterNewMessageHandler(string roomName)
    {
        CylarixHubPluginAndroid.RegisterNewMessageHandler(roomName);
    }

    /// <summary>
    /// 메시지 수신 리스너 제거
    /// </summary>
    public static void UnregisterNewMessageHandler(string roomName)
    {
        CylarixHubPluginAndroid.UnregisterNewMessageHandler(roomName);
    }

    /// <summary>
    /// 메시지 리스트 구간(인터벌) 확인 설정.
    /// </summary>
    /// <param name="interval">millisecond</param>
    public static void SetIncomingMessageInterval(string roomName, int interval)
    {
        CylarixHubPluginAndroid.SetIncomingMessageInterval(roomName, interval);
    }

    /// <summary>
    /// 유입 친구 받기
    /// 유입 정보를 추가하여 단순 친구가 아닌 유입된 친구에 대한 리스트만 별도로 몰아서 해결
    /// </summary>
    public static void GetInflowFriends()
    {
        CylarixHubPluginAndroid.GetInflowFriends();
    }

    /// <summary>
    /// 초대받은 친구 리스트 확인
    /// 초대받은 친구가 있으면 "연동하기" 버튼 icon  등 UI 텍스트,이미지로 표시
    /// </summary>
    public static void GetInvitationList()
    {
        CylarixHubPluginAndroid.GetInvitationList();
    }

    /// <summary>
    /// google play games 과거 버전 연동여부 확인
    /// </summary>
    public static bool IsConnectGooglePlayGames()
    {
        return CylarixHubPluginAndroid.IsConnectGooglePlayGames();
    }

    /// <summary>
    /// 자동로그인 여부 반환
    /// </summary>
    public static bool IsLoginBasicExternalAccount()
    {
        return CylarixHubPluginAndroid.IsLoginBasicExternalAccount();
    }

    /// <summary>
    /// google play games 과거 연동정보 해제
    /// </summary>
    public static void GooglePlayGameSignOut()
    {
        CylarixHubPluginAndroid.GooglePlayGameSignOut();
    }

    /// <summary>
    /// 초대한 유저의 추천인 보상을 받을 수 있는지에 대한 여부 확인 
    /// </summary>
    public static void QueryInvitedUserReward()
    {
        CylarixHubPluginAndroid.QueryInvitedUserReward();
    }

    /// <summary>
    /// 위챗 설치여부 확인.
    /// </summary>
    public static bool CanOpenWechat()
    {
        return CylarixHubPluginAndroid.CanOpenWechat();
    }

    public static void InviteByWechat(string title, string message, string imageUrl)
    {
        CylarixHubPluginAndroid.InviteByWechat(title, message, imageUrl);
    }

    /// <summary>
    /// 왓츠앱 설치여부 확인.
    /// </summary>
    public static bool CanOpenWhatsapp()
    {
        return CylarixHubPluginAndroid.CanOpenWhatsapp();
    }

    public static void InviteByWhatsapp(string message)
    {
        CylarixHubPluginAndroid.InviteByWhatsapp(message);
    }

    public static void GetFacebookInstalledFriends()
    {
        CylarixHubPluginAndroid.GetFacebookInstalledFriends();
    }

    public static void GetFacebookInvitableFriends()
    {
        CylarixHubPluginAndroid.GetFacebookInvitableFriends();
    }

    /// <summary>
    /// facebook user info 정보 반환 (GetFacebookInvitableFriends, GetFacebookInstalledFriends 메소드 호출 후 유효한 user id 획득 가능)
    /// </summary>
    /// <param name="userId">facebook user id</param>
    public static void GetFacebookUserInfo(string userId , string param)
    {
        CylarixHubPluginAndroid.GetFacebookUserInfo(userId, param);
    }

    /// <summary>
    /// 디바이스의 현재 볼륨값을 반환합니다.
    /// </summary>
    /// <returns></returns>
    public static float GetDeviceVolume()
    {
        return CylarixHubPluginAndroid.GetDeviceVolume();
    }

    /// <summary>
    /// 디바이스의 볼륨값 변경 시 호출받는 delegate 등록
    /// </summary>
    /// <param name="dvcDelegate"></param>
    public static void RegisterDeviceVolumeChangeDelegate(DeviceVolumeChangeDelegate dvcDelegate)
    {
        // This only stores the delegate; no native call is made here. The delegate is read back
        // through getDeviceVolumeChangeDelegate.
        mDeviceVolumeChangeDelegate = dvcDelegate;
    }

    /// <summary>
    /// 볼륨 설정값 변경 delegate
    /// </summary>
    /// <returns></returns>
    public static DeviceVolumeChangeDelegate getDeviceVolumeChangeDelegate()
    {
        return mDeviceVolumeChangeDelegate;
    }
}
