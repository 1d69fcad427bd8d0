using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The jobs of gacha, bingo and random boxes, the wardrobe and profile, the shops, ads and coupons, from the town.</summary>
public class ShopsTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public ShopsTests(LoginServer fixture) { server = fixture.Server; }

    static MyAvatarData Me { get { return ManagerBase<DataManager>.Instance.GetMyAvatar(); } }

    static T Widget<T>(string id) where T : WidgetBase
    {
        return ManagerBase<WidgetManager>.Instance.GetWidget<T>(id);
    }

    /// <summary>The player's tap on a town object of a type, as the target action of that type takes it.</summary>
    static void Tap(TargetActionBase action, IdentifierType type)
    {
        var target = new GameObject("Target");
        var identity = target.AddComponent<Identity>();
        identity.instanceID.idType = type;
        action.UpdateTarget(new InputTarget { target = target, identity = identity });
        action.Run();
    }

    [Fact]
    public void GachaPicksTwoBoxesThenSendsToTheTicketShop()
    {
        Town.Enter(server, 5101, "Gacha");
        Tap(new GachaActionSelect(), IdentifierType.Gacha);

        // The board comes on open; three tickets pay the first pick (one) and the second (two).
        Assert.True(Town.RunFrames(() => Widget<GachaWidget>("Gacha Widget") is GachaWidget w && w.IsExpanded() && Me.Gacha != null && w.transform.Find("Panel/Left/BtnStart").gameObject.activeSelf));
        var gacha = Widget<GachaWidget>("Gacha Widget");
        int coin = Me.Money.Coin;
        for (int pick = 1; pick <= 2; pick++)
        {
            gacha.OnClickStart();
            Assert.False(gacha.transform.Find("Panel/Close").gameObject.activeSelf);
            Assert.True(Town.RunFrames(() => !gacha.IsRunning()));
            Assert.Equal(pick, Me.Gacha.PickCount);
        }
        Assert.Equal(2, Me.Gacha.BoxList.Count(b => b.BoxState == GachaBoxState.Opened));
        Assert.Equal(0, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Gacha, null));
        Assert.Equal(coin + 50, Me.Money.Coin);

        // No ticket for the third: the ticket shop opens instead of a spin.
        gacha.OnClickStart();
        Assert.True(Town.RunFrames(() => Widget<TicketShopWidget>("Ticket Shop Widget") is TicketShopWidget shop && shop.IsExpanded()));
        Assert.Equal(2, Widget<TicketShopWidget>("Ticket Shop Widget").slotGrid.transform.childCount);
        Assert.Equal(2, Me.Gacha.PickCount);
    }
}
