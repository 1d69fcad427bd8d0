using Xunit;

// The hub's login steps, as CylarixHubMain takes them: a failure keeps its reason, and a guest's steps pass.
public class ShopTests
{
    [Fact]
    public void HubStepsPassAfterALoginFailureThatKeptItsReason()
    {
        // The listener that CylarixHubMain.Initialize puts on top of the native callbacks.
        CylarixHubMain hub = CylarixHubMain.Instance;
        CylarixAPICallbackMgr.Instance.PushListener(new CylarixAPIListener(hub));
        try
        {
            // A blocked sign-in reported by the hub reaches the login step with its own code.
            hub.Login();
            CylarixAPICallbackMgr.Instance.onFailedToLogin("{\"statusCode\":5103,\"message\":\"blocked\"}");
            Assert.Equal(SystemResultCode.CylarixHub_Login_BlockedSignIn, hub.GetResult().resultCode);

            // The guest's next login and the country step pass.
            hub.Login();
            Assert.Equal(SystemResultCode.Success, hub.GetResult().resultCode);
            hub.GetCountryList();
            Assert.Equal(SystemResultCode.Success, hub.GetResult().resultCode);
            Assert.False(string.IsNullOrEmpty(GameManager.Account.MccCountryCode));
        }
        finally
        {
            CylarixAPICallbackMgr.Instance.PopListener();
        }
    }
}
