using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;


#if UNITY_ANDROID

public class CylarixHubPluginAndroid : MonoBehaviour
{
	/// <summary>
	/// proxy class to communicate with the hub native plugin.
	/// </summary>
	private static AndroidJavaClass cylarixHubUnityBridge;
	private static AndroidJavaClass CylarixHubUnityBridge
	{
		get
		{
			if (cylarixHubUnityBridge == null)
			{
				cylarixHubUnityBridge = new AndroidJavaClass("com.selvashub.unity.CylarixHubBridge");
			}
			return cylarixHubUnityBridge;
		}
	}
	
	#region LocalPush
	private const string NotiOptionCategory   = "push_category";
	private const string NotiOptionContent    = "alert";
	private const string NotiOptionImage      = "push_image_url";
	private const string NotiOptionNotiType   = "notiType";
	private const string NotiOptionGameLogo   = "push_popuptitle_image_url";
	private const string NotiOptionTicker     = "android_ticker";
	private const string NotiOptionTitle      = "android_title";
	private const string NotiOptionVibrate    = "vibrate";
	private const string NotiOptionRinging    = "sound";
	private const string NotiOptionGroupId    = "group_id";
	private const string NotiOptionIsPopup    = "push_popup_yn";	
	private const string NotiTimeAfterSec     = "AfterTimeSecond";
	private const string NotiTimeYear         = "Year";
	private const string NotiTimeMonth        = "Month";
	private const string NotiTimeDay 	      = "Day";
	private const string NotiTimeHour         = "Hours";
	private const string NotiTimeMin          = "Minute";
	#endregion
	
	public static void requestProductData(string[] productIdentifers, bool isTest, string listenerObject)
	{
	}
	
	public static void purchaseProductItem(string productIdentifier, int quantity)
	{	
	}
	
	public static void purchaseProductItemEx(string marketProductId, string gameProductId, int quantity)
	{
	}
	
	public static void purchaseProductItemEx2(string marketProductId, string gameProductId, string payload, int quantity)
	{
	}
	
	public static void CheckExternalAccountStatus(string externalId, string externalType)
	{
		CylarixHubUnityBridge.CallStatic("checkExternalAccountStatus", externalId, externalType);
	}
	
	public static void RegisterExternalAccount(string externalId, string externalType, bool isUnregister)
	{
		CylarixHubUnityBridge.CallStatic("registerExternalAccount", externalId, externalType, isUnregister);
	}

	public static void LoginBasicExternalAccount(int timeout = -1)
	{
		CylarixHubUnityBridge.CallStatic("signInGooglePlayGame");
	}
	
	public static void CheckClientVersion()
	{
		CylarixHubUnityBridge.CallStatic("checkClientVersion");
	}
	
	public static void CheckLoginPopup()
	{
		CylarixHubUnityBridge.CallStatic("checkLoginPopup");
	}
	
	public static void UserLog(string target, string value, string method, string payload)
	{
		CylarixHubUnityBridge.CallStatic("userLog", target, value, method, payload);
	}

	public static void SetApiDomain(string domain)
	{
		CylarixHubUnityBridge.CallStatic("setApiDomain", domain);
	}
	
	public static void setHubUrl(string url)
	{
		CylarixHubUnityBridge.CallStatic("setHubUrl", url);
	}
	
	public static void setHubStatUrl(string url)
	{
		CylarixHubUnityBridge.CallStatic("setHubStatUrl", url);
	}
	
	public static void Initialize(string callbackMethod, string clientId, string secretKey, string storeType, string appVersion, bool agreed, bool isRegisterPlayGamesCallback)
	{
		CylarixHubUnityBridge.CallStatic("initialize", callbackMethod, clientId, secretKey, storeType, appVersion, agreed, isRegisterPlayGamesCallback);
	}
	
	public static void Login(string loginType, string nickName)
	{
		CylarixHubUnityBridge.CallStatic("login", loginType, nickName);
	}

