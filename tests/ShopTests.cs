using Xunit;

// The shops buy through CylarixHubMain and the store of the native hub; without a payment the
// store refuses, and the hub's login steps pass for a guest.
public class ShopTests
{
    [Fact]
    public void PurchaseIsRefusedWhileUnpaid()
    {
        bool useHub = GameConfig.Build.UseCylarixHub;
        GameConfig.Build.UseCylarixHub = true;
        try
        {
            CylarixHubMain hub = CylarixHubMain.Instance;
            hub.InitIAB(new[] { "diamond_01" });

            // The shops' call: the transaction opens, and the store's refusal closes it at once,
            // with nothing sent to the server.
            hub.PurchaseProduct("diamond_01", 1234);
            Assert.False(hub.InProgressIAP());
        }
        finally
        {
            GameConfig.Build.UseCylarixHub = useHub;
        }
    }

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
