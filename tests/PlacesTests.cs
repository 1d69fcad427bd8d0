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

    static Vector3 Center { get { return new Vector3(WidgetManager.Instance.GetWidth() / 2, WidgetManager.Instance.GetHeight() / 2); } }

    [Fact]
    public void PropsArePlacedFromStorage()
    {
        Town.Enter(server, 5101, "Placer");
        var data = DataManager.Instance;
        Assert.Equal(2, data.GetMyAvatar().GetUnusedArtifactItemCount(30001));

        // The field-deco menu lists the props in storage.
        UIManager.Instance.ChangeState(new UIStatePlaceOutdoorReady());
        Town.RunFrames(3);
        var menu = WidgetManager.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
        Assert.NotNull(menu.FindSlot(30001));
        Assert.NotNull(menu.FindSlot(30002));

        // A slot dragged up starts placing its prop; OK places it.
        UIManager.Instance.ChangeState(new UIStatePlaceOutdoor(30001, IdentifierType.FieldDeco, Center, 0, 0, 0));
        Town.RunFrames(3);
        ((UIStatePlaceOutdoor)UIManager.Instance.GetUIStateBase()).OkPlace();
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(30001) == 1));
    }
}
