using System;
using System.IO;
using System.Linq;
using Nettention.Proud;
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
        Finger.TapOn(GameManager.Scene.Ground.GetComponent<Ground>().roadShop.gameObject);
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
        // The seller's road shop holds three items of the barn: two for a few coins, one above a buyer's coins.
        server.AddPlayer(19101, "Grocer").Town.RoadShop.RoadShopItemList.AddRange(new[] {
            new RoadShopItem { SlotNo = 1, StuffRef = 20219, Count = 1, Price = 10, SellingState = RoadShopItemState.Selling, Nickname = "Grocer" },
            new RoadShopItem { SlotNo = 2, StuffRef = 20220, Count = 1, Price = 20, SellingState = RoadShopItemState.Selling, Nickname = "Grocer" },
            new RoadShopItem { SlotNo = 3, StuffRef = 20219, Count = 1, Price = 9000, SellingState = RoadShopItemState.Selling, Nickname = "Grocer" } });

        // The buyer visits the seller's town and taps its road shop.
        Town.Enter(server, 19102, "Shopper");
        Town.Visit(server, 19101);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19101 && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        var widget = TapRoadShop();
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        foreach (var (slotNo, stuffRef, price) in new[] { ((short)1, 20219, 10), ((short)2, 20220, 20) })
        {
            int coins = me.Money.Coin, stock = me.StuffStorage.FindItemByRefID(stuffRef);
            var slot = Slot(widget, slotNo);
            Assert.True(slot.buyButton.activeSelf);
            JobTap.On(slot.buyButton.transform);
            Assert.True(Town.RunFrames(() => me.StuffStorage.FindItemByRefID(stuffRef) == stock + 1 && me.Money.Coin == coins - price));
            Assert.Equal(RoadShopItemState.SoldOut, ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.First(i => i.SlotNo == slotNo).SellingState);
            Assert.True(Slot(widget, slotNo).soldOut.activeSelf);
        }
        Assert.All(server.PlayerOf(19101).Town.RoadShop.RoadShopItemList.Where(i => i.SlotNo < 3), i => Assert.Equal(19102, i.BuyerId));

        // Too few coins for the third: the crystal payment prompt instead of the purchase.
        JobTap.On(Slot(widget, 3).buyButton.transform);
        Assert.True(Town.RunFrames(() => Widget<CrystalPaymentWidget>("CrystalPayment Widget") is CrystalPaymentWidget w && w.gameObject.activeInHierarchy));
        Assert.Equal(RoadShopItemState.Selling, server.PlayerOf(19101).Town.RoadShop.RoadShopItemList.First(i => i.SlotNo == 3).SellingState);
    }

    /// <summary>A tap on a slot of the player's own road shop: the RoadShopItem Widget of its item.</summary>
    static RoadShopItemWidget TapSlot(RoadShopWidget widget, short slotNo)
    {
        JobTap.On(Slot(widget, slotNo), "Child/Frame");
        Assert.True(Town.RunFrames(() => Widget<RoadShopItemWidget>("RoadShopItem Widget") is RoadShopItemWidget w && w.IsExpanded()));
        return Widget<RoadShopItemWidget>("RoadShopItem Widget");
    }

    /// <summary>The player puts up an item of the barn in a free slot of the own road shop: the slot's tap, the barn's tab,
    /// the item's cell, the price raised by a hold on its Plus (three steps; the release steps no more) and a tap (one
    /// step), the advert (ticked at first) unticked, and OK.</summary>
    static void PutUp(RoadShopWidget widget, short slotNo, int stuffRef)
    {
        JobTap.On(Slot(widget, slotNo), "Child/Frame");
        Assert.True(Town.RunFrames(() => Widget<RoadShopSellWidget>("RoadShopSell Widget") is RoadShopSellWidget w && w.IsExpanded()));
        var sell = Widget<RoadShopSellWidget>("RoadShopSell Widget");
        JobTap.On(sell.tabs.Find("1"));
        JobTap.On(sell.uiGrid.GetComponentsInChildren<SellbyNpcSlot>().First(c => c.seletedRefId == stuffRef).transform);
        var price = sell.rightChildView.Find("Coin/Label").GetComponent<LongKeyTarget>();
        int start = price.GetCurrentValue();
        JobTap.Hold(sell.rightChildView.Find("Coin/Plus"), () => price.GetCurrentValue() == start + 3);
        Assert.Equal(start + 3, price.GetCurrentValue());
        JobTap.On(sell.rightChildView.Find("Coin/Plus"));
        Assert.Equal(start + 4, price.GetCurrentValue());
        JobTap.On(sell.rightChildView.Find("AD"));
        JobTap.On(sell.rightChildView.Find("OK"));
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.Any(i => i.SlotNo == slotNo) && !widget.isLock));
        Assert.Equal(start + 4, ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.First(i => i.SlotNo == slotNo).Price);
    }

    [Fact]
    public void TwoItemsOnSaleAreAdvertisedOneAfterItsCoolTimeIsSkippedAndTheAdvertPaperLeadsToThem()
    {
        Town.Enter(server, 19103, "Crier");
        var widget = TapRoadShop();
        foreach (var (slotNo, stuffRef) in new[] { ((short)1, 20219), ((short)2, 20220) })
            PutUp(widget, slotNo, stuffRef);
        var shop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
        Assert.Equal(2, shop.RoadShopItemList.Count);

        // The first item is advertised: its slot shows the advert, and the next advert waits for the cool time.
        var item = TapSlot(widget, 1);
        Assert.True(item.transform.Find("Child/Sell/AD/Text").gameObject.activeSelf);
        JobTap.On(item, "Child/Sell/AD");
        Assert.True(Town.RunFrames(() => shop.RoadShopItemList.First(i => i.SlotNo == 1).AdvertState == RoadShopItemAdvertState.Advert));
        Assert.True(Slot(widget, 1).transform.Find("Child/SALE/Ad").gameObject.activeSelf);
        Assert.True(shop.CanAdvertAt > NetworkManager.Instance.Now);
        JobTap.On(item, "Child/Close");
        Town.RunFrames(10);

        // The second waits out the cool time: the widget shows it and its crystals; skipping it pays them and advertises.
        item = TapSlot(widget, 2);
        Assert.True(item.transform.Find("Child/Sell/ADTime").gameObject.activeSelf);
        Assert.False(item.transform.Find("Child/Sell/AD").gameObject.activeSelf);
        int crystals = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal;
        JobTap.On(item, "Child/Sell/ADTime");
        Assert.True(Town.RunFrames(() => shop.RoadShopItemList.First(i => i.SlotNo == 2).AdvertState == RoadShopItemAdvertState.Advert));
        Assert.Equal(crystals - BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal), ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal);
        Assert.True(Slot(widget, 2).transform.Find("Child/SALE/Ad").gameObject.activeSelf);
        Assert.All(server.PlayerOf(19103).Town.RoadShop.RoadShopItemList, i => Assert.Equal(RoadShopItemAdvertState.Advert, i.AdvertState));

        // The back key closes the item's widget and keeps the road shop under it; the next press passes the closed sell
        // and item widgets (their roots stay) and closes the shop.
        TBackNavigation.OnPressBackKey();
        Assert.True(Town.RunFrames(() => !item.IsExpanded()));
        Assert.True(widget.IsExpanded());
        TBackNavigation.OnPressBackKey();
        Assert.True(Town.RunFrames(() => !widget.IsExpanded()));

        // Another player's post box: the advert paper shows both items with their seller, whose town it visits.
        Town.Enter(server, 19106, "Reader");
        var box = GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().postBox;
        Finger.TapOn(box);
        Assert.True(Town.RunFrames(() => Widget<AdPaperWidget>("AdPaper Widget") is AdPaperWidget w && w.IsExpanded() && w.pages.Count > 0));
        var ads = Widget<AdPaperWidget>("AdPaper Widget").pages.SelectMany(p => p.adList).Where(a => a != null).Select(a => a.adProduct).ToList();
        Assert.Equal(new[] { 20219, 20220 }, ads.Where(a => a.SellerId == 19103).Select(a => a.StuffRef).OrderBy(r => r));
        var slot = Widget<AdPaperWidget>("AdPaper Widget").GetComponentsInChildren<AdItemSlot>().First(a => a.transform.Find("On/Seller/Name").GetComponent<UILabel>().text == "Crier");
        JobTap.On(slot, "On/Visit");
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19103 && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
    }

    /// <summary>A visitor's client in the player's town, as the ProudNet client of another device: it logs in to the town
    /// server, joins the town's P2P group and spawns there (the route the game relays, RMI id 1002).</summary>
    class Visitor : RmiProxy, IDisposable
    {
        readonly NetClient net = new NetClient();
        readonly HostID group;

        public Visitor(GameServer server, long avatarId, long townId, string nickname)
        {
            group = GameServer.GroupOf(townId);
            bool joined = false;
            net.AttachProxy(this);
            net.JoinServerCompleteHandler = (info, reply) => joined = info.errorType == ErrorType.Ok;
            net.Connect(new NetConnectionParam { serverIP = "127.0.0.1", serverPort = (ushort)server.TsPort });
            Assert.True(Town.RunFrames(() => { net.FrameMove(); return joined; }));
            Send(new TSAccountAuthReq { AvatarId = avatarId });
            Send(new AvatarTownLoginVisitReq { TownId = townId });
            Assert.True(Town.RunFrames(() => Pump() && ManagerBase<DataManager>.Instance.GetPeerLocations().Count == 1));
            var spawn = new PositionSpawnRoute { ActorId = avatarId, Broadcast = true, CurPos = new Vector2f { X = 8, Y = 8 },
                PeerInfo = new PeerInfo { Nickname = nickname, Outfit = new AvatarOutfit(), LevelPoint = 1 } };
            var ms = new MemoryStream();
            ProtocolSerializerFactory.Create().Serialize(ms, spawn);
            var msg = new Message();
            msg.Write(1002);
            Marshaler.Write(msg, new ByteArray(ms.ToArray(), (int)ms.Length));
            RmiSend(new[] { group }, new RmiContext { enableLoopback = false }, msg, "", (RmiID)1002);
        }

        void Send(ReqBase req)
        {
            var ms = new MemoryStream();
            new BinaryWriter(ms).Write(MessageHash.ToId(req.GetType()));
            ProtocolSerializerFactory.Create().Serialize(ms, req);
            net.SendUserMessage(HostID.HostID_Server, RmiContext.ReliableSend, new ByteArray(ms.ToArray(), (int)ms.Length));
        }

        public override RmiID[] GetRmiIDList() { return new RmiID[0]; }

        public bool Pump() { net.FrameMove(); return true; }

        public void Dispose() { net.Dispose(); }
    }

    [Fact]
    public void TwoTradesAreOfferedToAVisitorAndNoneWithoutAnItem()
    {
        Town.Enter(server, 19104, "Trader");
        server.AddPlayer(19105, "Guest");
        using (var visitor = new Visitor(server, 19105, 19104, "Guest"))
        {
            AvatarData guest = null;
            Assert.True(Town.RunFrames(() => visitor.Pump() && ManagerBase<AvatarManager>.Instance.TryGetAvatar(19105, out guest) && guest.Character != null));
            var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
            var shop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;

            foreach (var (slotNo, give, take) in new[] { ((short)1, 20219, 20220), ((short)2, 20220, 20219) })
            {
                // The tap on the visitor offers a trade: the Trade Widget for the first free slot of the road shop.
                Finger.TapAction(Finger.TapObject(guest.Character.gameObject), ActionButtonID.AvatarTrade);
                Assert.True(Town.RunFrames(() => visitor.Pump() && Widget<TradeWidget>("Trade Widget") is TradeWidget w && w.IsExpanded() && w.slotNo == slotNo));
                var trade = Widget<TradeWidget>("Trade Widget");
                JobTap.On(trade.tabs.Find("1"));
                if (slotNo == 1)
                {
                    // Nothing chosen yet: OK is off, nothing is offered and the widget stays open.
                    Assert.False(trade.rightChildView.Find("Ok").GetComponent<UIButton>().isEnabled);
                    Town.RunFrames(5);
                    Assert.True(trade.IsExpanded());
                    Assert.Empty(shop.RoadShopItemList);
                }
                int stock = me.StuffStorage.FindItemByRefID(give);
                // The item given, from the barn; then the item taken, from the tables' items.
                JobTap.On(trade.uiGrid.GetComponentsInChildren<SellbyNpcSlot>().First(c => c.seletedRefId == give).transform);
                JobTap.On(trade.rightChildView.Find("Buy"));
                JobTap.On(trade.uiGrid.GetComponentsInChildren<SellbyNpcSlot>().First(c => c.seletedRefId == take).transform);
                // Back on the item given, its count stops at the stock held (not the item taken's 10), and comes back to 1.
                JobTap.On(trade.rightChildView.Find("Sell"));
                var sell = trade.rightChildView.Find("Sell/Item");
                for (int i = 0; i <= stock; i++) JobTap.On(sell.Find("Plus"));
                Assert.Equal(stock.ToString(), sell.Find("Count").GetComponent<UILabel>().text);
                for (int i = 1; i < stock; i++) JobTap.On(sell.Find("Minus"));
                JobTap.On(trade.rightChildView.Find("Ok"));
                Assert.True(Town.RunFrames(() => visitor.Pump() && shop.RoadShopItemList.Any(i => i.SlotNo == slotNo)));
                var item = shop.RoadShopItemList.First(i => i.SlotNo == slotNo);
                Assert.Equal((give, (short)1, 19105L, take, (short)1), (item.StuffRef, item.Count, item.TraderId, item.TradeItemRef, item.TradeItemCount));
                Assert.True(Town.RunFrames(() => visitor.Pump() && me.StuffStorage.FindItemByRefID(give) == stock - 1));
            }
            Assert.Equal(2, server.PlayerOf(19104).Town.RoadShop.RoadShopItemList.Count(i => i.TraderId == 19105));

            // The road shop shows the trades by the visitor's name. The camera stays on the visitor (a selection looks at its
            // object, and the trade leaves it there), close, the player's avatar at the screen's edge: the player drags the
            // town to bring the avatar back to the middle and walks towards the shop, the camera following again.
            var shopAt = GameManager.Scene.Ground.GetComponent<Ground>().roadShop.transform.position;
            Finger.Pan(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().transform.position);
            Finger.WalkNear(shopAt, 5f);
            var widget = TapRoadShop();
            Assert.True(Slot(widget, 1).tradeView.activeSelf);
            Assert.Equal("Guest", Slot(widget, 1).tradeView.transform.Find("Label").GetComponent<UILabel>().text);
        }

        // The visitor, in the trader's town, accepts the first trade by its Accept: the item given for the item taken.
        Town.Login(19105);
        Town.Ready();
        Town.Visit(server, 19104);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19104 && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        var guestBarn = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        int given = guestBarn.FindItemByRefID(20219), taken = guestBarn.FindItemByRefID(20220);
        JobTap.On(Slot(TapRoadShop(), 1).buyButton.transform);
        Assert.True(Town.RunFrames(() => Widget<RoadShopItemWidget>("RoadShopItem Widget") is RoadShopItemWidget w && w.IsExpanded()));
        JobTap.On(Widget<RoadShopItemWidget>("RoadShopItem Widget"), "Child/Trade/Accept");
        Assert.True(Town.RunFrames(() => guestBarn.FindItemByRefID(20219) == given + 1 && guestBarn.FindItemByRefID(20220) == taken - 1));
        Assert.Equal((RoadShopItemState.SoldOut, 19105L), server.PlayerOf(19104).Town.RoadShop.RoadShopItemList.Where(i => i.SlotNo == 1).Select(i => (i.SellingState, i.BuyerId)).First());

        // The trader, back in the own town, collects it by the slot's tap: the item taken comes into the trader's barn.
        Town.Login(19104);
        Town.Ready();
        var barn = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        int got = barn.FindItemByRefID(20220);
        JobTap.On(Slot(TapRoadShop(), 1), "Child/Frame");
        Assert.True(Town.RunFrames(() => barn.FindItemByRefID(20220) == got + 1 && !ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.Any(i => i.SlotNo == 1)));
    }

    static ActionState Offered(ITargetAction action, GameObject target)
    {
        return action.UpdateTarget(new InputTarget { target = target, identity = target.GetComponent<Identity>() });
    }

    [Fact]
    public void TheBrokenBeautyShopIsOpenedIntoItsNextGradeAndATapCompletesIt()
    {
        Town.Enter(server, 19201, "Stylist");
        var data = ManagerBase<DataManager>.Instance.GetBuilding<BeautyShopData>();
        var shop = ManagerBase<BuildingManager>.Instance.FindBeautyShopController().GetGameObject();
        Assert.True(data.BeautyShopRef.Dummy);

        // The broken shop's menu offers its repair, not an upgrade: the Building Open Widget of the next grade, and its build.
        var menu = Finger.TapObject(shop);
        Assert.Null(menu.GetButton(ActionButtonID.BuildingUpgrade));
        Finger.TapAction(menu, ActionButtonID.BuildingRepair);
        Assert.True(Town.RunFrames(() => Widget<BuildingOpenWidget>("Building Open Widget") is BuildingOpenWidget w && w.IsExpanded()));
        var open = Widget<BuildingOpenWidget>("Building Open Widget");
        Assert.Equal("Beauty shop", open.transform.Find("Child/Info/Name").GetComponent<UILabel>().text);
        Assert.True(open.transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton);
        JobTap.On(open, "Child/Button");
        Assert.True(Town.RunFrames(() => data.BeautyShopRef.ID == 2 && data.BuildingState == BeautyShopState.WAIT_FOR_BUILD && !data.IsLocked()));

        // While it waits to be completed its tap (its default action) completes it: no upgrade is offered (an action
        // offered would open the menu instead).
        shop = ManagerBase<BuildingManager>.Instance.FindBeautyShopController().GetGameObject();
        Assert.True(Town.RunFrames(() => data.BuildAt < ManagerBase<NetworkManager>.Instance.Now));
        Finger.TapOn(shop);
        Assert.True(Town.RunFrames(() => data.BuildingState == BeautyShopState.Normal && !data.IsLocked()));
        Assert.Equal(BeautyShopState.Normal, server.PlayerOf(19201).Town.BeautyShop.State);

        // Complete, its menu offers the entry and an upgrade (a third grade is in the table); the player closes it (the
        // back key).
        menu = Finger.TapObject(ManagerBase<BuildingManager>.Instance.FindBeautyShopController().GetGameObject());
        Assert.All(new[] { ActionButtonID.BuildingEnter, ActionButtonID.BuildingUpgrade },
            a => Assert.True(menu.GetButton(a) is Transform b && b.gameObject.activeSelf && b.GetComponent<TButtonEnabler>().enableButton, a + " not on"));
        TBackNavigation.OnPressBackKey();
        Assert.True(Town.RunFrames(() => !menu.IsExpanded() && ManagerBase<UIManager>.Instance.GetSelectedTarget() == null));

        // The broken furniture shop's next grade asks level 10: a player up to level 5 (the town dragged back to her, the
        // view left on the beauty shop) gets its level lock over the shop.
        Finger.Pan(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().transform.position);
        Finger.TapOn(BrokenShop(), () => Widget<LevelLockWidget>("LevelLock Widget") is LevelLockWidget w && w.IsExpanded());
        var locked = Widget<LevelLockWidget>("LevelLock Widget").transform;
        Assert.Same(BrokenShop().transform, locked.GetComponent<TFollowObject>().target);
        Assert.Equal("Opens at level 10", locked.Find("Child/Top/Text").GetComponent<UILabel>().text);
        Assert.Equal("Grand furniture shop", locked.Find("Child/Bottom/Name").GetComponent<UILabel>().text);
    }

    static GameObject BrokenShop()
    {
        return ManagerBase<BuildingManager>.Instance.FindController(new InstanceID(IdentifierType.Shop, 3)).GetGameObject();
    }

    /// <summary>The tap on the hair designer in the beauty shop: the Beauty Shop Widget opens.</summary>
    static BeautyShopWidget Makeover(NPC designer)
    {
        Finger.TapOn(designer.gameObject, () => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.BeautyShop
            && Widget<BeautyShopWidget>("Beauty Shop Widget") is BeautyShopWidget w && w.IsExpanded());
        return Widget<BeautyShopWidget>("Beauty Shop Widget");
    }

    /// <summary>The player has got up from the makeover chair.</summary>
    static bool Stood()
    {
        return ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE;
    }

    /// <summary>The slot of a grid of the Beauty Shop Widget ("0/View/Item": the hairs), by its number.</summary>
    static GameObject BeautySlot(BeautyShopWidget widget, string grid, int index)
    {
        return widget.uiTable.transform.Find(grid + "/Panel/Grids/" + index.ToString("D2")).gameObject;
    }

    [Fact]
    public void TheHairDesignerGivesANewHairAndANewFaceAndAHairAboveTheCrystalsIsNotAsked()
    {
        // The player opened the beauty shop before, and wears a hair and a face of the designer's.
        var player = server.AddPlayer(19202, "Curly");
        player.Town.BeautyShop.BeautyShopRef = 2;
        player.Outfit.HairRef = 10301;
        player.Outfit.FaceRef = 10311;
        player.Avatar.OutfitBeautyBoughtList = new System.Collections.Generic.List<int> { 10301, 10311 };
        Town.Login(19202);
        Town.Ready();
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        // Its door: the player walks in, and the hair designer stands in the shop.
        Finger.TapAction(Finger.TapObject(ManagerBase<BuildingManager>.Instance.FindBeautyShopController().GetGameObject()), ActionButtonID.BuildingEnter);
        NPC designer = null;
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.BeautyShopInterior
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && (designer = ManagerBase<NPCManager>.Instance.GetNPC(1371)) != null && designer.gameObject.activeInHierarchy));
        // The camera takes up the room a frame after the scene change ends (the player camera: PlayerCamera.Update).
        Town.RunFrames(5);

        // A new hair, for its crystals: the player sits in the makeover chair (the hair's preview then plays the change of
        // parts, after which the player no longer waits seated: the chair stays taken until the shop is entered anew).
        var widget = Makeover(designer);
        Assert.True(Town.RunFrames(() => ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetCurrentCharacterState() == E_CHARACTER_STATE.BEAUTY_WAIT));
        int crystals = me.Money.Crystal, hearts = me.Money.Heart;
        JobTap.On(BeautySlot(widget, "0/View/Item", 1).transform.Find("BG"));
        Assert.Equal("5", widget.transform.Find("Child/Price/Crystal/Label").GetComponent<UILabel>().text);
        // A price in crystals asks the tap twice: the first shows the crystal confirm over the button, the second
        // confirms (TDoubleClickButton).
        JobTap.On(widget, "Child/Submit");
        JobTap.On(widget.transform.Find("Child/Submit").GetComponentInChildren<CrystalUseConfirmWidget>(), "Child/Msg");
        Assert.True(Town.RunFrames(() => me.Appearence.Outfit[QuavaRix.Blueprint.Socket.Hair].ID == 10302 && me.OutfitBeautyBoughtList.Contains(10302) && me.Money.Crystal == crystals - 5));
        Assert.Equal(hearts, me.Money.Heart);
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Beauty Shop Widget") && Stood()));

        // A new face, for its hearts, the new hair kept.
        widget = Makeover(designer);
        JobTap.On(widget, "Child/Tabs/1");
        JobTap.On(BeautySlot(widget, "1/View/Item", 1).transform.Find("BG"));
        Assert.Equal("10", widget.transform.Find("Child/Price/Heart/Label").GetComponent<UILabel>().text);
        JobTap.On(widget, "Child/Submit");
        Assert.True(Town.RunFrames(() => me.Appearence.Outfit[QuavaRix.Blueprint.Socket.Face].ID == 10312 && me.Money.Heart == hearts - 10));
        Assert.Equal(10302, me.Appearence.Outfit[QuavaRix.Blueprint.Socket.Hair].ID);
        Assert.Equal((10302, 10312), (player.Outfit.HairRef, player.Outfit.FaceRef));
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Beauty Shop Widget") && Stood()));

        // A hair above the player's crystals: its price shows red, the button is off (the player closes the widget), and
        // the makeover asks nothing.
        widget = Makeover(designer);
        JobTap.On(BeautySlot(widget, "0/View/Item", 2).transform.Find("BG"));
        Assert.Equal(UnityEngine.Color.red, widget.transform.Find("Child/Price/Crystal/Label").GetComponent<UILabel>().color);
        Assert.False(widget.button.enableButton);
        Assert.False(widget.transform.Find("Child/Submit").GetComponent<UIButton>().isEnabled);
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Beauty Shop Widget") && Stood()));
        Assert.Equal(10302, me.Appearence.Outfit[QuavaRix.Blueprint.Socket.Hair].ID);
        Assert.Equal(10302, player.Outfit.HairRef);
        Assert.Equal(crystals - 5, me.Money.Crystal);
    }

    /// <summary>The tap on a display shop's door: the player goes in, and the interior's stands are loaded.</summary>
    static void EnterShop(int shopNo, int stands)
    {
        Finger.TapAction(Finger.TapObject(ManagerBase<BuildingManager>.Instance.FindController(new InstanceID(IdentifierType.Shop, shopNo)).GetGameObject()), ActionButtonID.BuildingEnter);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.ShopInterior
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && Displays().Length == stands));
        Town.RunFrames(5);
    }

    /// <summary>The display stands of the shop interior the player is in.</summary>
    static ShopDisplay[] Displays()
    {
        var shop = ManagerBase<InteriorManager>.Instance.FindController<ShopInteriorController>();
        return shop == null || shop.GetGameObject() == null ? new ShopDisplay[0] : shop.GetGameObject().GetComponentsInChildren<ShopDisplay>();
    }

    /// <summary>A tap on a display stand of the shop the player is in: the DisplayFurniture Widget of its piece.</summary>
    static DisplayFurnitureWidget TapDisplay(int slotNo)
    {
        var stand = Displays().First(d => d.slotNo == slotNo).gameObject;
        Finger.TapOn(stand, () => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.DisplayFurnitre
            && Widget<DisplayFurnitureWidget>("DisplayFurniture Widget") is DisplayFurnitureWidget w && w.IsExpanded());
        return Widget<DisplayFurnitureWidget>("DisplayFurniture Widget");
    }

    [Fact]
    public void TheFurnitureShopShowsThreePiecesThatAreBoughtAndOneAboveTheLevelIsLocked()
    {
        // A level-1 player buys the wall clock, then the table: each reaches her storage and coins, as the server has them.
        // Her assets (the unnumbered bundles) have no sold-out sign, unless a player above level 5 logged in before in the run.
        Town.Enter(server, 19304, "Newcomer");
        EnterShop(1, 4);
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        foreach (var (slotNo, furnitureRef) in new[] { (3, 40003), (2, 40002) })
        {
            int coins = me.Money.Coin, stock = me.FurnitureStorage.GetItem(furnitureRef).UnusedCount;
            JobTap.On(TapDisplay(slotNo), "Child/Buy");
            Assert.True(Town.RunFrames(() => me.FurnitureStorage.GetItem(furnitureRef).UnusedCount == stock + 1 && me.Money.Coin == coins - 50
                && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
            Assert.Equal(server.PlayerOf(19304).Avatar.AvatarMoney.Coin, me.Money.Coin);
        }

        // A player above level 5, whose assets (the numbered bundles) hold the sold-out sign.
        server.AddPlayer(19301, "Furnisher").Avatar.AvatarLevel.Level = 6;
        Town.Login(19301);
        Town.Ready();
        me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        // The broken furniture shop's tap shows the terms of its next grade: level 10, not met, and the parcels' quest; its
        // Close closes them.
        Finger.TapOn(BrokenShop(), () => Widget<BuildingTermsWidget>("Building Terms Widget") is BuildingTermsWidget w && w.IsExpanded());
        var terms = Widget<BuildingTermsWidget>("Building Terms Widget");
        Assert.Equal("Grand furniture shop", terms.transform.Find("Child/Title/Label").GetComponent<UILabel>().text);
        Assert.Equal("Level 10", terms.transform.Find("Child/Terms/1/Label").GetComponent<UILabel>().text);
        Assert.False(terms.transform.Find("Child/Terms/1/Checked").gameObject.activeSelf);
        Assert.Equal("Quest: Parcels for the mayor", terms.transform.Find("Child/Terms/2/Label").GetComponent<UILabel>().text);
        JobTap.On(terms, "Child/Close");
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !terms.IsExpanded()));
        // Its tap again shows them again.
        Finger.TapOn(BrokenShop(), () => Widget<BuildingTermsWidget>("Building Terms Widget") is BuildingTermsWidget w && w.IsExpanded());
        JobTap.On(Widget<BuildingTermsWidget>("Building Terms Widget"), "Child/Close");
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && Widget<BuildingTermsWidget>("Building Terms Widget") == null));

        // The shop's door: the player walks in, and its interior shows the pieces on its stands.
        EnterShop(1, 4);
        var shop = (ShopData)ManagerBase<DataManager>.Instance.GetBuilding(new InstanceID(IdentifierType.Shop, 1));

        // The chair, the table and the wall clock, each bought from its stand.
        foreach (var (slotNo, furnitureRef) in new[] { (1, 40001), (2, 40002), (3, 40003) })
        {
            int coins = me.Money.Coin;
            var widget = TapDisplay(slotNo);
            Assert.Equal(BlueprintStorage.Instance.Tables.Furniture[furnitureRef].L10N().ExtName, widget.itemName.text);
            Assert.True(widget.transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton);
            JobTap.On(widget, "Child/Buy");
            Assert.True(Town.RunFrames(() => me.FurnitureStorage.GetItem(furnitureRef) is var f && f != null && f.UnusedCount == 1));
            Assert.True(Town.RunFrames(() => me.Money.Coin == coins - BlueprintStorage.Instance.Tables.Furniture[furnitureRef].DisplayShopCoin));
            // The stand is sold out: the sold-out sign takes its piece's place.
            Assert.True(Town.RunFrames(() => shop.DpItems.First(i => i.SlotNo == slotNo).State == ShopItemState.SoldOut && Displays().Length == 4
                && Displays().Any(d => d.slotNo == slotNo && d.sellingState == ShopItemState.SoldOut)));
            Assert.Equal((ShopItemState.SoldOut, 19301L), server.PlayerOf(19301).Town.ShopList[0].ItemList.Where(i => i.SlotNo == slotNo).Select(i => (i.State, i.BuyerId)).First());
            Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("DisplayFurniture Widget")));
        }

        // A piece above the player's level shows its level lock, and its buy button is off.
        var locked = TapDisplay(shop.DpItems.First(i => i.ItemRef == 40101).SlotNo);
        Assert.True(locked.transform.Find("Child/Level/Lock").gameObject.activeSelf);
        Assert.False(locked.transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton);
    }

    [Fact]
    public void TheClothesShopsMannequinsShowItsEquipment()
    {
        Town.Enter(server, 19302, "Dresser");
        EnterShop(2, 3);

        // Each mannequin's stand shows a piece of the equipment on display: a body accessory, spinning, to be tapped.
        var shown = Displays().OrderBy(d => d.slotNo).ToList();
        Assert.Equal(new[] { 21101, 21102, 21103 }, shown.Select(d => d.refId));
        Assert.All(shown, d => Assert.Equal(StorageType.Equipment, d.storageType));
        Assert.All(shown, d => Assert.Equal(ActionState.RunAsDefault, Offered(new DisplayActionSelect(), d.gameObject)));
        Assert.All(shown, d => Assert.NotNull(d.GetComponent<TweenRotation>()));
    }

    [Fact]
    public void TwoPiecesAreTriedOnAtTheirMannequins()
    {
        // Into the clothes shop: the tap comes once the visit is over (the visit places the player at the entrance as the
        // scene is prepared, which stops a walk begun before; the transition's input block keeps the player's taps out).
        Town.Enter(server, 19303, "Fitter");
        EnterShop(2, 3);
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        foreach (var slotNo in new[] { 1, 2 })
        {
            // The tap on a mannequin: the player walks up to it, and the TryOn Widget dresses the avatar in its piece.
            var stand = Displays().First(d => d.slotNo == slotNo);
            Finger.TapOn(stand.gameObject, () => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.TryOn
                && Widget<TryOnWidget>("TryOn Widget") is TryOnWidget w && w.IsExpanded());
            var widget = Widget<TryOnWidget>("TryOn Widget");
            Assert.Equal(BlueprintStorage.Instance.Tables.Equipment[stand.refId].L10N().ExtName, widget.itemName.text);
            Assert.Equal(stand.refId, me.Appearence.Outfit[QuavaRix.Blueprint.Socket.BodyAcc].ID);
            Assert.True(UnityEngine.Vector3.Distance(player.transform.position, stand.transform.position) <= 1.5f);

            // Back: the piece comes off again.
            JobTap.On(widget, "Child/Back");
            Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("TryOn Widget")));
            Assert.Null(me.Appearence.Outfit[QuavaRix.Blueprint.Socket.BodyAcc]);
        }

        // The third is for men only: the player (a woman) is told so, and nothing is put on.
        var cape = Displays().First(d => d.slotNo == 3);
        Finger.TapOn(cape.gameObject, () => Resources.FindObjectsOfTypeAll<FloatingMessage>().Any(m => m.GetComponentInChildren<UILabel>().text == "This is for men only"));
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("TryOn Widget")));
        Assert.Null(me.Appearence.Outfit[QuavaRix.Blueprint.Socket.BodyAcc]);
    }

    [Fact]
    public void TwoSoldItemsIncomesAreCollectedAndOneStillOnSaleIsNot()
    {
        // A seller whose road shop has sold two items to another player, and holds a third on sale.
        var seller = server.AddPlayer(19110, "Baker");
        seller.Town.RoadShop.RoadShopItemList.AddRange(new[] {
            new RoadShopItem { SlotNo = 1, StuffRef = 20219, Count = 1, Price = 30, SellingState = RoadShopItemState.SoldOut, BuyerId = 19111, Nickname = "Cook" },
            new RoadShopItem { SlotNo = 2, StuffRef = 20220, Count = 1, Price = 50, SellingState = RoadShopItemState.SoldOut, BuyerId = 19111, Nickname = "Cook" },
            new RoadShopItem { SlotNo = 3, StuffRef = 20219, Count = 1, Price = 70, SellingState = RoadShopItemState.Selling, Nickname = "Baker" } });
        Town.Login(19110);
        Town.Ready();
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var shop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
        var widget = TapRoadShop();

        // Each sold slot's tap collects its income: its price in coins, and the slot empties.
        foreach (var (slotNo, price) in new[] { ((short)1, 30), ((short)2, 50) })
        {
            int coins = me.Money.Coin;
            JobTap.On(Slot(widget, slotNo), "Child/Frame");
            Assert.True(Town.RunFrames(() => me.Money.Coin == coins + price && !shop.RoadShopItemList.Any(i => i.SlotNo == slotNo) && !widget.isRequestLock));
        }
        Assert.Equal(new short[] { 3 }, seller.Town.RoadShop.RoadShopItemList.Select(i => i.SlotNo));

        // The item still on sale is not collected: its tap shows the item.
        int sent = server.Received<RoadShopItemIncomeCollectReq>().Length;
        JobTap.On(Slot(widget, 3), "Child/Frame");
        Assert.True(Town.RunFrames(() => Widget<RoadShopItemWidget>("RoadShopItem Widget") is RoadShopItemWidget w && w.IsExpanded()));
        Assert.Equal(sent, server.Received<RoadShopItemIncomeCollectReq>().Length);
    }
}