	public static void Login(string activationCode)
	{
		CylarixHubUnityBridge.CallStatic("login", activationCode);
	}
	
	public static void Login()
	{
		CylarixHubUnityBridge.CallStatic("login");
	}

	public static void ExternalLogin(string externalType, string externalId)
	{
		CylarixHubUnityBridge.CallStatic("externalLogin", externalType, externalId);
	}
	
	public static void Logout()
	{
		CylarixHubUnityBridge.CallStatic("logout");
	}

	public static void UnRegister()
	{
		CylarixHubUnityBridge.CallStatic("unRegister");
	}
	
	public static void SendMessage(string userId, string payload, string alert, string sound, string badge)
	{
		CylarixHubUnityBridge.CallStatic("sendMessage", userId, payload, alert, sound, badge);
	}
	
	public static void Friends()
	{
		CylarixHubUnityBridge.CallStatic("friends");
	}
	
	public static void InviteBySms(string phoneNumber, string message)
	{
		CylarixHubUnityBridge.CallStatic("inviteBySms", phoneNumber, message);
	}
	
	public static void SendSms(string phoneNumber, string message)
	{
		CylarixHubUnityBridge.CallStatic("sendSms", phoneNumber, message);
	}
	
	public static void StoreLinkUrlForSMS(string recipientPhoneNumber)
	{
		CylarixHubUnityBridge.CallStatic("storeLinkUrlForSMS", recipientPhoneNumber);
	}

	public static void StoreLinkUrlForSNS(string socialType)
	{
		CylarixHubUnityBridge.CallStatic("storeLinkUrlForSNS", socialType);
	}
	
	public static void StoreLinkUrl(string recommendCode)
	{
		CylarixHubUnityBridge.CallStatic("storeLinkUrl", recommendCode);
	}
	
	public static void StoreLinkUrl(FunnelReferrer referrer, string recommandCode)
	{
		if (referrer==null)
		{
			CylarixHubUnityBridge.CallStatic("storeLinkUrl", recommandCode);
		}
		else
		{
	      	CylarixHubUnityBridge.CallStatic("storeLinkUrlEx", recommandCode, referrer.Source, referrer.Medium, referrer.Term, referrer.Content, referrer.Name);
		}
	}
	
	public static void LocalUser()
	{
		CylarixHubUnityBridge.CallStatic("localUser");
	}
	
	public static void ShowProfilePage()
	{
		CylarixHubUnityBridge.CallStatic("showProfilePage");
	}
	
