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

    /// <summary>Into the town as Town.Enter does, a player whose saved state is first changed (coins spent, say).</summary>
    GameServer.Player Enter(long avatarId, string nickname, System.Action<GameServer.Player> change)
    {
        var player = server.AddPlayer(avatarId, nickname);
        change(player);
        CylarixHubPlugin.SetShardId(avatarId.ToString());
        Town.ToTitle();
        Assert.True(Town.RunFrames(() => GameManager.IsTownConfigured() && GameManager.Account.UserID == avatarId));
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && ManagerBase<DataManager>.Instance.townLoadFinished
            && WidgetManager.Instance.IsWidgetActive("Main HUD Widget")));
        return player;
    }

    static T Widget<T>(string id) where T : WidgetBase
    {
        return ManagerBase<WidgetManager>.Instance.GetWidget<T>(id);
    }

    /// <summary>The widget that was just asked to open, once its opening has ended (a tap lands only then).</summary>
    static T Opened<T>(string id) where T : WidgetBaseEx
    {
        Assert.True(Town.RunFrames(() => Widget<T>(id) != null));
        var widget = Widget<T>(id);
        bool opened = false;
        widget.showHandler = go => opened = true;
        Assert.True(Town.RunFrames(() => opened));
        return widget;
    }

    [Fact]
    public void GachaPicksTwoBoxesThenSendsToTheTicketShopWhichSellsTickets()
    {
        Town.Enter(server, 5101, "Gacha");
        // The town's gacha machine tapped: its target action opens the board.
        var machine = GameManager.Scene.Ground.GetComponent<Ground>().gacha.gameObject;
        // (Walked up to from its east side, away from the post box and the road shop on its west, that a tap on the way would hit.)
        Finger.WalkNear(machine.transform.position + UnityEngine.Vector3.right * 5f, 2f);
        Finger.TapOn(machine);

        // The board comes on open; three tickets pay the first pick (one) and the second (two).
        var gacha = Opened<GachaWidget>("Gacha Widget");
        Assert.True(Town.RunFrames(() => Me.Gacha != null && gacha.transform.Find("Panel/Left/BtnStart").gameObject.activeSelf));
        int coin = Me.Money.Coin;
        for (int pick = 1; pick <= 2; pick++)
        {
            JobTap.On(gacha, "Panel/Left/BtnStart");
            Assert.False(gacha.transform.Find("Panel/Close").gameObject.activeSelf);
            Assert.True(Town.RunFrames(() => !gacha.IsRunning()));
            Assert.Equal(pick, Me.Gacha.PickCount);
        }
        Assert.Equal(2, Me.Gacha.BoxList.Count(b => b.BoxState == GachaBoxState.Opened));
        Assert.Equal(0, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Gacha, null));
        // The first box's coins fly to the HUD and land.
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 50));

        // The guide's tooltip, opened and closed by the back key: the next press reaches the board and closes it; the
        // machine's tap opens it again.
        JobTap.On(gacha, "Panel/Left/Guide");
        var tooltip = Opened<TooltipGacha>("Tooltip Gacha");
        TBackNavigation.OnPressBackKey();
        Assert.True(Town.RunFrames(() => !tooltip.IsExpanded()));
        Assert.True(gacha.IsExpanded());
        TBackNavigation.OnPressBackKey();
        Assert.True(Town.RunFrames(() => !gacha.IsExpanded()));
        Finger.TapOn(machine);
        gacha = Opened<GachaWidget>("Gacha Widget");
        Assert.True(Town.RunFrames(() => gacha.transform.Find("Panel/Left/BtnStart").gameObject.activeSelf));

        // No ticket for the third: the ticket shop opens instead of a spin.
        JobTap.On(gacha, "Panel/Left/BtnStart");
        Assert.True(Town.RunFrames(() => Widget<TicketShopWidget>("Ticket Shop Widget") is TicketShopWidget shop && shop.IsExpanded()));
        var shop = Widget<TicketShopWidget>("Ticket Shop Widget");
        Assert.Equal(2, shop.slotGrid.transform.childCount);
        Assert.Equal(2, Me.Gacha.PickCount);

        // The shop's second pack (three tickets for eight diamonds) is bought.
        int crystal = Me.Money.Crystal;
        JobTap.On(shop.slotGrid.transform.Find("2/Child/Button"));
        JobTap.Confirm(shop.slotGrid.transform.Find("2/Child/Button"));
        Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Gacha, null) == 3 && Me.Money.Crystal == crystal - 8));
    }

    [Fact]
    public void StorePacksAreRefusedUnpaidAndTheShopsStayUsable()
    {
        Town.Enter(server, 5102, "Store");
        int crystal = Me.Money.Crystal, coin = Me.Money.Coin;

        // The diamond shop: one slot a crystal pack; each purchase goes to the store, which refuses it unpaid.
        JobTap.Hud("OnClickAddCrystal");
        Assert.True(Town.RunFrames(() => Widget<DiamondShopWidget>("Diamond Shop Widget") is DiamondShopWidget w && w.IsExpanded()));
        var diamonds = Widget<DiamondShopWidget>("Diamond Shop Widget");
        var slots = diamonds.slots;
        Assert.True(slots.Find("0").gameObject.activeSelf && slots.Find("1").gameObject.activeSelf);
        Assert.EndsWith("60", slots.Find("0/Name").GetComponent<UILabel>().text);
        foreach (var pack in new[] { "0", "1" })
        {
            JobTap.On(slots.Find(pack), "Button");
            Assert.True(Town.RunFrames(() => !diamonds.waitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()));
        }
        Assert.Equal(crystal, Me.Money.Crystal);
        JobTap.On(diamonds, "Child/Close");
        Assert.True(Town.RunFrames(() => !diamonds.IsExpanded()));

        // The coin shop likewise, its packs by the player's level.
        JobTap.Hud("OnClickAddCoin");
        Assert.True(Town.RunFrames(() => Widget<CoinShopWidget>("Coin Shop Widget") is CoinShopWidget w && w.IsExpanded()));
        var coins = Widget<CoinShopWidget>("Coin Shop Widget");
        Assert.EndsWith("1,200", coins.slots.Find("1/Name").GetComponent<UILabel>().text);
        foreach (var pack in new[] { "0", "1" })
        {
            JobTap.On(coins.slots.Find(pack), "Button");
            Assert.True(Town.RunFrames(() => !coins.waitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()));
        }
        Assert.Equal(coin, Me.Money.Coin);
        JobTap.On(coins, "Child/Close");
        Assert.True(Town.RunFrames(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Coin Shop Widget")));

        // Closed, each opens again from the HUD's "+", and a purchase is still refused unpaid.
        JobTap.Hud("OnClickAddCrystal");
        Assert.True(Town.RunFrames(() => Widget<DiamondShopWidget>("Diamond Shop Widget") is DiamondShopWidget w && w.IsExpanded()));
        var again = Widget<DiamondShopWidget>("Diamond Shop Widget");
        JobTap.On(again.slots.Find("0"), "Button");
        Assert.True(Town.RunFrames(() => !again.waitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()));
        Assert.Equal(crystal, Me.Money.Crystal);
        JobTap.On(again, "Child/Close");
        Assert.True(Town.RunFrames(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Diamond Shop Widget")));
        JobTap.Hud("OnClickAddCoin");
        Assert.True(Town.RunFrames(() => Widget<CoinShopWidget>("Coin Shop Widget") is CoinShopWidget w && w.IsExpanded()));
    }

    [Fact]
    public void CouponCodeBringsAMailAndAnEmptyCodeNothing()
    {
        Town.Enter(server, 5103, "Coupon");
        // The settings' coupon button, on its support tab.
        var settings = JobTap.Settings(0);
        JobTap.On(settings, "View/Views/0/CouponInfo");
        Assert.True(Town.RunFrames(() => Widget<CouponWidget>("Coupon Widget") is CouponWidget w && w.IsExpanded()));
        var coupon = Widget<CouponWidget>("Coupon Widget");
        int mails = Me.MailBoxList.Count;

        // An empty code sends nothing and the popup stays.
        JobTap.On(coupon, "Child/Submit");
        Town.RunFrames(30);
        Assert.True(coupon.IsExpanded());

        // Two codes, each a mail; the popup closes on the answer.
        foreach (var code in new[] { "SPRING", "SUMMER" })
        {
            coupon.uiInput.value = code;
            coupon.uiInput.Submit();
            Assert.True(Town.RunFrames(() => !coupon.IsExpanded()));
            JobTap.On(settings, "View/Views/0/CouponInfo");
            Assert.True(Town.RunFrames(() => coupon.IsExpanded()));
        }
        Assert.Equal(mails + 2, Me.MailBoxList.Count);
    }

    /// <summary>A tap on a slot: its trigger's onClick, as NGUI sends it.</summary>
    static void Click(Transform slot)
    {
        EventDelegate.Execute(slot.GetComponentInChildren<UIEventTrigger>(true).onClick);
    }

    [Fact]
    public void BingoCollectsTwoBoxesAndTheirLine()
    {
        Town.Enter(server, 5104, "Bingo");
        // The town's bingo board tapped: its target action opens the bingo.
        Finger.TapOn(GameManager.Scene.Ground.GetComponent<Ground>().bingoBoard.gameObject);
        var bingo = Opened<BingoWidget>("Bingo Widget");
        Assert.True(Town.RunFrames(() => Me.Bingo != null && bingo.slotGrid.transform.childCount == 9 && bingo.lineGrid.transform.childCount == 8));
        var tooltip = bingo.GetComponentInChildren<BingoTooltipWidget>(true);
        int coin = Me.Money.Coin;

        // The first row is done: its boxes are collected one by one from the box's tooltip.
        for (int no = 1; no <= 3; no++)
        {
            Click(bingo.slotGrid.transform.Find((no - 1).ToString("D2")));
            Assert.True(Town.RunFrames(() => tooltip.IsExpanded() && tooltip.selectBox != null));
            JobTap.On(bingo, "Child/Selected/Child/Reward");
            Assert.True(Town.RunFrames(() => Me.Bingo.BoxList.Find(b => b.BoxNo == no).BoxState == BingoBoxState.Rewarded));
        }
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 10 + 20 + 30));

        // Its line is then ready, and pays its reward; a line not ready takes no tap.
        var line2 = bingo.lineGrid.transform.Find("01").GetComponent<BingoLineSlot>();
        Click(line2.backGround.transform);
        Town.RunFrames(10);
        Assert.Equal(BingoBoxState.Opened, Me.Bingo.LineList.Find(l => l.LineNo == 2).LineState);
        Assert.Equal(BingoBoxState.Closed, Me.Bingo.LineList.Find(l => l.LineNo == 1).LineState);
        Click(bingo.lineGrid.transform.Find("00").GetComponent<BingoLineSlot>().backGround.transform);
        Assert.True(Town.RunFrames(() => Me.Bingo.LineList.Find(l => l.LineNo == 1).LineState == BingoBoxState.Rewarded && Me.Money.Coin == coin + 60 + 100));
    }

    [Fact]
    public void RouletteShowsItsLockBelowItsLevelAndOpensAtItUntilClosed()
    {
        // A level-1 player's tap on the town's roulette: the lock over it, with the level it opens at and its name.
        Town.Enter(server, 5161, "Spinner");
        var roulette = GameManager.Scene.Ground.transform.Find("Roulette").gameObject;
        Finger.TapOn(roulette);
        LevelLockWidget locked = null;
        Assert.True(Town.RunFrames(() => (locked = Widget<LevelLockWidget>("LevelLock Widget")) != null && locked.gameObject.activeSelf));
        Assert.Same(roulette.transform, locked.GetComponent<TFollowObject>().target);
        Assert.Equal("Opens at level 3", locked.transform.Find("Child/Top/Text").GetComponent<UILabel>().text);
        Assert.Equal("Roulette", locked.transform.Find("Child/Bottom/Name").GetComponent<UILabel>().text);

        // A player at its level: the tap opens its screen, and its close goes back to the town.
        Enter(5162, "Roller", p => p.Avatar.AvatarLevel.Level = 3);
        Finger.TapOn(GameManager.Scene.Ground.transform.Find("Roulette").gameObject);
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.GUIView && WidgetManager.Instance.IsWidgetActive("Roulette Widget")));
        JobTap.On(Widget<WidgetBase>("Roulette Widget"), "Child/Close");
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal && !WidgetManager.Instance.IsWidgetActive("Roulette Widget")));
    }

    /// <summary>A slot dragged upwards by the finger, as the UI camera tells of it: pressed, moved over frames (each move
    /// told to what is dragged), let go.</summary>
    static void DragUp(GameObject slot, float height)
    {
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new UnityEngine.Vector2(Screen.width / 2f, Screen.height / 4f), pressed = slot, dragged = slot, current = slot };
        slot.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        touch.dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < 10; i++)
        {
            touch.delta = new UnityEngine.Vector2(0f, height / 10);
            touch.pos += touch.delta;
            touch.totalDelta += touch.delta;
            touch.dragged.SendMessage("OnDrag", touch.delta, SendMessageOptions.DontRequireReceiver);
            PlayerLoop.RunFrame();
        }
        touch.dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        PlayerLoop.RunFrame();
    }

    [Fact]
    public void RandomBoxesOpenOneByOneAndGiveTheirRewards()
    {
        Town.Enter(server, 5105, "Boxes");
        JobTap.TapHudMenu("2-RandomBox");
        var boxes = Opened<RandomBoxWidget>("RandomBox Widget");
        Assert.Equal(2, boxes.uiGrid.transform.childCount);
        int coin = Me.Money.Coin;

        // No box put on the working place: its Open is off.
        Assert.False(boxes.transform.Find("Child/Working/Open").GetComponent<UIButton>().isEnabled);

        // Each box, put on the working place and opened, takes its cool time; its skip, for the crystals of the time left (up
        // to 30 minutes: 5, up to 60: 10), makes it ready now; its reward is shown and taken.
        foreach (var (box, reward, crystals) in new[] { (7101, 300, 5), (7102, 600, 10) })
        {
            var slot = boxes.uiGrid.transform.Cast<Transform>().First(t => t.GetComponent<RandomBoxSlot>().ticketRef.ID == box);
            DragUp(slot.gameObject, WidgetManager.Instance.GetHeight() / 3);
            JobTap.On(boxes, "Child/Working/Open");
            var skip = boxes.workingView.transform.Find("Skip");
            Assert.True(Town.RunFrames(() => Me.RandomBox != null && Me.RandomBox.RandomBoxRef == box && skip.gameObject.activeSelf && skip.Find("Qty").GetComponent<UILabel>().text == crystals.ToString()));
            int before = Me.Money.Crystal;
            JobTap.On(boxes, "Child/Working/Skip");
            Assert.True(Town.RunFrames(() => Me.Money.Crystal == before - crystals && boxes.workingView.transform.Find("Reward").gameObject.activeSelf));
            JobTap.On(boxes, "Child/Working/Reward");
            var rewardWidget = Opened<RandomBoxRewardWidget>("RandomBox Reward Widget");
            Assert.Equal(reward.ToString(), rewardWidget.uiGrid.transform.GetChild(0).Find("Qtys").GetComponent<UILabel>().text);
            JobTap.On(rewardWidget, "Child/Close");
            Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + reward && Me.RandomBox.State == RandomBoxState.Closed
                && Widget<RandomBoxRewardWidget>("RandomBox Reward Widget") == null));
            coin = Me.Money.Coin;
        }
        Assert.Equal(0, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.RandomBox, null));
    }

    [Fact]
    public void ProfileTakesANewNicknameAndGreetingButNoEmptyName()
    {
        var player = Town.Enter(server, 5106, "Profile");
        JobTap.Hud("OnClickProfile");
        var profile = Opened<MySocialInfoWidget>("MySocialInfo Widget");
        Assert.Equal("Profile", profile.socialInfoView.Find("Name").GetComponent<UILabel>().text);

        // An empty nickname: the code's alert, and no question.
        JobTap.On(profile, "Child/BaseInfo/Name/Edit");
        Assert.True(profile.editNameTooltip.gameObject.activeSelf);
        profile.nickname.value = "";
        JobTap.On(profile, "Child/EditName/Button");
        Assert.Contains(Resources.FindObjectsOfTypeAll<FloatingMessage>(), m => m.GetComponentInChildren<UILabel>().text == "Enter a new nickname");
        Assert.Null(Widget<QuestionWidget>("Question Widget"));

        // A new nickname, confirmed.
        profile.nickname.value = "Minako";
        JobTap.On(profile, "Child/EditName/Button");
        var question = Opened<QuestionWidget>("Question Widget");
        EventDelegate.Execute(question.transform.Find("Child/Buttons/Yes").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Me.Nickname == "Minako" && !profile.editNameTooltip.gameObject.activeSelf));
        Assert.Equal("Minako", profile.socialInfoView.Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("Minako", player.Avatar.Nickname);

        // A greeting, sent as the profile closes.
        profile.userGreeting.value = "Hello from town";
        JobTap.On(profile, "Child/Close");
        Assert.True(Town.RunFrames(() => player.Avatar.Greeting == "Hello from town" && ManagerBase<DataManager>.Instance.GetResident().Greeting == "Hello from town"));
    }

    /// <summary>The wardrobe's cell showing a piece of clothing, or its take-off cell (ref 0).</summary>
    static AvatarEquipSlot Cell(UIReuseGrid grid, int equipmentRef)
    {
        return grid.ViewCells.First(c => c.gameObject.activeSelf && (equipmentRef == 0
            ? ((AvatarEquipSlot)c).GetData().Data == null : ((AvatarEquipSlot)c).GetData().Data?.EquipmentRef == equipmentRef)) as AvatarEquipSlot;
    }

    [Fact]
    public void WardrobeWearsAHatAndADressAndTakesTheHatOff()
    {
        var player = Town.Enter(server, 5107, "Dressy");
        JobTap.TapHudMenu("7-ClothBag");
        var wardrobe = Opened<AvatarEquipWidget>("Avatar Equip Widget");
        var outfit = Me.Appearence.Outfit;

        // A hat and a dress, each worn from its cell.
        foreach (var (grid, item, socket) in new[] { (wardrobe.uiGridHeadAcc, 10113, QuavaRix.Blueprint.Socket.HeadAcc), (wardrobe.uiGridBody, 10111, QuavaRix.Blueprint.Socket.Body) })
        {
            Cell(grid, item).gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
            Assert.True(Town.RunFrames(() => outfit[socket] != null && outfit[socket].ID == item && Cell(grid, item).GetData().IsEquipped));
        }
        Assert.Equal(10113, player.Avatar.Outfit.HeadAccRef);
        Assert.Equal(10111, player.Avatar.Outfit.BodyRef);

        // No bag is worn: its take-off cell does nothing. The hat's takes the hat off.
        Cell(wardrobe.uiGridBodyAcc, 0).gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Cell(wardrobe.uiGridHeadAcc, 0).gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.True(Town.RunFrames(() => outfit[QuavaRix.Blueprint.Socket.HeadAcc] == null && player.Avatar.Outfit.HeadAccRef == 0));
        Assert.Equal(0, player.Avatar.Outfit.BodyAccRef);
        Assert.Equal(10111, player.Avatar.Outfit.BodyRef);
    }

    [Fact]
    public void TownSignTakesANewNameButNotAnEmptyOne()
    {
        var player = Town.Enter(server, 5108, "Signy");
        // The town's name sign, that shows the name, tapped: its target action opens the town name.
        var board = GameManager.Scene.Ground.transform.Find("TownNameSign").gameObject;
        var name = board.transform.Find("TownName").GetComponent<TextMesh>();
        Assert.True(Town.RunFrames(() => name.text != ""));
        Finger.TapOn(board);
        var sign = Opened<TownNameWidget>("TownName Widget");
        Assert.Equal("Signy", sign.uiInput.value);

        // An empty name is not sent: the OK is off.
        sign.uiInput.value = "";
        Assert.False(sign.transform.Find("Child/OK").GetComponent<UIButton>().isEnabled);

        sign.uiInput.value = "Maple Hill";
        JobTap.On(sign, "Child/OK");
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetTown().Name == "Maple Hill" && player.Town.TownName == "Maple Hill"));
        Assert.True(Town.RunFrames(() => name.text == "Maple Hill"));
    }

    [Fact]
    public void NamePlateTakesATextButNotAnEmptyOne()
    {
        var player = Town.Enter(server, 5109, "Plates");
        Assert.True(Town.RunFrames(() => ManagerBase<NamePlateManager>.Instance.FindController(1) is NamePlateController c && c.GetGameObject() != null));
        Finger.TapOn(ManagerBase<NamePlateManager>.Instance.FindController(1).GetGameObject());
        var widget = Opened<NamePlateWidget>("NamePlate Widget");

        widget.uiInput.value = "";
        Assert.False(widget.transform.Find("Child/OK").GetComponent<UIButton>().isEnabled);

        widget.uiInput.value = "Welcome";
        JobTap.On(widget, "Child/OK");
        Assert.True(Town.RunFrames(() => player.Town.NamePlateList[0].Text == "Welcome" && ManagerBase<NamePlateManager>.Instance.FindController(1).GetData().NamePlateDesc == "Welcome"));
    }

    [Fact]
    public void PropStoreSellsABenchAndALampBoughtNowIntoPlace()
    {
        var player = Town.Enter(server, 5110, "Props");
        var data = ManagerBase<DataManager>.Instance;
        GameManager.Scene.CameraController.SetLookAtGround(MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(40, 40), 0f));
        Town.RunFrames(30);
        JobTap.Hud("OnClickPropStore");
        var store = Opened<PropStoreWidget>("Prop Store Widget");

        // The themes, each with its two picks; the first theme's items.
        var themes = store.pickSetGrid.ViewCells.Cast<PropPickSetSlot>().ToList();
        Assert.Equal(new[] { "Garden", "Street" }, themes.Select(t => t.transform.Find("Name/Label").GetComponent<UILabel>().text));
        Assert.Equal("3", themes[0].transform.Find("SelectPick/2/Count").GetComponent<UILabel>().text);
        Click(themes[0].transform);
        Assert.Equal(3, store.itemGrid.Items.Count);
        var cells = store.itemGrid.ViewCells.Cast<PropStoreSlot>().ToList();
        Assert.Equal("Bench", store.transform.Find("Child/R/Label").GetComponent<UILabel>().text);
        Assert.NotNull(UIManager.Instance.propStoreCam);

        // The bench, bought for its coins into storage.
        int coin = Me.Money.Coin;
        JobTap.On(store, "Child/R/Buttons/Buy");
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(9601) == 1 && Me.Money.Coin == coin - 100 && !store.isRequetLock));

        // The lamp, chosen and bought now: placed where the camera looks, bought as it is placed.
        Click(store.itemGrid.ViewCells.Cast<PropStoreSlot>().First(c => c.itemData.ItemRefId == 9602).transform);
        Assert.Equal("Lamp", store.transform.Find("Child/R/Label").GetComponent<UILabel>().text);
        JobTap.On(store, "Child/R/Buttons/BuyNow");
        JobTap.On(Opened<MoveOutdoorWidget>("MoveOutdoor Widget"), "Child/Buttons/Place");
        Assert.True(Town.RunFrames(() => player.Town.FieldDecoList.Any(d => d.ArtifactRef == 9602) && Me.Money.Coin == coin - 300
            && data.GetMyAvatar().GetUnusedArtifactItemCount(9602) == 0 && FieldDecoManager.Instance.FindController(player.Town.FieldDecoList.Last().FieldDecoNo) != null));
    }

    [Fact]
    public void ChanceShopOffersItsPurseAfterASiteLeftClosedAndSellsIt()
    {
        var player = Town.Enter(server, 5111, "Chancy");
        // The site's widget closed without opening the site: the chance shop's site offer opens, for a day.
        var site = ManagerBase<SiteManager>.Instance.FindController(new InstanceID(IdentifierType.Site, 101));
        Finger.TapOn(site.GetGameObject());
        var siteWidget = Opened<SiteWidget>("Site Widget");
        JobTap.On(siteWidget, "Child/Close");
        var offer = Opened<ChanceShopWidget>("ChanceShop Widget");
        Assert.Equal(8801, offer.chanceShopRef);
        Assert.Equal("Builder's Purse", offer.transform.Find("Child/Title/Label").GetComponent<UILabel>().text);
        Assert.Equal("5", offer.transform.Find("Child/Button/Label").GetComponent<UILabel>().text);
        Assert.Single(player.Avatar.AvatarChanceShopList);

        // Bought for its crystals: its coins come and the offer ends.
        int coin = Me.Money.Coin, crystal = Me.Money.Crystal;
        EventDelegate.Execute(offer.transform.Find("Child/Button").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Me.Money.Coin == coin + 1000 && Me.Money.Crystal == crystal - 5 && !offer.IsExpanded()));
        Assert.True(Me.AvatarChanceShopList.Single().ExpireAt <= ManagerBase<NetworkManager>.Instance.Now);

        // The site's widget closed again: the offer the player has had is not asked for again.
        int asked = server.Received<ChanceShopOpenReq>().Length;
        Finger.TapOn(site.GetGameObject());
        JobTap.On(Opened<SiteWidget>("Site Widget"), "Child/Close");
        Town.RunFrames(10);
        Assert.Equal(asked, server.Received<ChanceShopOpenReq>().Length);
    }

    /// <summary>The names shown by the items of a preview's grid (the ones not being destroyed).</summary>
    static string[] Names(Transform grid)
    {
        return grid.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<TItemView>().uiLabel.text).ToArray();
    }

    [Fact]
    public void ClothCollectionsListTheirPiecesAndPreviewTheirSets()
    {
        Town.Enter(server, 5112, "Collector");
        Finger.TapAction(Finger.TapObject(GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().talkTree), ActionButtonID.ClothCategory);
        var collections = Opened<EquipmentCategoryWidget>("Equipment Category Widget");
        var slots = collections.transform.Find("DRT/Slots/Grid").GetComponent<UIReuseGrid>().ViewCells.Cast<EquipmentCategorySlot>().ToList();
        Assert.Equal(new[] { "First Outfit", "Gentleman's Outfit" }, slots.Select(s => s.transform.Find("Title/Label").GetComponent<UILabel>().text));
        Assert.Equal(3, slots[0].transform.Find("Panel/Grid").GetComponent<UIReuseGrid>().ViewCells.Count());

        // The first collection's preview: its name and its first set; the second set by its tab.
        EventDelegate.Execute(slots[0].transform.Find("Preview").GetComponent<UIButton>().onClick);
        var preview = Opened<EquipmentPreviewWidget>("Equipment Preview Widget");
        Assert.Equal("First Outfit", preview.transform.Find("Child/Title").GetComponent<UILabel>().text);
        Assert.Equal(new[] { "Dress", "Ribbon" }, Names(preview.itemGrid.transform));
        JobTap.On(preview, "Child/Tabs/2");
        Town.RunFrames(2);
        Assert.Equal(new[] { "Coat", "Hat", "Bag" }, Names(preview.itemGrid.transform));
    }

    [Fact]
    public void AvatarChangeTakesTheSecondHairAndFaceOnConfirm()
    {
        var player = Town.Enter(server, 5113, "Looks");
        // The settings' button, its question's OK, the widget.
        JobTap.On(JobTap.Settings(3), "View/Views/3/AvatarReset");
        JobTap.On(Opened<AccountWidget>("Account Widget"), "Child/Buttons/Submit");
        var change = Opened<AvatarChangeWidget>("Avatar Change Widget");

        // The second hair and the second face, each from its tab's slots (a look is picked at random on opening).
        var hairs = change.table.transform.Find("0/View/Item/Panel/Grids");
        Assert.Equal(2, hairs.childCount);
        foreach (var name in new[] { "00", "01" })
            EventDelegate.Execute(hairs.Find(name).Find("BG").GetComponent<UIEventTrigger>().onClick);
        JobTap.On(change.table, "1/Frame/Top");
        var faces = change.table.transform.Find("1/View/Item/Panel/Grids");
        foreach (var name in new[] { "00", "01" })
            EventDelegate.Execute(faces.Find(name).Find("BG").GetComponent<UIEventTrigger>().onClick);

        // Confirmed in the account popup: sent, kept and worn.
        JobTap.On(change, "Child/OK");
        var confirm = Opened<AccountWidget>("Account Widget");
        Assert.Equal("Keep this new look?", confirm.uiDesc.text);
        JobTap.On(confirm, "Child/Buttons/Submit");
        Assert.True(Town.RunFrames(() => player.Avatar.OutfitOriginReplaced && Me.OutfitOriginReplaced));
        Assert.Equal(10013, player.Avatar.Outfit.HairRef);
        Assert.Equal(10015, player.Avatar.Outfit.FaceRef);
        Assert.True(Town.RunFrames(() => Me.Appearence.GetAvatarOutfit().HairRef == 10013 && Me.Appearence.GetAvatarOutfit().FaceRef == 10015
            && UIManager.Instance.GetCurrentState() == UIState.Normal));
    }

    [Fact]
    public void ProfilePhotoPickedFromTheAlbumIsUploadedShownAndRemoved()
    {
        Town.Enter(server, 5115, "Photo");
        JobTap.Hud("OnClickProfile");
        var profile = Opened<MySocialInfoWidget>("MySocialInfo Widget");
        var icon = profile.transform.Find("Child/BaseInfo/User/Icon").GetComponent<UITexture>();
        var shown = icon.mainTexture;

        // The album's picture: its thumbnail and its large copy go to the image server, the thumbnail shows.
        JobTap.On(profile, "Child/BaseInfo/User/Icon");
        JobTap.On(profile, "Child/PictureTooltip/Album");
        Assert.True(Town.RunFrames(() => profile.viewPictureEnabler.enableButton && profile.removePictureEnabler.enableButton));
        lock (server.Images)
            Assert.True(server.Images.ContainsKey("5115") && server.Images.ContainsKey("5115h"));
        Assert.Equal(128, icon.mainTexture.width);
        Assert.NotSame(shown, icon.mainTexture);

        // Removed: both copies leave the image server, and there is nothing to view or remove.
        JobTap.On(profile, "Child/BaseInfo/User/Icon");
        JobTap.On(profile, "Child/PictureTooltip/Remove");
        Assert.True(Town.RunFrames(() => { lock (server.Images) return !server.Images.ContainsKey("5115") && !server.Images.ContainsKey("5115h"); }));
        Assert.False(profile.viewPictureEnabler.enableButton || profile.removePictureEnabler.enableButton);
    }

    [Fact]
    public void PropStoreSellsALampForCoinsShortOnlyOnceCrystalsPayTheShortfall()
    {
        Enter(5116, "Thrifty", p => p.Avatar.AvatarMoney.Coin = 150);
        var data = ManagerBase<DataManager>.Instance;
        JobTap.Hud("OnClickPropStore");
        var store = Opened<PropStoreWidget>("Prop Store Widget");
        Click(store.pickSetGrid.ViewCells.Cast<PropPickSetSlot>().First(t => t.pickData.ThemeShop.ID == 1).transform);
        Click(store.itemGrid.ViewCells.Cast<PropStoreSlot>().First(c => c.itemData.ItemRefId == 9602).transform);

        // The lamp's 200 coins are 50 short: the crystal payment of the shortfall is offered, nothing is bought.
        int crystal = Me.Money.Crystal, sent = server.Received<ArtifactItemBuyReq>().Length;
        JobTap.On(store, "Child/R/Buttons/Buy");
        var payment = Opened<CrystalPaymentWidget>("CrystalPayment Widget");
        Town.RunFrames(10);
        Assert.Equal(sent, server.Received<ArtifactItemBuyReq>().Length);

        // Paid: the OK's first tap asks to confirm the crystals (the double-tap guard) and buys nothing yet; the confirm's
        // tap pays, the coins come for crystals, then the lamp is bought with them.
        var ok = payment.transform.Find("Child/Count");
        JobTap.On(ok);
        Assert.True(Town.RunFrames(() => ok.GetComponentInChildren<CrystalUseConfirmWidget>() != null));
        Assert.Equal(crystal, Me.Money.Crystal);
        Assert.True(payment.IsExpanded());
        JobTap.Confirm(ok);
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(9602) == 1 && Me.Money.Coin == 0 && !store.isRequetLock));
        Assert.True(Me.Money.Crystal < crystal);
    }

    [Fact]
    public void ANewLookOnceMoreCostsItsCrystalsAndWithoutThemTheDiamondShopOpens()
    {
        // A player whose look was made anew once: the settings' button, its question, the widget, the confirmation.
        var player = Enter(5117, "Twice", p => p.Avatar.OutfitOriginReplaced = true);
        var reset = JobTap.Settings(3).transform.Find("View/Views/3/AvatarReset");
        JobTap.On(reset);
        JobTap.Confirm(reset);
        var question = Opened<AccountWidget>("Account Widget");
        Assert.Equal("Make your avatar anew?", question.uiDesc.text);
        JobTap.On(question, "Child/Buttons/Submit");
        var change = Opened<AvatarChangeWidget>("Avatar Change Widget");
        var hairs = change.table.transform.Find("0/View/Item/Panel/Grids");
        foreach (var name in new[] { "00", "01" })
            EventDelegate.Execute(hairs.Find(name).Find("BG").GetComponent<UIEventTrigger>().onClick);
        int crystal = Me.Money.Crystal;
        JobTap.On(change, "Child/OK");
        JobTap.On(Opened<AccountWidget>("Account Widget"), "Child/Buttons/Submit");
        Assert.True(Town.RunFrames(() => player.Avatar.Outfit.HairRef == 10013 && Me.Money.Crystal == crystal - 10
            && Me.Appearence.GetAvatarOutfit().HairRef == 10013));

        // Another with fewer crystals than it costs: the diamond shop, and no question.
        Enter(5118, "Poorer", p => { p.Avatar.OutfitOriginReplaced = true; p.Avatar.AvatarMoney.Crystal = 5; });
        reset = JobTap.Settings(3).transform.Find("View/Views/3/AvatarReset");
        JobTap.On(reset);
        JobTap.Confirm(reset);
        Assert.True(Town.RunFrames(() => Widget<DiamondShopWidget>("Diamond Shop Widget") is DiamondShopWidget w && w.IsExpanded()));
        Assert.False(WidgetManager.Instance.IsWidgetActive("Account Widget"));
    }

    [Fact]
    public void ThemePickShortOfTicketsSendsToTheTicketShopWhichSellsThemeTickets()
    {
        Town.Enter(server, 5119, "Picker");
        JobTap.Hud("OnClickPropStore");
        var store = Opened<PropStoreWidget>("Prop Store Widget");
        var garden = store.pickSetGrid.ViewCells.Cast<PropPickSetSlot>().First(t => t.pickData.ThemeShop.ID == 1);

        // The second pick takes three theme tickets, the player has one: the ticket shop of theme tickets, and no pick.
        int asked = server.Received<ThemeShopBuyReq>().Length;
        JobTap.On(garden, "SelectPick/2");
        Assert.True(Town.RunFrames(() => Widget<TicketShopWidget>("Ticket Shop Widget") is TicketShopWidget w && w.IsExpanded()));
        var shop = Widget<TicketShopWidget>("Ticket Shop Widget");
        Assert.Equal("Theme Tickets", shop.transform.Find("Child/Title/Label").GetComponent<UILabel>().text);
        Assert.Equal(2, shop.slotGrid.transform.childCount);
        Assert.Equal(asked, server.Received<ThemeShopBuyReq>().Length);

        // Its three-ticket pack, for its crystals.
        int crystal = Me.Money.Crystal;
        JobTap.On(shop.slotGrid.transform.Find("2/Child/Button"));
        JobTap.Confirm(shop.slotGrid.transform.Find("2/Child/Button"));
        Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.ThemeShop, null) == 4 && Me.Money.Crystal == crystal - 10));

        // Back in the store, the one-ticket pick leaves three, just the second pick's cost: the reveal offers that pick.
        JobTap.On(shop, "Child/Close");
        JobTap.Hud("OnClickPropStore");
        store = Opened<PropStoreWidget>("Prop Store Widget");
        garden = store.pickSetGrid.ViewCells.Cast<PropPickSetSlot>().First(t => t.pickData.ThemeShop.ID == 1);
        JobTap.On(garden, "SelectPick/1");
        Assert.True(Town.RunFrames(() => Widget<PropThemePickWidget>("Prop Theme Pick Widget") is PropThemePickWidget w
            && w.transform.Find("Child/All/00") is Transform s && s.Find("Label").GetComponent<UILabel>().text == "1"
            && w.transform.Find("Child/Buttons").gameObject.activeSelf));
        var reveal = Widget<PropThemePickWidget>("Prop Theme Pick Widget");
        Assert.Equal(3, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.ThemeShop, null));
        Assert.True(reveal.transform.Find("Child/Buttons/2").gameObject.activeSelf);
        float shown = Time.time;
        Assert.True(Town.RunFrames(() => Time.time > shown + 1.1f));
        EventDelegate.Execute(reveal.transform.Find("Child/Touch").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => !reveal.gameObject.activeSelf && UnityEngine.Object.FindObjectOfType<PropStoreThemePick>() == null));
    }

    [Fact]
    public void ClothCollectionOfPiecesAllHadPaysItsCrystalsOnceAndOneNotHadOffersNone()
    {
        Town.Enter(server, 5120, "Complete");
        Finger.TapAction(Finger.TapObject(GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().talkTree), ActionButtonID.ClothCategory);
        var collections = Opened<EquipmentCategoryWidget>("Equipment Category Widget");
        var slots = collections.transform.Find("DRT/Slots/Grid").GetComponent<UIReuseGrid>().ViewCells.Cast<EquipmentCategorySlot>().ToList();

        // The women's outfit, whose pieces she has all had, offers its reward; the men's does not.
        Assert.True(slots[0].transform.Find("Reward/On").gameObject.activeSelf);
        Assert.True(slots[1].transform.Find("Reward/Off").gameObject.activeSelf && !slots[1].transform.Find("Reward/On").gameObject.activeSelf);

        int crystal = Me.Money.Crystal;
        EventDelegate.Execute(slots[0].transform.Find("Reward/On").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Me.Money.Crystal == crystal + 5 && slots[0].transform.Find("Reward/Complete").gameObject.activeSelf));
        Assert.False(slots[0].transform.Find("Reward/On").gameObject.activeSelf);
        Assert.Contains(1, Me.ClothCollection.RewardedList);
    }

    /// <summary>Into the town as a player above level 5, whose login brings the asset server's numbered bundles (the advert
    /// letter's model is in the Prop bundle 0), while the ad network (its test switch) has an ad: the town places the
    /// advert letter. The letter is tapped and picked up, which opens its widget.</summary>
    GameServer.Player PickUpAdvertLetter(long avatarId, string nickname)
    {
        FyberPlugin.RewardedVideo.AdForTest = true;
        var player = server.AddPlayer(avatarId, nickname);
        player.Avatar.AvatarLevel.Level = 6;
        Town.Login(avatarId);
        Town.Ready();
        var letter = ManagerBase<LetterManager>.Instance.FindAdvertController(new InstanceID(IdentifierType.LetterAdvert, 77778L));
        Assert.NotNull(letter?.GetGameObject());
        Finger.TapOn(letter.GetGameObject());
        Assert.Equal("2", Opened<LetterAdvertWidget>("Letter Advert Widget").transform.Find("Child/Reward/Crystal/Value").GetComponent<UILabel>().text);
        return player;
    }

    static bool AdvertLetterGone()
    {
        return ManagerBase<LetterManager>.Instance.FindAdvertController(new InstanceID(IdentifierType.LetterAdvert, 77778L)) == null
            && UIManager.Instance.GetCurrentState() == UIState.Normal;
    }

    [Fact]
    public void AdvertLetterPlaysItsAdForItsCrystals()
    {
        try
        {
            var player = PickUpAdvertLetter(5131, "Viewer");
            int crystal = Me.Money.Crystal;
            JobTap.On(Widget<LetterAdvertWidget>("Letter Advert Widget"), "Child/Play");
            Assert.True(Town.RunFrames(() => AdvertLetterGone() && Me.Money.Crystal == crystal + 2));
            Assert.Contains(Me.LastAdverts, a => a.AdvertRef == 8901);
            Assert.Equal(crystal + 2, player.Avatar.AvatarMoney.Crystal);
        }
        finally { FyberPlugin.RewardedVideo.AdForTest = false; }
    }

    [Fact]
    public void AdvertLetterWhoseAdIsGoneByTheTapGivesItsFailRewardAndTheOutOfAdvertAlert()
    {
        try
        {
            PickUpAdvertLetter(5132, "Latecomer");
            // The ad network's ad is gone before the tap on play.
            FyberPlugin.RewardedVideo.AdForTest = false;
            int crystal = Me.Money.Crystal, heart = Me.Money.Heart;
            JobTap.On(Widget<LetterAdvertWidget>("Letter Advert Widget"), "Child/Play");
            Assert.True(Town.RunFrames(() => AdvertLetterGone() && Me.Money.Heart == heart + 3));
            Assert.Contains(Resources.FindObjectsOfTypeAll<FloatingMessage>(), m => m.GetComponentInChildren<UILabel>().text == "No advert to watch now");
            Assert.Equal(crystal, Me.Money.Crystal);
        }
        finally { FyberPlugin.RewardedVideo.AdForTest = false; }
    }

    [Fact]
    public void AdvertLetterThrownAwayIsAbandonedWithNoReward()
    {
        try
        {
            var player = PickUpAdvertLetter(5133, "Tidy");
            int crystal = Me.Money.Crystal, heart = Me.Money.Heart;
            JobTap.On(Widget<LetterAdvertWidget>("Letter Advert Widget"), "Child/Remove");
            Assert.True(Town.RunFrames(() => AdvertLetterGone() && player.Avatar.AdvertList.Any(a => a.AdvertRef == 8901)));
            Assert.True(Town.RunFrames(() => Me.LastAdverts.Any(a => a.AdvertRef == 8901)));
            Assert.Equal((crystal, heart), (Me.Money.Crystal, Me.Money.Heart));
        }
        finally { FyberPlugin.RewardedVideo.AdForTest = false; }
    }

    [Fact]
    public void AThemePickTakesItsTicketAndGivesASet()
    {
        var player = Town.Enter(server, 5140, "Picker");
        Assert.Equal(1, Me.Ticket.FindItemByRefID(7201));
        JobTap.Hud("OnClickPropStore");
        var store = Opened<PropStoreWidget>("Prop Store Widget");
        var garden = store.pickSetGrid.ViewCells.Cast<PropPickSetSlot>().First(t => t.pickData.ThemeShop.ID == 1);

        // The one-ticket pick: the ticket is taken, and one of the group's sets (a bench or a lamp) given.
        int sets = Me.GetUnusedArtifactItemCount(9601) + Me.GetUnusedArtifactItemCount(9602);
        JobTap.On(garden, "SelectPick/1");
        Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefID(7201) == 0 && Me.GetUnusedArtifactItemCount(9601) + Me.GetUnusedArtifactItemCount(9602) == sets + 1));
        Assert.Equal(1, player.Avatar.Artifact.ArtifactItemList.Where(a => a.ArtifactRef == 9601 || a.ArtifactRef == 9602).Sum(a => a.ItemCount));
        Assert.DoesNotContain(player.Avatar.TicketList, t => t.TicketRef == 7201);

        // The reveal, over its stage (the UI camera off meanwhile), ends on the set given: one artifact, its count, in the arc.
        Assert.True(Town.RunFrames(() => Widget<PropThemePickWidget>("Prop Theme Pick Widget") is PropThemePickWidget w
            && w.transform.Find("Child/All/00") is Transform s && s.Find("Label").GetComponent<UILabel>().text == "1"
            && w.transform.Find("Child/Buttons").gameObject.activeSelf));
        var reveal = Widget<PropThemePickWidget>("Prop Theme Pick Widget");
        var slot = reveal.transform.Find("Child/All/00");
        Assert.Equal(1, slot.parent.childCount);
        Assert.True(slot.Find("Artifact").gameObject.activeSelf && !slot.Find("Specialty").gameObject.activeSelf);
        Assert.False(WidgetManager.Instance.GetCamera().gameObject.activeSelf);
        Assert.False(reveal.transform.Find("Child/Buttons/1").gameObject.activeSelf || reveal.transform.Find("Child/Buttons/2").gameObject.activeSelf);

        // A second after every set is shown (and no ticket left for another pick), the player's tap closes it: the stage
        // gone, the store again.
        float shown = Time.time;
        Assert.True(Town.RunFrames(() => Time.time > shown + 1.1f));
        EventDelegate.Execute(reveal.transform.Find("Child/Touch").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => !reveal.gameObject.activeSelf && UnityEngine.Object.FindObjectOfType<PropStoreThemePick>() == null));
        Assert.True(WidgetManager.Instance.GetCamera().gameObject.activeSelf);
        Assert.True(store.gameObject.activeInHierarchy);
    }

    [Fact]
    public void APaidStorePurchaseIsRefusedAtItsCollectAsTheReceiptCantBeVerified()
    {
        var player = Town.Enter(server, 5141, "Payer");
        int coin = Me.Money.Coin;
        try
        {
            CylarixHubNative.CylarixHubBridge.PaidForTest = true;
            JobTap.Hud("OnClickAddCoin");
            Assert.True(Town.RunFrames(() => Widget<CoinShopWidget>("Coin Shop Widget") is CoinShopWidget w && w.IsExpanded()));
            var coins = Widget<CoinShopWidget>("Coin Shop Widget");
            JobTap.On(coins.slots.Find("0"), "Button");
            Assert.True(Town.RunFrames(() => server.Received<SaleItemPaymentCollectReq>().Length > 0));
            // The client says the payment failed (the purchase left unconsumed for another try).
            Assert.True(Town.RunFrames(() => UnityEngine.Object.FindObjectOfType<SystemMessageWidget>() is SystemMessageWidget m && m.IsExpanded() && !CylarixHubMain.Instance.InProgressIAP()));
        }
        finally { CylarixHubNative.CylarixHubBridge.PaidForTest = false; }
        Assert.Equal(coin, Me.Money.Coin);
        Assert.Equal(coin, player.Avatar.AvatarMoney.Coin);
    }
}
