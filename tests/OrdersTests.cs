using System;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The orders, quests and progress jobs, each from the town as the player reaches it.</summary>
public class OrdersTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public OrdersTests(LoginServer fixture) { server = fixture.Server; }

    static UIManager UI { get { return ManagerBase<UIManager>.Instance; } }
    static WidgetManager Widgets { get { return ManagerBase<WidgetManager>.Instance; } }
    static MyAvatarData Me { get { return ManagerBase<DataManager>.Instance.GetMyAvatar(); } }

    static T Open<T>(string widget) where T : MonoBehaviour
    {
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<T>(widget) != null && Widgets.IsWidgetActive(widget)));
        return Widgets.GetWidget<T>(widget);
    }

    [Fact]
    public void AchievementRewardsAreCollected()
    {
        Town.Enter(server, 5201, "Ada");
        int coin = Me.Money.Coin;
        UI.ChangeState(new UIStateGUIView("Achieve Widget", GUIViewOption.Default, null));
        var widget = Open<AchieveWidget>("Achieve Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));

        // Each group's slot collects its reward: the group is complete and its money arrives.
        foreach (var group in new[] { "001", "002" })
            widget.slotGrid.transform.Find(group).GetComponent<AchieveSlot>().OnClickGetItem();
        Assert.True(Town.RunFrames(() => Me.Achievements.All(a => a.State == AchievementState.Complete)));
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 150));
    }
}
