/*
 * Each login-step callback from the hub arrives as a JSON string. The listener logs it, pulls out
 * the fields it needs through small helpers, and passes one result to the matching setter on the
 * CylarixHubMain it was given. Most steps have a success callback and a failure callback, and for
 * those the callback that fired, not the status code, decides the result. Two callbacks also write
 * to GameManager.Account: login may store the user id, and the country list stores two country
 * codes. Every helper parses the message again, so nothing is kept between calls.
 */
using System.Collections.Generic;

/// <summary>
/// The hub's listener while the game runs: it turns the callbacks of the login steps into the
/// step results of CylarixHubMain, reading the status code, message, url and ids from the JSON
/// payload. A single callback for a request (account status, registration) succeeds when its
/// status code is 0. Callbacks the game does not act on are only logged.
/// </summary>
public class CylarixAPIListener : CylarixAPIInterface
{
    /// <summary>
    /// The hub whose step results these callbacks set. It is given once in the constructor and
    /// never replaced.
    /// </summary>
    private readonly CylarixHubMain hub;

    public CylarixAPIListener(CylarixHubMain hub)
    {
        this.hub = hub;
    }

    private static Dictionary<string, object> Parse(string msg)
    {
        // Anything the deserializer does not return as a JSON object, including a null result,
        // becomes an empty dictionary. The helpers below therefore never see null; they simply
        // find no keys.
        return MiniJSON.Json.Deserialize(msg) as Dictionary<string, object> ?? new Dictionary<string, object>();
    }

    private static string Field(string msg, string key)
    {
        object value;
        // A missing key or a null value gives an empty string. Other values come back through
        // ToString, so a number such as 7 becomes "7".
        return Parse(msg).TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
    }

    private static int StatusCode(string msg)
    {
        int code;
        // A missing or non-numeric statusCode counts as 0, so {"statusCode":"3"} gives 3 but {}
        // gives 0.
        return int.TryParse(Field(msg, "statusCode"), out code) ? code : 0;
    }

    private static string Message(string msg)
    {
        return Field(msg, "message");
    }

    private static CylarixHubMain.CylarixAPIResult Outcome(string msg)
    {
        // Any non-zero code is a failure. Because a missing code reads as 0, a payload without
        // statusCode counts as success.
        return StatusCode(msg) == 0 ? CylarixHubMain.CylarixAPIResult.SUCCESS : CylarixHubMain.CylarixAPIResult.FAILED;
    }

    public void onCheckExternalAccountStatus(string msg)
    {
        LCon.Log("CylarixHub.onCheckExternalAccountStatus: " + msg);
        // The account-status check has only one callback, so its result comes from the code:
        // statusCode 0 is success, and any other value, such as 1, is a failure.
        hub.SetCheckExternalCallbackResult(Outcome(msg), StatusCode(msg), Message(msg));
    }

    public void onRegisterExternalAccount(string msg)
    {
        // Registration also has one callback for both outcomes. A code of 0 succeeds even when
        // userId is empty.
        LCon.Log("CylarixHub.onRegisterExternalAccount: " + msg);
        // userId is the game user the external account is now linked to.
        hub.SetRegistExternalCallbackResult(Outcome(msg), Field(msg, "userId"), StatusCode(msg), Message(msg));
    }