	public static string GetGuestNickName()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getGuestNickName");
	}

	public static bool HasToken()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("hasToken");
	}
	
	public static void IsValidSession()
	{
		CylarixHubUnityBridge.CallStatic("isValidSession");
	}
	
	public static void ShowDialog(string title, string message)
	{
		CylarixHubUnityBridge.CallStatic("showDialog", title, message);
	}
	
	public static void ShowYesNoDialog(string title, string message)
	{	
		CylarixHubUnityBridge.CallStatic("showYesNoDialog", title, message);
	}
	
	public static void IABEnableLogging(bool enable)
	{
		CylarixHubUnityBridge.CallStatic("IABEnableLogging", enable);
	}

	public static void IABInit(string iabCallback, string base64PublicKey, bool isTest)
	{
		CylarixHubUnityBridge.CallStatic("IABInit", iabCallback, base64PublicKey, isTest);
	}
	
	//IabHelper Methods all function must be called after IABInit
	public static void unbindService()
	{
		CylarixHubUnityBridge.CallStatic("unbindService");
	}
	
	public static bool areSubscriptionsSupported()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("areSubscriptionsSupported");
	}

	//refresh product list
	public static void queryInventory(string[] skus, bool isEx)
	{
		string skusString = string.Empty;
		for (int i = 0; i < skus.Length; i++)
		{
			if (i < skus.Length - 1)
			{
				skusString += skus[i] + "skuSpliteString";
			}
			else
			{
				skusString += skus[i];
			}
		}
		CylarixHubUnityBridge.CallStatic("queryInventory", skusString, isEx);
	}
	
	public static void queryInventoryForPendingList(string[] skus)
	{
		string skusString = string.Empty;
		for (int i = 0; i < skus.Length; i++)
		{
			if (i < skus.Length - 1)
			{
				skusString += skus[i] + "skuSpliteString";
			}
			else
			{
				skusString += skus[i];
			}
		}
		CylarixHubUnityBridge.CallStatic("queryInventoryForPendingList", skusString);
	}
		
	public static void purchaseProduct(string sku)
	{
		CylarixHubUnityBridge.CallStatic("purchaseProduct", sku);
	}
	
	public static void purchaseProduct(string sku, string developerPayload)
	{
		CylarixHubUnityBridge.CallStatic("purchaseProduct", sku, developerPayload);
	}
	
	public static void purchaseProductEx(string marketProductId, string gameProductId, string developerPayload)
	{
		CylarixHubUnityBridge.CallStatic("purchaseProductEx", marketProductId, gameProductId, developerPayload);
	}
	
	public static void consumeProduct(string sku, bool isPaidItem)
	{
		CylarixHubUnityBridge.CallStatic("consumeProduct", sku, isPaidItem);
	}
	
	public static void consumeProducts(string[] skus)
	{
		string skusString = string.Empty;
		for (int i = 0; i < skus.Length; i++)
		{
			if (i < skus.Length - 1)
			{
				skusString += skus[i] + "skuSpliteString";
			}
			else
			{
				skusString += skus[i];
			}
		}
		CylarixHubUnityBridge.CallStatic("consumeProducts", skusString);
	}
	
	/// <summary>
	/// json format : 
	/// productID1 = isPaidItem1
	/// productID2 = isPaidItem2
	/// productID3 = isPaidItem3
	/// </summary>
	/// <param name="productList">Product list.</param>
	public static void consumeProducts(List<GoogleProductItem> productList)
	{
		if (productList == null)
		{
			MonoBehaviour.print("productList object is null in consumeProduct function.");
			return;
		}
		
		Dictionary<string, object> jsonDic = new Dictionary<string, object>();
		for (int i = 0; i < productList.Count; i++)
		{
			GoogleProductItem item = productList[i];
			jsonDic.Add(item.ProductId, item.IsPaidItem);	
		}
		
		string googleProductItems = Json.Serialize(jsonDic);
		CylarixHubUnityBridge.CallStatic("consumeProductsV2", googleProductItems);
	}
	
	public static void RegistSocialId(string socialId, string callbackMhod)
	{
		CylarixHubUnityBridge.CallStatic("registSocailId", socialId, callbackMhod);
	}
	
	/// <summary>
	/// [ "socialId", "socialId", "socialId", ...]
	/// </summary>
	/// <param name="friendsList">Friends list.</param>
	public static void SetSocialFriends(string friendsList)
	{
		CylarixHubUnityBridge.CallStatic("setSocialFriends", friendsList);
	}
	
	public static bool IsValidFBFriendsCache()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isValidFBFriendsCache");
	}
	
	public static bool HasFBFriendsCache()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("hasFBFriendsCache");
	}
	
	public static string GetLanguage()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getLanguage");
	}
	
	public static void SetLanguage(string code)
	{
		CylarixHubUnityBridge.CallStatic("setLanguage", code);
	}

	public static string GetCountry()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getCountry");
	}

	public static string GetMCCCode()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getMCCCode");
	}

	public static string GetDeviceCountry()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getDeviceCountry");
	}

	public static void SendStatistics(string type)
	{
		CylarixHubUnityBridge.CallStatic("sendStatistics", type);
	}
	
	/// <summary>
	/// Shows the article page.
	/// </summary>
	/// <param name="categoryId">Category.</param>
	public static void ShowArticlePage(int categoryId)
	{
		CylarixHubUnityBridge.CallStatic("showArticlePage", categoryId);
	}
	
	public static void ShowArticleContentPage(int categoryId, int contentId)
	{
		CylarixHubUnityBridge.CallStatic("showArticleContentPage", categoryId, contentId);
	}
	
	public static void ShowClanArticlePage(string clanId)
	{
		CylarixHubUnityBridge.CallStatic("showClanArticlePage", clanId);
	}
	
	public static string GetAccessToken()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getAccessToken");
	}

	public static void RandomGameUserList()
	{
		CylarixHubUnityBridge.CallStatic("randomGameUserList");
	}
	
	public static void GetFriendRequestList()
	{
		CylarixHubUnityBridge.CallStatic("getFriendRequestList");
	}
	
	public static void RefuseFriend(string userId)
	{
		CylarixHubUnityBridge.CallStatic("refuseFriend", userId);
	}
	
	public static void AcceptFriend(string userId)
	{
		CylarixHubUnityBridge.CallStatic("acceptFriend", userId);
	}
	
	public static void RequestGameFriend(string userId)
	{
		CylarixHubUnityBridge.CallStatic("requestGameFriend", userId);
	}

	public static void FacebookInitAndLogin(string callback)
	{
		CylarixHubUnityBridge.CallStatic("initAndLogin", callback);
	}
	
	public static void LoginFacebook(string callback)
	{
		CylarixHubUnityBridge.CallStatic("loginFacebook", callback);
	}

	public static void LoginFacebookWithCustomActivity(string callback)
	{
		CylarixHubUnityBridge.CallStatic("loginFacebookWithCustomActivity", callback);
	}
	
	public static void UpdateFriendsFromFacebook()
	{
		CylarixHubUnityBridge.CallStatic("updateFriendsFromFacebook");
	}
	
	public static void FacebookActiveApp(string fbAppId)
	{
		CylarixHubUnityBridge.CallStatic("fbActiveApp", fbAppId);
	}
	
	public static void LogoutFacebook()
	{
		CylarixHubUnityBridge.CallStatic("FBLogout");
	}
	
	public static void FacebookAppRequest(string param)
	{
		CylarixHubUnityBridge.CallStatic("AppRequest", param);
	}
	
	public static void GetFacebookFriendList()
	{
		CylarixHubUnityBridge.CallStatic("getFacebookFriendList");
	}
	
	public static bool IsFBLoggedin()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isLoggedIn");
	}
	
	public static void RegisterFBCallback(string callbackMethod)
	{
		CylarixHubUnityBridge.CallStatic("registerFBCallback", callbackMethod);
	}
	
	public static bool IsInvitationFromFacebook()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isInvitationFromFacebook");
	}
	
	#region Facebook And Game API
	public static void GooglePlayOnStart()
	{
		CylarixHubUnityBridge.CallStatic("googlePlayOnStart");
	}
	
	public static void GooglePlayOnDestroy()
	{
		CylarixHubUnityBridge.CallStatic("googlePlayOnDestroy");
	}
	#endregion

	#region registPushId
	public static void SetGCMProjectId(string id)
	{
		CylarixHubUnityBridge.CallStatic("setGCMProjectId", id);
	}
	
	public static void SetShardId(string userId)
	{
		CylarixHubUnityBridge.CallStatic("setShardId", userId);
	}

	public static void SetPushId(string pushId)
	{
		CylarixHubUnityBridge.CallStatic("setPushId", pushId);
	}
	#endregion
	
	#region erase test
	public static void GetCountryList()
	{
		CylarixHubUnityBridge.CallStatic("getCountryList");
	}
	
	public static void ModifyNickName(string nickName, int level)
	{
		CylarixHubUnityBridge.CallStatic("modifyNickName", nickName, level);
	}
	#endregion

	#region Hub200
	public static void GetSmsAuthCode(string phoneNumber)
	{
		CylarixHubUnityBridge.CallStatic("getSmsAuthCode", phoneNumber);
	}
	
	public static void VerifySmsCode(string smsCode)
	{
		CylarixHubUnityBridge.CallStatic("verifySmsCode", smsCode);
	}
	#endregion

	#region Hub200
	public static void ShowWebPage(string url)
	{
		CylarixHubUnityBridge.CallStatic("showWebPage", url);
	}
	
	public static bool SetStage(int stage)
	{
		return CylarixHubUnityBridge.CallStatic<bool>("setStage", stage);
	}
	
	public static int GetStage()
	{
		return CylarixHubUnityBridge.CallStatic<int>("getStage");
	}
	
	public static bool IsEmailLoggedin()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isEmailLoggedin");
	}
	#endregion
	
	public static void WebApi(string url, string method, string param)
	{
		CylarixHubUnityBridge.CallStatic("webApi", url, method, param);
	}

	public static void UploadProfileImageFromPicker()
	{
		CylarixHubUnityBridge.CallStatic("uploadProfileImageFromPicker");
	}

	public static string GetScreenShotFilePath()
	{
		return CylarixHubUnityBridge.CallStatic<string>("getScreenShotFilePath");
	}

	public static void ShowLoginGuidePage()
	{
		CylarixHubUnityBridge.CallStatic("showLoginGuidePage");
	}

	public static void ShowAccountSettingPage()
	{
		CylarixHubUnityBridge.CallStatic("showAccountSettingPage");
	}

	public static void finishPendingTransactions() {
	}

	public static void finishPendingTransaction(string transactionIdentifier)
	{
	}



	public static void finishPendingTransactionsEx() 
	{
	}

	public static void finishPendingTransactionsEx_v2()
	{
	}

	public static void finishTransaction(string transactionIdentifier, bool isPaidItem)
	{
	}
	
	public static void CylarixPurchaseComplete(string productId, double price, string storeType)
	{
		CylarixHubUnityBridge.CallStatic("cylarixPurchaseComplete", productId, price, storeType);
	}

	public static void QueryUserForReward(string recommendCode)
	{
		CylarixHubUnityBridge.CallStatic("queryUserForReward", recommendCode);
	}

	public static int GetLoginType()
	{
		return CylarixHubUnityBridge.CallStatic<int>("getLoginType");
	}
	
	public static void CreateEvent(string category, string action, string label, long optionValue)
	{
		CylarixHubUnityBridge.CallStatic("createEvent", category, action, label, optionValue);
	}

	public static void FirstTimeExperienceEvent(string category, string action, string label, long optionValue)
	{
		CylarixHubUnityBridge.CallStatic("firstTimeExperienceEvent", category, action, label, optionValue);
	}

	public static void OldUser()
	{
		CylarixHubUnityBridge.CallStatic("oldUser");
	}

	public static void GetRecommendCodeFromSMSMMS()
	{
		CylarixHubUnityBridge.CallStatic("getRecommendCodeFromSMSMMS");
	}

	public static void GetRejoinTimestamp()
	{
		CylarixHubUnityBridge.CallStatic("getRejoinTimestamp");
	}

	public static void ShowEventPopupPage(bool isShowBootomFlag)
	{
		CylarixHubUnityBridge.CallStatic("showEventPopupPage", isShowBootomFlag);
	}


	public static void TstoreInit(string callbackMethod, string appId, bool isTest)
	{
		CylarixHubUnityBridge.CallStatic("CylarixTstoreInit", callbackMethod, appId, isTest);
	}

	public static void TstoreUnbindService()
	{
		CylarixHubUnityBridge.CallStatic("CylarixTstoreUnbindService");
	}
	
	//string command, string[] productIds, string action
	public static void TstoreReqeustCommand(string command, string[] productIds, string action)
	{
		string splite = "tStoreProductSpliteString";
		string joinedIds = null;
		if(productIds != null) {
			for(int i = 0, length = productIds.Length; i < length; i++) {
				if(i < length - 1) joinedIds += productIds[i] + splite;
				else joinedIds += productIds[i];
			}
		}
		CylarixHubUnityBridge.CallStatic("CylarixTstoreReqeustCommand", command, joinedIds, action);
	}

	public static string GetCylarixTstoreReceitpString(string productId)
	{
		return CylarixHubUnityBridge.CallStatic<string>("getCylarixTstoreReceitpString", productId);
	}

	public static void TstoreSustractPoints(string productId, bool isPaidItem)
	{
		CylarixHubUnityBridge.CallStatic("substractPoints", productId, isPaidItem);
	}

	public static void TstoreReqeustPayment(string productId, string productName=null, string tId=null, string bpInfo=null)
	{
		CylarixHubUnityBridge.CallStatic("CylarixTstoreRequestPayment", productId, productName, tId, bpInfo);
	}

	public static void SetPushOnOff(bool onOff)
	{
		CylarixHubUnityBridge.CallStatic("setPushEnabled", onOff);
	}

	public static bool IsPushOnOff()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isPushEnabled");
	}

	//session
	public static void CylarixStartSession()
	{
		CylarixHubUnityBridge.CallStatic("cylarixStartSession");
	}
	
	public static void CylarixStopSession()
	{
		CylarixHubUnityBridge.CallStatic("cylarixStopSession");
	}
	
	public static void SetCylarixSessionInterval(int second)
	{
		CylarixHubUnityBridge.CallStatic("setCylarixSessionInterval", second);
	}

	//invite kakaotalk
	public static bool IsAvailableKakao()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isAvailableKakao");
	}
	
	public static void InviteByKakao(string message, string downloadUrl)
	{
		CylarixHubUnityBridge.CallStatic("inviteByKakao", message, downloadUrl);
	}
	
	public static void HasNewArticle()
	{
		CylarixHubUnityBridge.CallStatic("hasNewArticle");
	}
	
	public static void HasNewClanArticle(string clanId)
	{
		CylarixHubUnityBridge.CallStatic("hasNewClanArticle", clanId);
	}
	
	public static void RegistPhoneNumber(string phoneNumber)
	{
		CylarixHubUnityBridge.CallStatic("registPhoneNumber", phoneNumber);
	}

	public static void QueryRegistedPhoneInfo()
	{
		CylarixHubUnityBridge.CallStatic("queryRegistedPhoneInfo");
	}
	
	public static void GetFriendsEx()
	{
		CylarixHubUnityBridge.CallStatic("getFriendsEx");
	}
	
	public static void SetDebugMode(bool debugMode)
	{
		CylarixHubUnityBridge.CallStatic("setDebugMode", debugMode);
	}
	
	public static void InitTimelineSession(string clanId)
	{
		CylarixHubUnityBridge.CallStatic("initTimelineSession", clanId);
	}
	
	public static void DestroyTimelineSession()
	{
		CylarixHubUnityBridge.CallStatic("destroyTimelineSession");
	}
	
	public static void OpenRefreshTimeline()
	{
		CylarixHubUnityBridge.CallStatic("openRefreshTimeline");
	}
	
	public static void CloseRefreshTimeline()
	{
		CylarixHubUnityBridge.CallStatic("closeRefreshTimeline");
	}
	
	public static void SendTimelineMessage(string message)
	{
		CylarixHubUnityBridge.CallStatic("sendTimelineMessage", message);
	}
	
	public static void GetTimelineList()
	{
		CylarixHubUnityBridge.CallStatic("getTimelineList");
	}
	
	public static void SetTimelineCheckInterval(int second)
	{
		CylarixHubUnityBridge.CallStatic("setTimelineCheckInterval", second);
	}

	public static double SetIOSLocalPush(IOSPushOption option)
	{
		//no method ios only
		return -1;
	}

	//method declaration [boolean]
	public static void SetIsBlockNightPush(bool isBlockNightPush)
	{
		CylarixHubUnityBridge.CallStatic("setIsBlockNightPush", isBlockNightPush);
	}

	//method declaration [boolean]
	public static bool GetIsBlockNightPush()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("getIsBlockNightPush");
	}

	//method declaration [int groupId, boolean isOn]
	public static void SetGroupPushOnOff(int groupId, bool isOn)
	{
		CylarixHubUnityBridge.CallStatic("setGroupPushOnOff", groupId, isOn);
	}

	//method declaration [int groupId]
	public static bool GetGroupPushOnOff(int groupId)
	{
		return CylarixHubUnityBridge.CallStatic<bool>("getGroupPushOnOff", groupId);
	}

	//method declaration []
	public static int[] GetGroupPushOffList()
	{
		AndroidJavaObject pushOffList = CylarixHubUnityBridge.CallStatic<AndroidJavaObject>("getGroupPushOffList");
		
		if (pushOffList != null && pushOffList.GetRawObject() != IntPtr.Zero)
		{
			return AndroidJNIHelper.ConvertFromJNIArray<int[]>(pushOffList.GetRawObject());
		}
		else
		{
			return new int[0];
		}
	}

	public static double SetAndroidLocalPush(AndroidPushOption option)
	{
		if (option == null)
		{
			MonoBehaviour.print("localPushOption is null");
			return -1;
		}
		
		Dictionary<string, object> jsonDic = new Dictionary<string, object>();
		jsonDic.Add(NotiTimeAfterSec, option.AfterTimeSecond);
		jsonDic.Add(NotiTimeYear, option.Year);
		jsonDic.Add(NotiTimeMonth, option.Month);
		jsonDic.Add(NotiTimeDay, option.Day);
		jsonDic.Add(NotiTimeHour, option.Hours);
		jsonDic.Add(NotiTimeMin, option.Minute);
		
		if (option.Content != null) jsonDic.Add(NotiOptionContent, option.Content);

		jsonDic.Add(NotiOptionCategory, option.Category);
		
		if (option.ImageResName != null) jsonDic.Add(NotiOptionImage, option.ImageResName);
		
		jsonDic.Add(NotiOptionIsPopup, option.IsPopup);
		jsonDic.Add(NotiOptionNotiType, option.NotiType);
		
		if (option.GameLogoResName != null) jsonDic.Add(NotiOptionGameLogo, option.GameLogoResName);
		if (option.Ticker != null) jsonDic.Add(NotiOptionTicker, option.Ticker);
		if (option.Title != null) jsonDic.Add(NotiOptionTitle, option.Title);
		
		jsonDic.Add(NotiOptionRinging, option.RingingEnabled);
		jsonDic.Add(NotiOptionVibrate, option.VibrateEnabled);
		jsonDic.Add(NotiOptionGroupId, option.GroupId);

		string localPushOption = Json.Serialize(jsonDic);
		return CylarixHubUnityBridge.CallStatic<double>("setLocalPush", localPushOption);
	}

	public static void CancelLocalPush(double localPushId)
	{
		CylarixHubUnityBridge.CallStatic("cancelLocalPush", localPushId);
	}

	public static void CancelAllLocalPush()
	{
		CylarixHubUnityBridge.CallStatic("cancelAllLocalPush");
	}
	
	public static void SendStatisticsCode(string code, string statisticsValue)
	{
		CylarixHubUnityBridge.CallStatic("sendStatisticsCode", code, statisticsValue);
	}
	
	public static void SetSystemPopupListener()
	{
		CylarixHubUnityBridge.CallStatic("setSystemPopupListener");
	}
	
	public static void OpenUrl()
	{
		CylarixHubUnityBridge.CallStatic("openUrl");
	}
	
	public static void FacebookInvitationRequest(string message, string callbackFunc)
	{
		CylarixHubUnityBridge.CallStatic("facebookInvitationRequest", message, callbackFunc);
	}
	
	public static void LoginFacebookWithCheckSource()
	{
		CylarixHubUnityBridge.CallStatic("loginFacebookWithCheckSource");
	}

	public static void InviteByIMessage(string targetUser, string message)
	{
	// IOS no method
	}
	
	public static bool IsAvailableLine()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("canOpenLine");
	}
	
	public static void InviteByLine(string message)
	{
		CylarixHubUnityBridge.CallStatic("inviteByLine", message);
	}
	
	public static void SendEmail(string to, string title, string message)
	{
		CylarixHubUnityBridge.CallStatic("sendEmail", to, title, message);
	}

	public static void SetEnabled(string key, bool enabled)
	{
		CylarixHubUnityBridge.CallStatic("setEnabled", key, enabled);
	}
	
	//ShowToast
	public static void ShowToast(string message, bool isLongMessage)
	{
		CylarixHubUnityBridge.CallStatic("showToast", message, isLongMessage);
	}
	
	public static void ResetFriendsExCacheTime()
	{
		CylarixHubUnityBridge.CallStatic("resetFriendExCacheTime");
	}
	
	/////////chatting api//////////
	public static void RegisterChattingCallback(string callback) {
		CylarixHubUnityBridge.CallStatic("registerChattingCallback", callback);
	}
	
	public static void EnterRoom(string roomName) {
		CylarixHubUnityBridge.CallStatic("enterRoom", roomName);
	}
	
	public static void LeaveRoom(string roomName) {
		CylarixHubUnityBridge.CallStatic("leaveRoom", roomName);
	}
	
	public static void SendChatMessage(string roomName, string message) {
		CylarixHubUnityBridge.CallStatic("sendChatMessage", roomName, message);
	}
	
	public static void RegisterNewMessageHandler(string roomName) {
		CylarixHubUnityBridge.CallStatic("registerNewMessageHandler", roomName);
	}
	
	public static void UnregisterNewMessageHandler(string roomName) {
		CylarixHubUnityBridge.CallStatic("unregisterNewMessageHandler", roomName);
	}
	
	public static void SetIncomingMessageInterval(string roomName, int interval) {
		CylarixHubUnityBridge.CallStatic("setIncomingMessageInterval", roomName, interval);
	}
	/////////chatting api end/////////
	
	public static void GetInflowFriends()
	{
		CylarixHubUnityBridge.CallStatic("getInflowFriends");
	}
	
	public static void GetInvitationList()
	{
		CylarixHubUnityBridge.CallStatic("getInvitationList");
	}
	
    //check status
	public static bool IsConnectGooglePlayGames()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isConnectGooglePlayGames");
	}

	public static bool IsLoginBasicExternalAccount()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("isConnectGooglePlayGames");
	}
	
	//sign out
	public static void GooglePlayGameSignOut()
	{
		CylarixHubUnityBridge.CallStatic("googlePlayGameSignOut");
	}

	public static void QueryInvitedUserReward()
	{
		CylarixHubUnityBridge.CallStatic("queryInvitedUserReward");
	}
	
	public static void SendKakaoLink(string param)
	{
		CylarixHubUnityBridge.CallStatic("sendKakaoLink", param);
	}
	
	public static bool CanOpenWechat()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("canOpenWechat");
	}
	
	public static void InviteByWechat(string title, string message, string imageUrl)
	{
		CylarixHubUnityBridge.CallStatic("inviteByWechat", title, message, imageUrl);
	}
	
	public static bool CanOpenWhatsapp()
	{
		return CylarixHubUnityBridge.CallStatic<bool>("canOpenWhatsapp");
	}
	
	public static void InviteByWhatsapp(string message)
	{
		CylarixHubUnityBridge.CallStatic("inviteByWhatsapp", message);
	}
	
	//invitable friends for this app and installed friends
	public static void GetFacebookInstalledFriends()
	{
		CylarixHubUnityBridge.CallStatic("getFacebookInstalledFriends");
	}
	

	public static void GetFacebookInvitableFriends()
	{
		CylarixHubUnityBridge.CallStatic("getFacebookInvitableFriends");
	}
	
	
	public static void GetFacebookUserInfo(string userId, string param)
	{
		CylarixHubUnityBridge.CallStatic("getFacebookUserInfo", userId, param);
	}
	
	public static float GetDeviceVolume()
	{
		return CylarixHubUnityBridge.CallStatic<float>("getMusicVolumeRatio");
	}
}

#endif
