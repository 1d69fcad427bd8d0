using UnityEngine;

/// <summary>
/// Calls into the device: the clipboard and the system share sheet, through the native bridge
/// class. Outside a device the calls are only logged.
/// </summary>
public static class TNativeCalls
{
	const string bridgeClassName = "com.selvashub.unity.NativeCalls";

	static void CallBridge(string method, params object[] args)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("TNativeCalls." + method + " is not available on " + Application.platform);
			return;
		}
		using (AndroidJavaClass bridge = new AndroidJavaClass(bridgeClassName))
			bridge.CallStatic(method, args);
	}

	public static void CopyToClipboard(string text)
	{
		CallBridge("copyToClipboard", text);
	}

	public static void ShareMessage(string message)
	{
		CallBridge("shareMessage", message);
	}

	public static void SharePhoto(string imagePath, string message)
	{
		CallBridge("sharePhoto", imagePath, message);
	}
}
