/*
 * Forwards achievement and account calls to a Java class on Android through Unity's
 * AndroidJavaClass, passing the arguments as an object array. Every static method goes through one
 * lazily created, cached class handle. The component keeps itself alive across scene loads.
 */
using UnityEngine;

public class GooglePlayServiceHelper : MonoBehaviour
{
	private static AndroidJavaClass cylarixHubGoogleBridge = null;

	private static AndroidJavaClass CylarixHubGoogleBridge
	{
		get
		{
			// Creates the Java class handle on first use and reuses it afterwards, so the class
			// lookup happens only once while the static field holds it.
			if (GooglePlayServiceHelper.cylarixHubGoogleBridge == null)
			{
				GooglePlayServiceHelper.cylarixHubGoogleBridge = new AndroidJavaClass("com.selvashub.unity.CylarixHubGoogleBridge");
			}
			return GooglePlayServiceHelper.cylarixHubGoogleBridge;
		}
	}

	private void Awake()
	{
		MonoBehaviour.print("GooglePlayServiceHelper | Awake() ");
		Object.DontDestroyOnLoad(this);
	}

	public static string GetGoogleAccountId()
	{
		// Returns the string produced by the Java method, and the call waits for that method to
		// finish.
		return GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic<string>("getGoogleAccountId", new object[0]);
	}

	public static void AchieveMentsIncrement(string id, int numSteps)
	{
		GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic("GooglePlayGameAchieveMentsIncrement", new object[]
		{
			id,
			numSteps
		});
	}

	public static void AchieveMentsReveal(string id)
	{
		GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic("GooglePlayGameAchieveMentsReveal", new object[]
		{
			id
		});
	}

	public static void AchieveMentsSetSteps(string id, int numSteps)
	{
		GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic("GooglePlayGameAchieveMentsSetSteps", new object[]
		{
			id,
			numSteps
		});
	}

	public static void AchieveMentsUnlock(string id)
	{
		GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic("GooglePlayGameAchieveMentsUnlock", new object[]
		{
			id
		});
	}

	public static void ShowAchieveMents()
	{
		GooglePlayServiceHelper.CylarixHubGoogleBridge.CallStatic("ShowGooglePlayGameAchieveMents", new object[]
		{
			10000
		});
	}
}
