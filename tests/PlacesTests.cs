using System;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Xunit;

/// <summary>The places jobs: props placed, moved and stored; land opened; building on a site; the house upgraded; the interior.</summary>
public class PlacesTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public PlacesTests(LoginServer fixture) { server = fixture.Server; }

    /// <summary>Into the town, until its basic state and HUD are up.</summary>
    GameServer.Player Enter(long avatarId, string nickname)
    {
        var player = Town.Enter(server, avatarId, nickname);
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && DataManager.Instance.townLoadFinished));
        return player;
    }

    static Vector3 Center { get { return new Vector3(WidgetManager.Instance.GetWidth() / 2, WidgetManager.Instance.GetHeight() / 2); } }

    [Fact]
    public void PropsArePlacedFromStorage()
    {
        Enter(5101, "Placer");
        var data = DataManager.Instance;
        Assert.Equal(2, data.GetMyAvatar().GetUnusedArtifactItemCount(30001));

        // A slot dragged up starts placing its prop; OK places it.
        UIManager.Instance.ChangeState(new UIStatePlaceOutdoor(30001, IdentifierType.FieldDeco, Center, 0, 0, 0));
        Town.RunFrames(3);
        ((UIStatePlaceOutdoor)UIManager.Instance.GetUIStateBase()).OkPlace();
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(30001) == 1));
    }
}
