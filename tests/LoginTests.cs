using System;
using System.Net;
using System.Net.Sockets;
using QuavaRix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The stand-in server on a free port, with the settings pointed at it, and the scenes of the start. One
/// server serves every test class, so that the client of one class is not cut off when the next begins.</summary>
public class LoginServer
{
    static readonly GameServer shared = Start();

    public GameServer Server { get { return shared; } }

    public LoginServer()
    {
        GameConfig.Distribution.entryMetaUrl = shared.EntryMetaUrl;
        Scenes.Register();
    }

    static GameServer Start()
    {
        var server = new GameServer();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        return server;
    }
}

public class LoginTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public LoginTests(LoginServer fixture) { server = fixture.Server; }

    static bool RunFrames(Func<bool> until)
    {
        return PlayerLoop.RunUntil(until, TimeSpan.FromSeconds(60));
    }

    [Fact]
    public void KnownPlayerReachesTheTown()
    {
        server.AddPlayer(4242, "Mina");
        int loadsFinished = server.Received<TownLoadFinishedReq>().Length;
        CylarixHubPlugin.SetShardId("4242"); // the hub account of a player who has played before
        Town.ToTitle();

        // Entry meta, entry point, DS auth (the known player's town), assets, tables, town booking, TS auth.
        Assert.True(RunFrames(() => NetworkManager.Instance.GetAuthContext() is AuthCtxStart ctx && ctx.TownID == 4242
            && NetworkManager.Instance.GetConnectionState(TSocketType.TS) == ConnectionState.Connected
            && NetworkManager.Instance.Now.Year > 2000));
        Assert.Equal(4242, GameManager.Account.UserID);

        // Town login visit: the avatar's data is applied and the town configured.
        Assert.True(RunFrames(() => GameManager.IsTownConfigured()));
        Assert.Equal("Mina", ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname);

        // ConfigureTownJob runs to its end: the town-load-finished request, the fade-in, the basic UI state and its HUD.
        Assert.True(RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            && ManagerBase<DataManager>.Instance.townLoadFinished));
        Assert.Equal(loadsFinished + 1, server.Received<TownLoadFinishedReq>().Length);
        Assert.True(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Main HUD Widget"));
        Assert.NotNull(ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"));
    }

    [Fact]
    public void BannedAccountStopsAtDispatchAuth()
    {
        DSAccountAuthAck answered = null;
        server.AnswerNext<DSAccountAuthReq>(req => answered = new DSAccountAuthAck { Result = DSAccountAuthResult.BannedAccount });
        Town.ToTitle();

        // The code's error path releases the auth session and closes the dispatch server.
        Assert.True(RunFrames(() => answered != null && NetworkManager.Instance.GetAuthContext() == null));
        Assert.Equal(ConnectionState.Disconnected, NetworkManager.Instance.GetConnectionState(TSocketType.DS));
        Assert.NotEqual(ConnectionState.Connected, NetworkManager.Instance.GetConnectionState(TSocketType.TS));
    }

    [Fact]
    public void NewPlayerRegistersInTheAvatarSceneAndReachesTheTown()
    {
        CylarixHubPlugin.SetShardId("0"); // a hub account that has never played
        Town.ToTitle();

        // DS auth finds no town: the avatar scene opens; the player picks the female avatar, and OK registers it.
        Assert.True(RunFrames(() => UnityEngine.Object.FindObjectOfType<AvatarMaker>() != null && SceneManager.GetActiveScene().name == "AvatarScene"));
        var maker = UnityEngine.Object.FindObjectOfType<AvatarMaker>();
        PlayerLoop.RunFrame();
        EventDelegate.Execute(maker.transform.Find("Gender/Female").GetComponent<UIButton>().onClick);
        Assert.True(maker.transform.Find("Gender/Female/Checked").gameObject.activeSelf);
        int registers = server.Received<AvatarRegisterReq>().Length;
        var ok = maker.transform.Find("OK");
        EventDelegate.Execute(ok.GetComponent<UIButton>().onClick);
        // The button waits for the answer with its spinner in its label's place.
        Assert.True(ok.Find("Wait").gameObject.activeSelf);

        Assert.True(RunFrames(() => GameManager.IsTownConfigured()));
        Assert.Equal(QuavaRix.Blueprint.Gender.Female, server.Received<AvatarRegisterReq>()[registers].Gender);
        Assert.StartsWith("Player", ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname);
    }
}
