/*
 * Configures and starts the BuglyAgent crash reporter once, on Awake, tagging reports with the
 * game version and the account's user ID, then destroys this component while leaving its
 * GameObject in place.
 */
using UnityEngine;

public class BuglyAdapter : MonoBehaviour
{	
	void Awake ()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.ConfigDefault(null, GameConfig.GetVersionForBugly(), GameManager.Account.UserID.ToString(), 0L);
        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError);
        BuglyAgent.ConfigAutoQuitApplication(false);
        BuglyAgent.RegisterLogCallback(null);

        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();

        LCon.Log("Bugly Initialized");
        GameObject.Destroy(this);
    }
}