    public void onSuccessExternalLogin(string msg)
    {
        LCon.Log("CylarixHub.onSuccessExternalLogin: " + msg);
        // The success and failure callbacks share one setter and differ only in the result.
        // externalId is read from the payload in both.
        hub.SetExternalLoginCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, Field(msg, "externalId"), StatusCode(msg), Message(msg));
    }

    public void onFailedExternalLogin(string msg)
    {
        LCon.Log("CylarixHub.onFailedExternalLogin: " + msg);
        hub.SetExternalLoginCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, Field(msg, "externalId"), StatusCode(msg), Message(msg));
    }

    public void onCheckClientVersion(string msg)
    {
        LCon.Log("CylarixHub.onCheckClientVersion: " + msg);
        // Success here depends only on which callback fired. The statusCode, message and url are
        // passed on as the payload holds them, with an empty url when it is absent.
        hub.SetCheckVersionCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg), Field(msg, "url"));
    }

    public void onFailedToCheckClientVersion(string msg)
    {
        LCon.Log("CylarixHub.onFailedToCheckClientVersion: " + msg);
        hub.SetCheckVersionCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg), Field(msg, "url"));
    }

    public void onCheckLoginPopup(string msg)
    {
        LCon.Log("CylarixHub.onCheckLoginPopup: " + msg);
        // Same shape as the version check: the result comes from the callback, and the url is
        // empty when the payload has none.
        hub.SetCheckLoginPopupCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg), Field(msg, "url"));
    }

    public void onFailedToCheckLoginPopup(string msg)
    {
        LCon.Log("CylarixHub.onFailedToCheckLoginPopup: " + msg);
        hub.SetCheckLoginPopupCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg), Field(msg, "url"));
    }

    public void onInitialize(string msg)
    {
        LCon.Log("CylarixHub.onInitialize: " + msg);
        // Initialization reports success whenever this callback fires, and the payload's status
        // code is passed on without being checked.
        hub.SetInitCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg));
    }

    public void onFailedToInitialize(string msg)
    {
        LCon.Log("CylarixHub.onFailedToInitialize: " + msg);
        hub.SetInitCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg));
    }

    public void onValidSession(string msg)
    {
        // Session, logout and the many other callbacks below that only log hand nothing to the
        // hub, so no step waits on them.
        LCon.Log("CylarixHub.onValidSession: " + msg);
    }

    public void onInvalidSession(string msg)
    {
        LCon.Log("CylarixHub.onInvalidSession: " + msg);
    }

    public void onLogin(string msg)
    {
        LCon.Log("CylarixHub.onLogin: " + msg);
        // The hub keeps the account under the shard named by the game's user id; a guest that has
        // none yet keeps 0 and gets its id from the entry point, which SetShardId then saves.
        long userId;
        // A missing, non-numeric, zero or negative shardId leaves UserID as it was, while
        // {"shardId":"42"} sets it to 42.
        if (long.TryParse(Field(msg, "shardId"), out userId) && userId > 0)
        {
            GameManager.Account.UserID = userId;
        }
        // UserID is updated before the hub gets the login result, so the new id is already in
        // place when the setter runs.
        hub.SetLoginCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg));
    }

    public void onFailedToLogin(string msg)
    {
        LCon.Log("CylarixHub.onFailedToLogin: " + msg);
        // A failed login leaves UserID as it was.
        hub.SetLoginCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg));
    }

    public void onLogout(string msg)
    {
        LCon.Log("CylarixHub.onLogout: " + msg);
    }

    public void onFailedToLogout(string msg)
    {
        LCon.Log("CylarixHub.onFailedToLogout: " + msg);
    }

    public void onUnRegister(string msg)
    {
        LCon.Log("CylarixHub.onUnRegister: " + msg);
    }

    public void onFailedToUnRegister(string msg)
    {
        LCon.Log("CylarixHub.onFailedToUnRegister: " + msg);
    }

    public void onLocalUser(string msg)
    {
        LCon.Log("CylarixHub.onLocalUser: " + msg);
    }

    public void onFailedToLocalUser(string msg)
    {
        LCon.Log("CylarixHub.onFailedToLocalUser: " + msg);
    }

    public void onSendMessage(string msg)
    {
        LCon.Log("CylarixHub.onSendMessage: " + msg);
    }

    public void onFailedToSendMessage(string msg)
    {
        LCon.Log("CylarixHub.onFailedToSendMessage: " + msg);
    }

    public void onFriends(string msg)
    {
        LCon.Log("CylarixHub.onFriends: " + msg);
    }

    public void onFailedToFriends(string msg)
    {
        LCon.Log("CylarixHub.onFailedToFriends: " + msg);
    }

    public void onInviteBySms(string msg)
    {
        LCon.Log("CylarixHub.onInviteBySms: " + msg);
    }

    public void onFailedToInviteBySms(string msg)
    {
        LCon.Log("CylarixHub.onFailedToInviteBySms: " + msg);
    }

    public void onShowProfilePage(string msg)
    {
        LCon.Log("CylarixHub.onShowProfilePage: " + msg);
    }

    public void onShowArticlePage(string msg)
    {
        LCon.Log("CylarixHub.onShowArticlePage: " + msg);
    }

    public void onShowArticleContentPage(string msg)
    {
        LCon.Log("CylarixHub.onShowArticleContentPage: " + msg);
    }

    public void onShowLoginGuidePage(string msg)
    {
        LCon.Log("CylarixHub.onShowLoginGuidePage: " + msg);
    }

    public void onShowAccountSettingPage(string msg)
    {
        LCon.Log("CylarixHub.onShowAccountSettingPage: " + msg);
    }

    public void onRequestGameFriend(string msg)
    {
        LCon.Log("CylarixHub.onRequestGameFriend: " + msg);
    }

    public void onFailedToRequestGameFriend(string msg)
    {
        LCon.Log("CylarixHub.onFailedToRequestGameFriend: " + msg);
    }

    public void onAcceptFriend(string msg)
    {
        LCon.Log("CylarixHub.onAcceptFriend: " + msg);
    }

    public void onFailedToAcceptFriend(string msg)
    {
        LCon.Log("CylarixHub.onFailedToAcceptFriend: " + msg);
    }

    public void onRefuseFriend(string msg)
    {
        LCon.Log("CylarixHub.onRefuseFriend: " + msg);
    }

    public void onFailedToRefuseFriend(string msg)
    {
        LCon.Log("CylarixHub.onFailedToRefuseFriend: " + msg);
    }

    public void onGetFriendRequestList(string msg)
    {
        LCon.Log("CylarixHub.onGetFriendRequestList: " + msg);
    }

    public void onFailedToGetFriendRequestList(string msg)
    {
        LCon.Log("CylarixHub.onFailedToGetFriendRequestList: " + msg);
    }

    public void onRandomGameUserList(string msg)
    {
        LCon.Log("CylarixHub.onRandomGameUserList: " + msg);
    }

    public void onFailedToRandomGameUserList(string msg)
    {
        LCon.Log("CylarixHub.onFailedToRandomGameUserList: " + msg);
    }

    public void onStoreLinkUrl(string msg)
    {
        LCon.Log("CylarixHub.onStoreLinkUrl: " + msg);
        // Only the url is passed on and no result setter is used. The failure callback below only
        // logs.
        hub.SetStoreLinkUrl(Field(msg, "url"));
    }

    public void onFailedToStoreLinkUrl(string msg)
    {
        LCon.Log("CylarixHub.onFailedToStoreLinkUrl: " + msg);
    }

    public void onSendSms(string msg)
    {
        LCon.Log("CylarixHub.onSendSms: " + msg);
    }

    public void onFailedToSendSms(string msg)
    {
        LCon.Log("CylarixHub.onFailedToSendSms: " + msg);
    }

    public void onModifyNickName(string msg)
    {
        LCon.Log("CylarixHub.onModifyNickName: " + msg);
    }

    public void onFailedToModifyNickName(string msg)
    {
        LCon.Log("CylarixHub.onFailedToModifyNickName: " + msg);
    }

    public void onGetSmsAuthCode(string msg)
    {
        LCon.Log("CylarixHub.onGetSmsAuthCode: " + msg);
    }

    public void onFailedToGetSmsAuthCode(string msg)
    {
        LCon.Log("CylarixHub.onFailedToGetSmsAuthCode: " + msg);
    }

    public void onVerifySmsCode(string msg)
    {
        LCon.Log("CylarixHub.onVerifySmsCode: " + msg);
    }

    public void onFailedToVerifySmsCode(string msg)
    {
        LCon.Log("CylarixHub.onFailedToVerifySmsCode: " + msg);
    }

    public void onQueryUserForReward(string msg)
    {
        LCon.Log("CylarixHub.onQueryUserForReward: " + msg);
    }

    public void onFailedToQueryUserForReward(string msg)
    {
        LCon.Log("CylarixHub.onFailedToQueryUserForReward: " + msg);
    }

    public void onOldUser(string msg)
    {
        LCon.Log("CylarixHub.onOldUser: " + msg);
    }

    public void onFailedToOldUser(string msg)
    {
        LCon.Log("CylarixHub.onFailedToOldUser: " + msg);
    }

    public void onGetRejoinTimestamp(string msg)
    {
        LCon.Log("CylarixHub.onGetRejoinTimestamp: " + msg);
    }

    public void onFailedToGetRejoinTimestamp(string msg)
    {
        LCon.Log("CylarixHub.onFailedToGetRejoinTimestamp: " + msg);
    }

    public void onShowClanArticlePage(string msg)
    {
        LCon.Log("CylarixHub.onShowClanArticlePage: " + msg);
    }

    public void onHasNewArticle(string msg)
    {
        LCon.Log("CylarixHub.onHasNewArticle: " + msg);
    }

    public void onHasNewClanArticle(string msg)
    {
        LCon.Log("CylarixHub.onHasNewClanArticle: " + msg);
    }

    public void onRegistPhoneNumber(string msg)
    {
        LCon.Log("CylarixHub.onRegistPhoneNumber: " + msg);
    }

    public void onFailedToRegistPhoneNumber(string msg)
    {
        LCon.Log("CylarixHub.onFailedToRegistPhoneNumber: " + msg);
    }

    public void onQueryRegistedPhoneInfo(string msg)
    {
        LCon.Log("CylarixHub.onQueryRegistedPhoneInfo: " + msg);
    }

    public void onFailedToQueryRegistedPhoneInfo(string msg)
    {
        LCon.Log("CylarixHub.onFailedToQueryRegistedPhoneInfo: " + msg);
    }

    public void onGetInvitationList(string msg)
    {
        LCon.Log("CylarixHub.onGetInvitationList: " + msg);
    }

    public void onGetInflowFriends(string msg)
    {
        LCon.Log("CylarixHub.onGetInflowFriends: " + msg);
    }

    public void onGetFriendsEx(string msg)
    {
        LCon.Log("CylarixHub.onGetFriendsEx: " + msg);
    }

    public void onFailedToGetFriendsEx(string msg)
    {
        LCon.Log("CylarixHub.onFailedToGetFriendsEx: " + msg);
    }

    public void onInitTimeline(string msg)
    {
        LCon.Log("CylarixHub.onInitTimeline: " + msg);
    }

    public void onNewTimeline(string msg)
    {
        LCon.Log("CylarixHub.onNewTimeline: " + msg);
    }

    public void onRefreshTimeline(string msg)
    {
        LCon.Log("CylarixHub.onRefreshTimeline: " + msg);
    }

    public void onGetTimelineList(string msg)
    {
        LCon.Log("CylarixHub.onGetTimelineList: " + msg);
    }

    public void onSendTimelineMessage(string msg)
    {
        LCon.Log("CylarixHub.onSendTimelineMessage: " + msg);
    }

    public void onFailedToSendTimelineMessage(string msg)
    {
        LCon.Log("CylarixHub.onFailedToSendTimelineMessage: " + msg);
    }

    public void onSystemPopup(string msg)
    {
        LCon.Log("CylarixHub.onSystemPopup: " + msg);
    }

    public void onInviteByIMessage(string msg)
    {
        LCon.Log("CylarixHub.onInviteByIMessage: " + msg);
    }

    public void onFailedToInviteByIMessage(string msg)
    {
        LCon.Log("CylarixHub.onFailedToInviteByIMessage: " + msg);
    }

    public void onQueryInvitedUserReward(string msg)
    {
        LCon.Log("CylarixHub.onQueryInvitedUserReward: " + msg);
    }

    public void onFailedToSendInvitationMessage(string msg)
    {
        LCon.Log("CylarixHub.onFailedToSendInvitationMessage: " + msg);
    }

    public void onFailedGetCountryList(string msg)
    {
        LCon.Log("CylarixHub.onFailedGetCountryList: " + msg);
        // The failure path leaves MccCountryCode and IpCountryCode untouched.
        hub.SetGetCountryListCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg));
    }

    public void onGetCountryList(string msg)
    {
        LCon.Log("CylarixHub.onGetCountryList: " + msg);
        // The countries the hub found for the device: by its mobile network and by its address.
        GameManager.Account.MccCountryCode = Field(msg, "mccCountryCode");
        // Either code is an empty string when the payload lacks it. Both are stored before the hub
        // gets the success result.
        GameManager.Account.IpCountryCode = Field(msg, "ipCountryCode");
        hub.SetGetCountryListCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg));
    }

    public void onFailedSetShardId(string msg)
    {
        LCon.Log("CylarixHub.onFailedSetShardId: " + msg);
        // As with the other paired callbacks, the result comes from which callback fired, and the
        // status code is passed on unchecked.
        hub.SetShardIdCallbackResult(CylarixHubMain.CylarixAPIResult.FAILED, StatusCode(msg), Message(msg));
    }

    public void onSetShardId(string msg)
    {
        LCon.Log("CylarixHub.onSetShardId: " + msg);
        hub.SetShardIdCallbackResult(CylarixHubMain.CylarixAPIResult.SUCCESS, StatusCode(msg), Message(msg));
    }

    public void onAndroidPushMessage(string msg)
    {
        // Push messages on either platform are only logged here.
        LCon.Log("CylarixHub.onAndroidPushMessage: " + msg);
    }

    public void onGetRecommendCodeFromSMSMMS(string msg)
    {
        LCon.Log("CylarixHub.onGetRecommendCodeFromSMSMMS: " + msg);
    }

    public void onFailedToGetRecommendCodeFromSMSMMS(string msg)
    {
        LCon.Log("CylarixHub.onFailedToGetRecommendCodeFromSMSMMS: " + msg);
    }

    public void onReconnectRequired(string msg)
    {
        // A reconnect request is only logged. Nothing here starts a reconnect or tells the hub.
        LCon.Log("CylarixHub.onReconnectRequired: " + msg);
    }

    public void onIOSPushMessage(string msg)
    {
        LCon.Log("CylarixHub.onIOSPushMessage: " + msg);
    }
}
