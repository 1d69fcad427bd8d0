// Stand-in for the hub's native Android side (the Java class "com.selvashub.unity.CylarixHubBridge": sign-in,
// push, store billing) and for the Google Play services bridge, reached through the engine's AndroidJavaClass.
// A plain sign-in service: every step succeeds for one guest whose hub id stays the same for the run, Google
// sign-in links no account, and the store takes no payment: every purchase is answered unpaid, unless a test's own
// call sets PaidForTest. Results go back as the native side sends them: to the named object's method, with JSON.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace CylarixHubNative
{
    public static class CylarixHubBridge
    {
        const string Country = "US";

        /// <summary>Only a test sets this: the store then answers a purchase as paid.</summary>
        public static bool PaidForTest;

        static readonly string guestId = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode()).ToString();
        static string listener = "CylarixAPICallbackMgr";
        static string storeListener = "CylarixHubIABHelper";
        static string shardId = string.Empty;
        static bool loggedIn;
        static bool pushEnabled = true;
        static double lastPushId;
        static int lastOrder;

        [ModuleInitializer]
        internal static void Register()
        {
            AndroidJavaObject.RegisterStandIn("com.selvashub.unity.CylarixHubBridge", Answer);
            AndroidJavaObject.RegisterStandIn("com.selvashub.unity.CylarixHubGoogleBridge", (method, args) => method == "getGoogleAccountId" ? string.Empty : null);
        }

        static object Answer(string method, object[] args)
        {
            switch (method)
            {
                case "initialize": listener = (string)args[0]; Send(listener, "onInitialize", Ok()); return null;
                case "login":
                    loggedIn = true;
                    Send(listener, "onLogin", Ok("userId", guestId, "shardId", shardId));
                    return null;
                case "logout": loggedIn = false; Send(listener, "onLogout", Ok()); return null;
                case "checkClientVersion": Send(listener, "onCheckClientVersion", Ok()); return null;
                case "checkLoginPopup": Send(listener, "onCheckLoginPopup", Ok()); return null;
                case "getCountryList": Send(listener, "onGetCountryList", Ok("mccCountryCode", Country, "ipCountryCode", Country)); return null;
                case "setShardId": shardId = (string)args[0]; Send(listener, "onSetShardId", Ok()); return null;
                // The guest signs in to no Google account: the sign-in ends with none linked.
                case "signInGooglePlayGame": Send(listener, "onSuccessExternalLogin", Ok("externalId", string.Empty)); return null;
                case "checkExternalAccountStatus": Send(listener, "onCheckExternalAccountStatus", Ok()); return null;
                case "registerExternalAccount": Send(listener, "onRegisterExternalAccount", Refused("No external account can be linked")); return null;
                case "isLoggedIn":
                case "hasToken": return loggedIn;
                case "getAccessToken": return loggedIn ? "guest-" + guestId : string.Empty;
                case "isConnectGooglePlayGames": return false;
                case "getLanguage": return "en";
                case "getCountry":
                case "getMCCCode":
                case "getDeviceCountry": return Country;
                case "getGuestNickName": return "Guest";
                case "isPushEnabled": return pushEnabled;
                case "setPushEnabled": pushEnabled = (bool)args[0]; return null;
                case "setLocalPush": return ++lastPushId;
                case "getGroupPushOnOff": return true;
                case "getIsBlockNightPush": return false;

                // Store billing
                case "IABInit": storeListener = (string)args[0]; Send(storeListener, "onIABInit", "{}"); return null;
                case "queryInventory":
                    Send(storeListener, (bool)args[1] ? "onQueryInventoryEx" : "onQueryInventory", Inventory((string)args[0]));
                    return null;
                case "purchaseProduct": Purchase((string)args[0], args.Length > 1 ? (string)args[1] : string.Empty, false); return null;
                case "purchaseProductEx": Purchase((string)args[0], (string)args[2], true); return null;
                case "consumeProduct": Send(storeListener, "onConsumeProduct", "{}"); return null;
                default: return null;
            }
        }

        /// <summary>The store's inventory: each queried product that the store sells (a Payment row's Google code) with its
        /// price (the row's price in dollars); no purchase left unconsumed.</summary>
        static string Inventory(string skus)
        {
            var skuinfo = new List<object>();
            foreach (var sku in (skus ?? string.Empty).Split(new[] { "skuSpliteString" }, StringSplitOptions.RemoveEmptyEntries))
                foreach (var payment in BlueprintStorage.Instance.Tables.Payment.Records.Values)
                    if (payment.GoogleProductCode == sku)
                    {
                        skuinfo.Add(new Dictionary<string, object> { { "productId", sku }, { "price", "$" + payment.AdbrixPrice.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) } });
                        break;
                    }
            var result = new Dictionary<string, object> { { "skuinfo", skuinfo }, { "purchase", new List<object>() } };
            return MiniJSON.Json.Serialize(new Dictionary<string, object> { { "result", result } });
        }

        static void Purchase(string productId, string payload, bool isEx)
        {
            if (!PaidForTest)
            {
                Send(storeListener, isEx ? "onFailedToPurchaseProductEx" : "onFailedToPurchaseProduct", Refused("The purchase was not paid"));
                return;
            }
            lastOrder++;
            var purchase = new Dictionary<string, object>
            {
                { "orderId", "order-" + lastOrder }, { "productId", productId }, { "packageName", Application.identifier },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0L },
                { "developerPayload", payload }, { "originalDeveloperPayload", payload }, { "purchaseToken", "token-" + lastOrder },
                { "itemType", "inapp" }, { "signature", string.Empty }, { "marketType", "GooglePlay" },
                { "originalJson", "{}" }, { "originalJsonEx", "{}" },
            };
            var result = new Dictionary<string, object> { { "purchase", purchase } };
            Send(storeListener, isEx ? "onPurchaseProductEx" : "onPurchaseProduct", MiniJSON.Json.Serialize(new Dictionary<string, object> { { "result", result } }));
        }

        static string Ok(params string[] fields)
        {
            var json = new Dictionary<string, object> { { "statusCode", 0L }, { "message", string.Empty } };
            for (int i = 0; i + 1 < fields.Length; i += 2)
                json[fields[i]] = fields[i + 1];
            return MiniJSON.Json.Serialize(json);
        }

        static string Refused(string message)
        {
            return MiniJSON.Json.Serialize(new Dictionary<string, object> { { "statusCode", 1L }, { "message", message } });
        }

        /// <summary>
        /// The answer is delivered at once, inside the call that asked for it, so the receiver's
        /// method runs before that call returns. A message sent from native Android code through
        /// UnitySendMessage is instead queued and reaches the named object later, on the main
        /// thread.
        /// </summary>
        static void Send(string objectName, string method, string json)
        {
            GameObject receiver = GameObject.Find(objectName);
            if (receiver != null)
                receiver.SendMessage(method, json);
            else
                Debug.LogWarning("[hub stand-in] no object " + objectName + " for " + method);
        }
    }
}
