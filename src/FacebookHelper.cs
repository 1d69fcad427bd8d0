using System;
using System.Collections.Generic;
using Facebook.Unity;
using QuavaRix;

/// <summary>
/// The game's side of the Facebook SDK: init, login and logout, the game friends list sent to the
/// town server, and invites. A login links the Facebook id to the account on the server.
/// </summary>
public static class FacebookHelper
{
    private static readonly string[] readPermissions = { "public_profile", "user_friends" };

    public static void FBInit()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() => LCon.Log("[Facebook] initialized, logged in: {0}", FB.IsLoggedIn));
        }
    }

    public static bool IsInit()
    {
        return FB.IsInitialized;
    }

    public static bool IsLoggedIn()
    {
        return FB.IsInitialized && FB.IsLoggedIn;
    }

    /// <summary>
    /// The Facebook user id, or 0 when nobody is logged in.
    /// </summary>
    public static long GetUserId()
    {
        long id = 0;
        if (IsLoggedIn())
        {
            long.TryParse(AccessToken.CurrentAccessToken.UserId, out id);
        }
        return id;
    }

    public static void FBLogin()
    {
        FB.LogInWithReadPermissions(readPermissions, result =>
        {
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error) || !IsLoggedIn())
            {
                LCon.Log("[Facebook] login failed: {0}", result.Error);
                return;
            }
            NetworkHelper.SendFacebookAccountRegister(GetUserId());
            UpdateGUI();
        });
    }

    public static void FBLogout()
    {
        if (IsLoggedIn())
        {
            FB.LogOut();
        }
        UpdateGUI();
    }

    /// <summary>
    /// Reads the friends who play the game and sends their ids to the town server, unless the list
    /// is the one the server already has.
    /// </summary>
    public static void FBGameFriendList()
    {
        FB.API("/me/friends?fields=id", HttpMethod.GET, result =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                LCon.Log("[Facebook] friends failed: {0}", result.Error);
                return;
            }
            List<long> ids = new List<long>();
            object data;
            if (result.ResultDictionary.TryGetValue("data", out data) && data is List<object>)
            {
                foreach (object friend in (List<object>)data)
                {
                    Dictionary<string, object> fields = friend as Dictionary<string, object>;
                    long id;
                    if (fields != null && fields.ContainsKey("id") && long.TryParse(fields["id"].ToString(), out id))
                    {
                        ids.Add(id);
                    }
                }
            }
            long checksum = FacebookFriendListChecksumCalc.CalcChecksum(ids);
            if (checksum != ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendListChecksum)
            {
                NetworkHelper.SendFacebookFriendListUpdate(checksum, ids);
            }
        });
    }

    public static void FriendInvite(string url)
    {
        FB.ShareLink(new Uri(url), callback: result => LCon.Log("[Facebook] invite: {0}", result.Error));
    }

    /// <summary>
    /// Shows the Facebook state on the widgets that display it, where they are open.
    /// </summary>
    public static void UpdateGUI()
    {
        FriendWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FriendWidget>("Friend Widget");
        if (widget != null)
        {
            widget.UpdateFBStatus();
        }
    }
}
