using System;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The businesses' jobs, from the start into the town and on to each job's result: the road shop's trade,
/// buying from another town's road shop and adverts; the beauty shop and its upgrade; the display shops.</summary>
public class BusinessesTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public BusinessesTests(LoginServer fixture) { server = fixture.Server; }

    static T Widget<T>(string name) where T : WidgetBase
    {
        return ManagerBase<WidgetManager>.Instance.GetWidget<T>(name);
    }

    /// <summary>The tap on the town's road shop: the RoadShop Widget of the town the player is in.</summary>
    static RoadShopWidget TapRoadShop()
    {
        var shop = GameManager.Scene.Ground.GetComponent<Ground>().roadShop;
        var action = new RoadShopActionSelect();
        Assert.Equal(ActionState.RunAsDefault, action.UpdateTarget(new InputTarget { target = shop.gameObject, identity = shop.GetComponent<Identity>() }));
        action.Run();
        Assert.True(Town.RunFrames(() => Widget<RoadShopWidget>("RoadShop Widget") is RoadShopWidget w && w.IsExpanded()));
        return Widget<RoadShopWidget>("RoadShop Widget");
    }

    static RoadShopSlot Slot(RoadShopWidget widget, short slotNo)
    {
        return widget.uiGrid.transform.Find(slotNo.ToString("D3")).GetComponent<RoadShopSlot>();
    }

    [Fact]
    public void AnotherTownsRoadShopSellsTwoItemsAndAPriceAboveTheCoinsAsksForCrystals()
    {
        // The seller puts up three items of the barn in the road shop: two for a few coins, one above a buyer's coins.
        Town.Enter(server, 19101, "Grocer");
        foreach (var (slotNo, stuffRef, price) in new[] { ((short)1, 20219, 10), ((short)2, 20220, 20), ((short)3, 20219, 9000) })
            NetworkHelper.SendRoadShopItemSell(slotNo, stuffRef, price, 1, RoadShopItemAdvertState.None);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.Count == 3));

        // The buyer visits the seller's town and taps its road shop.
        Town.Enter(server, 19102, "Shopper");
        SceneHelper.LeaveTown(19101);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19101 && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        var widget = TapRoadShop();
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        foreach (var (slotNo, stuffRef, price) in new[] { ((short)1, 20219, 10), ((short)2, 20220, 20) })
        {
            int coins = me.Money.Coin, stock = me.StuffStorage.FindItemByRefID(stuffRef);
            var slot = Slot(widget, slotNo);
            Assert.True(slot.buyButton.activeSelf);
            slot.OnClickBuy();
            Assert.True(Town.RunFrames(() => me.StuffStorage.FindItemByRefID(stuffRef) == stock + 1 && me.Money.Coin == coins - price));
            Assert.Equal(RoadShopItemState.SoldOut, ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.First(i => i.SlotNo == slotNo).SellingState);
            Assert.True(Slot(widget, slotNo).soldOut.activeSelf);
        }
        Assert.All(server.PlayerOf(19101).Town.RoadShop.RoadShopItemList.Where(i => i.SlotNo < 3), i => Assert.Equal(19102, i.BuyerId));

        // Too few coins for the third: the crystal payment prompt instead of the purchase.
        Slot(widget, 3).OnClickBuy();
        Assert.True(Town.RunFrames(() => Widget<CrystalPaymentWidget>("CrystalPayment Widget") is CrystalPaymentWidget w && w.gameObject.activeInHierarchy));
        Assert.Equal(RoadShopItemState.Selling, server.PlayerOf(19101).Town.RoadShop.RoadShopItemList.First(i => i.SlotNo == 3).SellingState);
    }

    /// <summary>A tap on a slot of the player's own road shop: the RoadShopItem Widget of its item.</summary>
    static RoadShopItemWidget TapSlot(RoadShopWidget widget, short slotNo)
    {
        Slot(widget, slotNo).OnClickSlot();
        Assert.True(Town.RunFrames(() => Widget<RoadShopItemWidget>("RoadShopItem Widget") is RoadShopItemWidget w && w.IsExpanded()));
        return Widget<RoadShopItemWidget>("RoadShopItem Widget");
    }

    [Fact]
    public void TwoItemsOnSaleAreAdvertisedOneAfterItsCoolTimeIsSkipped()
    {
        Town.Enter(server, 19103, "Crier");
        foreach (var (slotNo, stuffRef) in new[] { ((short)1, 20219), ((short)2, 20220) })
            NetworkHelper.SendRoadShopItemSell(slotNo, stuffRef, 10, 1, RoadShopItemAdvertState.None);
        var shop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
        Assert.True(Town.RunFrames(() => shop.RoadShopItemList.Count == 2));
        var widget = TapRoadShop();

        // The first item is advertised: its slot shows the advert, and the next advert waits for the cool time.
        var item = TapSlot(widget, 1);
        Assert.True(item.transform.Find("Child/Sell/AD/Text").gameObject.activeSelf);
        item.OnClickOk();
        Assert.True(Town.RunFrames(() => shop.RoadShopItemList.First(i => i.SlotNo == 1).AdvertState == RoadShopItemAdvertState.Advert));
        Assert.True(Slot(widget, 1).transform.Find("Child/SALE/Ad").gameObject.activeSelf);
        Assert.True(shop.CanAdvertAt > NetworkManager.Instance.Now);
        item.OnClickClose();
        Town.RunFrames(10);

        // The second waits out the cool time: the widget shows it and its crystals; skipping it pays them and advertises.
        item = TapSlot(widget, 2);
        Assert.True(item.transform.Find("Child/Sell/ADTime").gameObject.activeSelf);
        Assert.False(item.transform.Find("Child/Sell/AD").gameObject.activeSelf);
        int crystals = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal;
        item.OnClickAdCoolTimeSkip();
        Assert.True(Town.RunFrames(() => shop.RoadShopItemList.First(i => i.SlotNo == 2).AdvertState == RoadShopItemAdvertState.Advert));
        Assert.Equal(crystals - BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal), ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal);
        Assert.True(Slot(widget, 2).transform.Find("Child/SALE/Ad").gameObject.activeSelf);
        Assert.All(server.PlayerOf(19103).Town.RoadShop.RoadShopItemList, i => Assert.Equal(RoadShopItemAdvertState.Advert, i.AdvertState));
    }
}
