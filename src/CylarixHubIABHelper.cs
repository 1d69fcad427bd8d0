/*
 * Gives game code static android and iOS entry points that pass store purchase requests straight
 * to CylarixHubPluginAndroid. A scene object receives the store's string replies through its on*
 * methods and hands each one to the matching CylarixHubMain.Instance method. IABInit and
 * requestProductData send the name in IABCallbackMethod to the plugin, so setIABCallbackMethod has
 * to run before them to take effect. queryInventory and queryInventoryEx share one plugin call
 * that a bool tells apart, and the query and purchase reply pairs pass a matching bool on to
 * CylarixHubMain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Singleton that forwards purchase calls to the native plugin and routes store replies to
/// CylarixHubMain.
/// </summary>
public class CylarixHubIABHelper : MonoBehaviour
{
	/// <summary>
	/// Defaults to the name of the GameObject that Instance creates; changing it does not rename
	/// that object.
	/// </summary>
	private static string IABCallbackMethod = "CylarixHubIABHelper";

	private static CylarixHubIABHelper instance;
	
	public static void setIABCallbackMethod(string methodName) {
		// Null, empty and one-character names are ignored, and the previous value is kept.
		if (methodName != null && methodName.Length > 1) {
			IABCallbackMethod = methodName;
		}
	}

	public static CylarixHubIABHelper Instance {
		get {
			if(instance == null) {
				// Looks in the scene first, so a helper already placed there is reused rather than
				// a second one being created.
				instance = FindObjectOfType(typeof(CylarixHubIABHelper)) as CylarixHubIABHelper;
				
				if(instance == null) {
					GameObject go = new GameObject("CylarixHubIABHelper");
					instance = go.AddComponent(typeof(CylarixHubIABHelper)) as CylarixHubIABHelper;
				}
			}
			return instance;
		}
	}
	
	public static class android {
		public static void IABEnableLogging(bool enable) {
			CylarixHubPluginAndroid.IABEnableLogging(enable);
		}
		public static void IABInit(string base64PublicKey, bool isTest) {
			// Reads IABCallbackMethod at call time; a change made afterwards is only passed on by
			// a later IABInit or requestProductData call.
			CylarixHubPluginAndroid.IABInit(IABCallbackMethod, base64PublicKey, isTest);
		}
		
		public static void unbindService() {
			CylarixHubPluginAndroid.unbindService();
		}
		
		public static bool areSubscriptionsSupported() {
			return CylarixHubPluginAndroid.areSubscriptionsSupported();
		}
		
		public static void queryInventory(string[] skus) {
			// false selects the plain query; queryInventoryEx sends true through the same plugin
			// call.
			CylarixHubPluginAndroid.queryInventory(skus, false);
		}

		public static void queryInventoryEx(string[] skus) {
			CylarixHubPluginAndroid.queryInventory(skus, true);
		}
		
		public static void queryInventoryForPendingList(string[] skus) {
			CylarixHubPluginAndroid.queryInventoryForPendingList(skus);
		}
		
		public static void purchaseProduct(string sku) {
			CylarixHubPluginAndroid.purchaseProduct(sku);
		}
		
		public static void purchaseProduct(string sku, string developerPayload) {
			CylarixHubPluginAndroid.purchaseProduct(sku, developerPayload);
		}

		public static void purchaseProductEx(string marketProductId, string gameProductId, string developerPayload) {
			CylarixHubPluginAndroid.purchaseProductEx(marketProductId, gameProductId, developerPayload);
		}
		
		public static void consumeProduct(string sku, bool isPaidItem) {
			CylarixHubPluginAndroid.consumeProduct(sku, isPaidItem);
		}

		public static void consumeProducts(List<GoogleProductItem> productlist) {
			CylarixHubPluginAndroid.consumeProducts(productlist);
		}
		
		[Obsolete("consumeProduct(string) is deprecated, please use consumeProduct(string , bool) instead.")]
		public static void consumeProduct(string sku) {
			CylarixHubPluginAndroid.consumeProduct(sku, true);
		}

		[Obsolete("consumeProducts(string[]) is deprecated, please use consumeProducts(List<GoogleProductItem>) instead.")]
		public static void consumeProducts(string[] skus) {
			CylarixHubPluginAndroid.consumeProducts(skus);
		}
	}
	
	public static class iOS {
		/// <summary>
		/// The iOS entry points also go through CylarixHubPluginAndroid; this one passes the
		/// current IABCallbackMethod along with the identifiers.
		/// </summary>
		public static void requestProductData(string[] productIdentifiers, bool isTest) {
			CylarixHubPluginAndroid.requestProductData(productIdentifiers, isTest, IABCallbackMethod);
		}
		
		public static void purchaseProduct(string productIdentifier, int quantity) {
			CylarixHubPluginAndroid.purchaseProductItem(productIdentifier, quantity);
		}

		public static void purchaseProductEx(string marketProductId, string gameProductId, int quantity) {
			CylarixHubPluginAndroid.purchaseProductItemEx(marketProductId, gameProductId, quantity);
		}

		//for payload
		public static void purchaseProductEx2(string marketProductId, string gameProductId, string payload, int quantity) {
			CylarixHubPluginAndroid.purchaseProductItemEx2(marketProductId, gameProductId, payload, quantity);
		}

		[Obsolete("finishPendingTransactions() is deprecated, please use finishPendingTransactionsEx() instead.")]
		public static void finishPendingTransactions() {
			CylarixHubPluginAndroid.finishPendingTransactions();
		}
		
		public static void finishPendingTransactionsEx() {
			CylarixHubPluginAndroid.finishPendingTransactionsEx();
		}

		public static void finishPendingTransactionsEx_v2() {
			CylarixHubPluginAndroid.finishPendingTransactionsEx_v2();
		}
		
		public static void finishPendingTransaction(string transactionIdentifier) {
			CylarixHubPluginAndroid.finishPendingTransaction(transactionIdentifier);
		}

		/// <summary>
		/// isPaidItem defaults to true, so a one-argument call treats the transaction as paid.
		/// </summary>
		public static void finishTransaction(string transactionIdentifier, bool isPaidItem=true) {
			CylarixHubPluginAndroid.finishTransaction(transactionIdentifier, isPaidItem);
		}
	}
	
	void Awake()
	{
		print("CylarixAPICallbackMgr | Awake() ");
		// Keeps the reply receiver across scene loads.
		DontDestroyOnLoad(this);
	}

    public void Init()
    {
	}
	
	public void onProductData(string msg) {
		// Each reply method forwards msg unchanged, and this class reads nothing from it.
		CylarixHubMain.Instance.onProductData(msg);
	}
	
	public void onFailedToProductData(string msg) {
		CylarixHubMain.Instance.onFailedToProductData(msg);
	}
	
	public void onPurchaseProductItem(string msg) {
		CylarixHubMain.Instance.onPurchaseProductItem(msg);
	}

	public void onFinishPendingTransactionsEx(string msg) {
		CylarixHubMain.Instance.onFinishPendingTransactionsEx(msg);
	}
	
	public void onFailedToPurchaseProductItem(string msg) {
		CylarixHubMain.Instance.onFailedToPurchaseProductItem(msg);
	}

	public void onIABInit(string msg) {
		CylarixHubMain.Instance.onIABInit(msg);
	}

	public void onFailedToIABInit(string msg) {
		CylarixHubMain.Instance.onFailedToIABInit(msg);
	}
	
	public void onQueryInventory(string msg) {
		// The flag tells CylarixHubMain which query form produced the reply, matching the flag
		// sent in queryInventory or queryInventoryEx.
		CylarixHubMain.Instance.onQueryInventory(msg, false);
	}

	public void onQueryInventoryEx(string msg) {
		CylarixHubMain.Instance.onQueryInventory(msg, true);
	}
	
	public void onFailedToQueryInventory(string msg) {
		CylarixHubMain.Instance.onFailedToQueryInventory(msg);
	}

	public void onFailedToQueryInventoryEx(string msg) {
		CylarixHubMain.Instance.onFailedToQueryInventoryEx(msg);
	}
	
	public void onPurchaseProduct(string msg) {
		// false marks the plain purchase reply, and onPurchaseProductEx passes true, mirroring the
		// query pair above.
		CylarixHubMain.Instance.onPurchaseProduct(msg, false);
	}

	public void onPurchaseProductEx(string msg) {
		CylarixHubMain.Instance.onPurchaseProduct(msg, true);
	}

	public void onFailedToPurchaseProductEx(string msg) {
		CylarixHubMain.Instance.onFailedToPurchaseProductEx(msg);
	}
	
	public void onConsumeProduct(string msg) {
		CylarixHubMain.Instance.onConsumeProduct(msg);
	}
	
	public void onFailedToConsumeProduct(string msg) {
		CylarixHubMain.Instance.onFailedToConsumeProduct(msg);
	}

	public void onConsumeProducts(string msg) {
		CylarixHubMain.Instance.onConsumeProducts(msg);
	}
}
