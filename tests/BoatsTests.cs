using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The delivery pot's boats, from the town as the player reaches it.</summary>
public class BoatsTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public BoatsTests(LoginServer fixture) { server = fixture.Server; }

    static WidgetManager Widgets { get { return ManagerBase<WidgetManager>.Instance; } }
    static MyAvatarData Me { get { return ManagerBase<DataManager>.Instance.GetMyAvatar(); } }
    static System.Collections.Generic.Dictionary<int, BoatData> Boats { get { return ManagerBase<DataManager>.Instance.GetBoatList(); } }

    /// <summary>The player's tap on the town's delivery pot.</summary>
    static DragonBoatWidget TapPot()
    {
        var pot = GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot.gameObject;
        Finger.TapOn(pot, () => Widgets.GetWidget<DragonBoatWidget>("DragonBoat Widget") is DragonBoatWidget w && w.IsExpanded());
        return Widgets.GetWidget<DragonBoatWidget>("DragonBoat Widget");
    }

    /// <summary>A box of a boat at the pier shipped from its action menu (or what else the menu's button offers).</summary>
    static void Ship(DragonBoatWidget widget, DragonBoat boat, int box, string menu = "Action", string button = "Ship")
    {
        var slot = boat.transform.Find("Exist/Boat-Send/ItemGrid/" + box).gameObject;
        // The boat takes no tap while it sails in.
        Assert.True(Town.RunFrames(() =>
        {
            JobTap.On(slot.transform);
            return widget.transform.Find("Child/" + menu).gameObject.activeSelf;
        }));
        JobTap.On(widget, "Child/" + menu + "/Child/" + button);
    }

    [Fact]
    public void BoatsAreBuiltLoadedAndBringTheirRewards()
    {
        Town.Enter(server, 20101, "Skipper");
        // The pot asks for the first boat as the town comes up; its dragon arrives at the pot.
        Assert.True(Town.RunFrames(() => Boats.Count == 1 && Boats[1].BoxList.Count == 2));
        var pot = GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot;
        Assert.True(pot.unbroken.Find("Dragon1").gameObject.activeSelf);

        var widget = TapPot();
        var first = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        var second = widget.dragonBoatList[1].GetComponent<DragonBoat>();
        // The second boat is built from its empty slot.
        Assert.True(second.transform.Find("Empty").gameObject.activeSelf);
        JobTap.On(second, "Empty/Button-Build");
        Assert.True(Town.RunFrames(() => Boats.Count == 2 && second.transform.Find("Exist/Boat-Send").gameObject.activeInHierarchy));

        // The first boat's two boxes are shipped: the goods leave the barn and the boat sails off, back with its rewards.
        Ship(widget, first, 1);
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].BoxState == BoatBoxState.Closed));
        // A shipped box tells when the boat delivers (its trading time).
        JobTap.On(first, "Exist/Boat-Send/ItemGrid/1");
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<TooltipMessage>("Tooltip Message") is TooltipMessage t && t.IsExpanded()));
        Assert.Equal("Delivers in 30 minutes", Widgets.GetWidget<TooltipMessage>("Tooltip Message").transform.Find("Child/Message").GetComponent<UILabel>().text);
        Ship(widget, first, 2);
        Assert.True(Town.RunFrames(() => Boats[1].BoatState == BoatState.SupplyDone && first.transform.Find("Exist/Boat-Receive").gameObject.activeInHierarchy));
        Assert.Equal(5 - 2, Me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(5 - 3, Me.StuffStorage.FindItemByRefID(29102));

        // Under way: the countdown runs, and calling the boat back now takes the crystals of its time left (up to 30
        // minutes: 5).
        var skip = first.transform.Find("RemainTime/Button-Skip");
        Assert.True(Town.RunFrames(() => skip.gameObject.activeInHierarchy && skip.Find("Qty").GetComponent<UILabel>().text == "5"));
        int crystals = Me.Money.Crystal;
        EventDelegate.Execute(skip.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Boats[1].RewardAt <= NetworkManager.Instance.Now && Me.Money.Crystal == crystals - 5));
        Assert.True(Town.RunFrames(() => !first.transform.Find("RemainTime").gameObject.activeSelf));

        // Back at the pot, the player opens the boats again: the first one waits with its rewards (those that boats bring
        // are listed too), which go to the barn; the boat comes back with new boxes.
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => !widget.IsExpanded() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        widget = TapPot();
        first = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        second = widget.dragonBoatList[1].GetComponent<DragonBoat>();
        JobTap.On(widget, "Child/ShowReward");
        var rewards = widget.rewardView.GetComponent<DragonBoatRewardWidget>();
        Assert.True(Town.RunFrames(() => rewards.IsExpanded()));
        Assert.Equal(new[] { 21001, 21002 }, rewards.uiGrid.ViewCells.Select(c => ((DragonBoatRewardSlot)c).data.RefID));
        JobTap.On(rewards, "Child/Close");
        Assert.True(Town.RunFrames(() => first.transform.Find("Button-Reward").gameObject.activeSelf));
        int planks = Me.StuffStorage.FindItemByRefID(21002);
        JobTap.On(first, "Button-Reward");
        Assert.True(Town.RunFrames(() => Boats[1].BoatState == BoatState.Supplying && Me.StuffStorage.FindItemByRefID(21002) == planks + 1));
        Assert.True(Town.RunFrames(() => first.transform.Find("Exist/Boat-Send").gameObject.activeInHierarchy));

        // The second boat's second box asks for three big parcels, and two are left: the crystals are asked for them.
        int supplies = server.Received<BoatBoxSupplyReq>().Length;
        Ship(widget, second, 2);
        Assert.True(Town.RunFrames(() => Widgets.IsWidgetActive("CrystalPayment Widget")));
        Town.RunFrames(10);
        Assert.Equal(supplies, server.Received<BoatBoxSupplyReq>().Length);
        Assert.Equal(BoatBoxState.Opened, Boats[2].BoxList[1].BoxState);
    }

    [Fact]
    public void ABoatsRewardThatDoesNotFitTheBarnKeepsItsButton()
    {
        // The barn holds one place more than is left once the boat's goods (2 and 3) leave it: the boat's two rewards
        // do not fit.
        var player = server.AddPlayer(20103, "Crowded");
        player.Avatar.Barn.BarnCapacity = (short)(player.Avatar.Barn.BarnItemList.Sum(i => i.BarnItemCount) - 5 + 1);
        Town.Login(20103);
        Town.Ready();
        Assert.True(Town.RunFrames(() => Boats.Count == 1));
        var widget = TapPot();
        var first = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        Ship(widget, first, 1);
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].BoxState == BoatBoxState.Closed));
        Ship(widget, first, 2);
        Assert.True(Town.RunFrames(() => Boats[1].BoatState == BoatState.SupplyDone));
        var skip = first.transform.Find("RemainTime/Button-Skip");
        Assert.True(Town.RunFrames(() => skip.gameObject.activeInHierarchy));
        EventDelegate.Execute(skip.GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Boats[1].RewardAt <= NetworkManager.Instance.Now));
        // Back at the pot, the boat waits with its rewards.
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => !widget.IsExpanded() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        widget = TapPot();
        first = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        Assert.True(Town.RunFrames(() => first.transform.Find("Button-Reward").gameObject.activeSelf));

        // Its reward tapped: Storage Full shows, nothing is collected, and the button stays for a later tap.
        JobTap.On(first, "Button-Reward");
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<StorageFullWidget>("Storage Full Widget") is StorageFullWidget w && w.IsExpanded()));
        Town.RunFrames(10);
        Assert.Equal(BoatState.SupplyDone, Boats[1].BoatState);
        Assert.True(first.transform.Find("Button-Reward").gameObject.activeSelf);
    }

    [Fact]
    public void BoatsComeBackWithTheLogin()
    {
        Town.Enter(server, 20102, "Harbour");
        Assert.True(Town.RunFrames(() => Boats.Count == 1));
        var widget = TapPot();
        Ship(widget, widget.dragonBoatList[0].GetComponent<DragonBoat>(), 1);
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].BoxState == BoatBoxState.Closed));
        JobTap.On(widget, "Child/Close");

        // Logged in again, the town's boat is the one it had, its first box shipped (no new boat is asked for), and its
        // dragon waits at the pot.
        Town.Login(20102);
        Town.Ready();
        Assert.Single(Boats);
        Assert.Equal(new[] { BoatBoxState.Closed, BoatBoxState.Opened }, Boats[1].BoxList.Select(b => b.BoxState));
        var pot = GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot;
        Assert.True(Town.RunFrames(() => pot.unbroken.Find("Dragon1").gameObject.activeSelf));
        Assert.False(pot.unbroken.Find("Dragon2").gameObject.activeSelf);
    }

    [Fact]
    public void AVisitorFillsTheBoxThatAsksForHelp()
    {
        // The owner's first box asks for help.
        Town.Enter(server, 20202, "Owner");
        Assert.True(Town.RunFrames(() => Boats.Count == 1));
        var widget = TapPot();
        var boat = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        Ship(widget, boat, 1, "Action", "Help");
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].HelpState == BoatBoxHelpState.NeedHelp && boat.transform.Find("Exist/Boat-Send/ItemGrid/1/Item/Help").gameObject.activeSelf));
        JobTap.On(widget, "Child/Close");

        // A visitor of the town fills it from the help menu with the visitor's goods, paid their help coin; the box that
        // asks for no help is the owner's alone.
        Town.Enter(server, 20201, "Helper");
        int coin = Me.Money.Coin;
        Town.Visit(server, 20202);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 20202 && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        widget = TapPot();
        boat = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        JobTap.On(boat, "Exist/Boat-Send/ItemGrid/2");
        Assert.Contains(Resources.FindObjectsOfTypeAll<FloatingMessage>(), m => m.GetComponentInChildren<UILabel>().text == "Only the town's owner fills this box");
        Assert.False(widget.transform.Find("Child/HelpAction").gameObject.activeSelf);
        Ship(widget, boat, 1, "HelpAction");
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].HelperId == 20201 && Me.Money.Coin == coin + 2 * 5));
        Assert.Equal(5 - 2, Me.StuffStorage.FindItemByRefID(29101));

        // Back in the town, the owner closes the box the helper filled.
        Town.Login(20202);
        Town.Ready();
        widget = TapPot();
        boat = widget.dragonBoatList[0].GetComponent<DragonBoat>();
        Assert.True(boat.transform.Find("Exist/Boat-Send/ItemGrid/1/Item/Helper").gameObject.activeSelf);
        // (once the boat is in: it takes no tap while it sails in)
        Town.RunFrames(5);
        JobTap.On(boat, "Exist/Boat-Send/ItemGrid/1");
        Assert.True(Town.RunFrames(() => Boats[1].BoxList[0].BoxState == BoatBoxState.Closed));
        Assert.Equal(5, Me.StuffStorage.FindItemByRefID(29101));

        // The owner's tap on the closed box shows its helper's profile.
        JobTap.On(boat, "Exist/Boat-Send/ItemGrid/1");
        Assert.True(Town.RunFrames(() => Widgets.GetWidget<SocialInfoWidget>("SocialInfo Widget") is SocialInfoWidget w && w.IsExpanded()
            && w.transform.Find("Child/BaseInfo/Name").GetComponent<UILabel>().text == "Helper"));
    }
}
