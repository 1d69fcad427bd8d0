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

    /// <summary>Into the town, ready to play (as Town.Enter); a player who has played up to the level, spent coins, or earned
    /// the town field points.</summary>
    GameServer.Player Enter(long avatarId, string nickname, short level = 1, int coins = -1, int fieldPoints = 0, Action<GameServer.Player> before = null)
    {
        if (level == 1 && coins < 0 && fieldPoints == 0 && before == null)
            return Town.Enter(server, avatarId, nickname);
        var player = server.AddPlayer(avatarId, nickname);
        player.Avatar.AvatarLevel.Level = level;
        if (coins >= 0)
            player.Avatar.AvatarMoney.Coin = coins;
        player.Town.FieldPoint = fieldPoints;
        before?.Invoke(player);
        Town.Login(avatarId);
        Town.Ready();
        return player;
    }

    /// <summary>A tap on the house's Enter: the player walks to the door, and the interior is loaded with its grid.</summary>
    static void EnterHouse()
    {
        Finger.TapAction(Finger.TapObject(BuildingManager.Instance.FindHouseController().GetGameObject()), ActionButtonID.BuildingEnter);
        Assert.True(Town.RunFrames(() => !DataManager.Instance.IsOutdoor() && WidgetManager.Instance.sceneFXState != SceneFXState.Play
            && UIManager.Instance.GetCurrentState() == UIState.Normal && ManagerBase<GridSystem>.Instance.GetDimension(false).width > 0));
        // The visit ends a few frames on, telling the scene changed (the UI goes back to its basic state then).
        Town.RunFrames(5);
    }

    /// <summary>A stored prop dragged up from its slot of the menu by the finger, as the UI camera tells it: the finger put
    /// down on the slot (the UI camera, the event's camera, tells the slot it is pressed; the slot notes the finger there),
    /// moved up out of the menu (80 up starts placing the prop, PropSelectSlot.Update / PlaceIndoorSlot.Update) and on over
    /// the town, the prop following it, to the screen's middle (or right of it, or above), and lifted there.</summary>
    static void DragFromSlot(GameObject slot, float right = 0f, float up = 0f)
    {
        Town.RunFrames(3);
        var ui = WidgetManager.Instance.GetCamera();
        var at = ui.WorldToScreenPoint(slot.transform.position);
        Vector3 from = new Vector3(at.x, at.y), lifted = from + new Vector3(0f, 120f), to = new Vector3(Screen.width / 2f + right, Screen.height / 2f + up);
        Assert.InRange(from.x, 0, Screen.width);
        Assert.InRange(from.y, 0, Screen.height);
        var camera = UICamera.currentCamera;
        UICamera.currentCamera = ui;
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pos = from, lastPos = from, pressed = slot, dragged = slot, current = slot };
        Input.Touch(from);
        PlayerLoop.RunFrame();
        slot.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        PlayerLoop.RunFrame();
        touch.dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        for (int i = 1; i <= 15; i++)
        {
            var next = i <= 5 ? Vector3.Lerp(from, lifted, i / 5f) : Vector3.Lerp(lifted, to, (i - 5) / 10f);
            touch.lastPos = touch.pos;
            touch.delta = (UnityEngine.Vector2)next - touch.pos;
            touch.pos = next;
            touch.totalDelta += touch.delta;
            touch.dragged.SendMessage("OnDrag", touch.delta, SendMessageOptions.DontRequireReceiver);
            Input.Touch(next);
            PlayerLoop.RunFrame();
        }
        touch.dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        Input.Release();
        PlayerLoop.RunFrame();
        UICamera.currentCamera = camera;
    }

    /// <summary>The slot of a prop in the open field-deco menu (of a piece in the open home-deco menu), once it shows it.</summary>
    static GameObject PropSlot(int artifact)
    {
        return Slot("PropSelect Widget", () => WidgetManager.Instance.GetWidget<PropSelectWidget>("PropSelect Widget").FindSlot(artifact));
    }

    static GameObject IndoorSlot(int furniture)
    {
        return Slot("Place Indoor Widget", () => WidgetManager.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").FindSlot(furniture));
    }

    static GameObject Slot(string widgetId, Func<GameObject> find)
    {
        GameObject slot = null;
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive(widgetId) && (slot = find()) != null && slot.activeInHierarchy));
        // The menu slides up from the bottom (past its place, and back): the slot is taken where it comes to rest.
        var ui = WidgetManager.Instance.GetCamera();
        Vector3 last = ui.WorldToScreenPoint(slot.transform.position);
        int still = 0;
        Assert.True(Town.RunFrames(() =>
        {
            var at = ui.WorldToScreenPoint(slot.transform.position);
            still = Vector3.Distance(at, last) < 0.01f ? still + 1 : 0;
            last = at;
            return still >= 10;
        }));
        return slot;
    }

    [Fact]
    public void PropMenuListsStorageAndABlockedCellPlacesNothing()
    {
        Enter(5101, "Placer");
        var data = DataManager.Instance;
        Assert.Equal(2, data.GetMyAvatar().GetUnusedArtifactItemCount(30001));

        // The HUD's field-deco menu lists the two props in storage.
        JobTap.On(WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"), "LB/H/FieldDeco");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("PropSelect Widget")));
        var menu = WidgetManager.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
        Town.RunFrames(3);
        Assert.NotNull(menu.FindSlot(30001));
        Assert.NotNull(menu.FindSlot(30002));

        // A slot held a while shows its prop's tooltip, the prop's name and description; let go, the tooltip goes.
        var held = menu.FindSlot(30002).GetComponent<UIEventTrigger>();
        EventDelegate.Execute(held.onPress);
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Tooltip Prop Action")));
        var tooltip = WidgetManager.Instance.GetWidget<TooltipPropAction>("Tooltip Prop Action");
        Assert.Equal("Lamp", tooltip.transform.Find("Child/Title").GetComponent<UILabel>().text);
        EventDelegate.Execute(held.onRelease);
        Assert.True(Town.RunFrames(() => !WidgetManager.Instance.IsWidgetActive("Tooltip Prop Action")));

        // A slot dragged up starts placing its prop under the finger: there the road, off the estate.
        int sent = server.Received<FieldDecoAddReq>().Length;
        DragFromSlot(PropSlot(30001));

        // On a blocked cell the move buttons offer no Place, only its blocked mark: nothing is sent, and placing goes on.
        MoveOutdoorWidget buttons = null;
        Assert.True(Town.RunFrames(() => (buttons = WidgetManager.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget")) != null && buttons.IsExpanded()));
        Assert.False(buttons.transform.Find("Child/Buttons/Place").gameObject.activeSelf);
        Assert.True(buttons.transform.Find("Child/Buttons/PlaceOff").gameObject.activeSelf);
        Town.RunFrames(10);
        Assert.Equal(sent, server.Received<FieldDecoAddReq>().Length);
        Assert.Equal(UIState.PlaceOutdoor, UIManager.Instance.GetCurrentState());
        Assert.Equal(2, data.GetMyAvatar().GetUnusedArtifactItemCount(30001));
    }

    /// <summary>A tap on a button of the MoveOutdoor (MoveIndoor) Widget beside the prop being placed or moved, once it is open.</summary>
    static void TapMoveOutdoor(string button)
    {
        TapMove("MoveOutdoor Widget", button);
    }

    static void TapMove(string widgetId, string button)
    {
        WidgetBaseEx widget = null;
        Assert.True(Town.RunFrames(() => (widget = WidgetManager.Instance.GetWidget<WidgetBaseEx>(widgetId)) != null && widget.IsExpanded()));
        EventDelegate.Execute(widget.transform.Find("Child/Buttons/" + button).GetComponent<UIButton>().onClick);
    }

    [Fact]
    public void TwoPropsArePlacedOnTheEstateThenOneIsMovedAndStoredBack()
    {
        var player = Enter(5102, "Decorator");
        var data = DataManager.Instance;

        // The player walks over to the estate (the camera, that the menu turns back to the player, follows), opens the HUD's
        // field-deco menu and drags a stored prop up from its slot.
        Finger.WalkNear(MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(40, 40), 0f), 3f);
        JobTap.On(WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"), "LB/H/FieldDeco");
        DragFromSlot(PropSlot(30001));

        // Place puts it down, and the menu is back; the other one, dragged up beside it, is put down too.
        TapMoveOutdoor("Place");
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(30001) == 1 && FieldDecoManager.Instance.FindController(1) != null
            && UIManager.Instance.GetCurrentState() == UIState.PlaceOutdoorReady));
        DragFromSlot(PropSlot(30001), 200f);
        TapMoveOutdoor("Place");
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(30001) == 0 && FieldDecoManager.Instance.FindController(2) != null
            && UIManager.Instance.GetCurrentState() == UIState.PlaceOutdoorReady));
        Assert.Equal(2, player.Town.FieldDecoList.Count);
        // A tap on the ground closes the menu.
        Finger.Tap(new Vector3(Screen.width / 2f, Screen.height * 0.8f));
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));

        // A long press on the first one takes it up; dragged three cells west, turned and put down, the move goes out.
        var first = FieldDecoManager.Instance.FindController(1).GetGameObject();
        var placed = player.Town.FieldDecoList[0];
        int x = placed.Pos.X, y = placed.Pos.Y;
        var direction = placed.Direction;
        var from = first.transform.position + Vector3.up * 0.5f;
        Finger.Press(Finger.At(from), () => UIManager.Instance.GetCurrentState() == UIState.PlaceOutdoorSelect);
        Finger.Drag(Finger.At(from), Finger.At(new UnityEngine.Vector2(x - 3, y)));
        TapMoveOutdoor("Rotate");
        TapMoveOutdoor("Place");
        Assert.True(Town.RunFrames(() => server.Received<FieldDecoMoveReq>().Length == 1 && player.Town.FieldDecoList[0].Direction != direction));
        Assert.Equal((x - 3, y), (player.Town.FieldDecoList[0].Pos.X, player.Town.FieldDecoList[0].Pos.Y));

        // The other one, long pressed, is stored back: it leaves the town, and storage holds one again.
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
        Finger.Press(Finger.At(FieldDecoManager.Instance.FindController(2).GetGameObject().transform.position + Vector3.up * 0.5f), () => UIManager.Instance.GetCurrentState() == UIState.PlaceOutdoorSelect);
        TapMoveOutdoor("Retrieval");
        Assert.True(Town.RunFrames(() => data.GetMyAvatar().GetUnusedArtifactItemCount(30001) == 1 && FieldDecoManager.Instance.FindController(2) == null));
        Assert.Single(player.Town.FieldDecoList);
    }

    [Fact]
    public void HouseIsEnteredByItsDoorAndFurnitureModeOpens()
    {
        Enter(5601, "Homebody");

        // A tap on the house offers Enter: the player walks to the door, and the house's interior is loaded with its grid.
        EnterHouse();
        var grid = ManagerBase<GridSystem>.Instance;
        Assert.Equal(DataManager.Instance.GetHouse().InteriorId, DataManager.Instance.GetWorldScene().InteriorID);
        // The floor is walkable; its north side is a wall that holds wall items.
        Assert.True(grid.IsWalkable(false, 0, 0) && !grid.isEdgeGird(0, 0));
        Assert.True(grid.isEdgeGird(0, 3));

        // The HUD's home-deco menu turns to furniture placing.
        JobTap.On(WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"), "LB/H/HomeDeco");
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorReadey));
    }

    [Fact]
    public void FurnitureAndWallpaperArePlacedIndoorsAndAPieceIsTakenBack()
    {
        var player = Enter(5602, "Furnisher");
        EnterHouse();
        var storage = DataManager.Instance.GetMyAvatar().FurnitureStorage;
        JobTap.On(WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"), "LB/H/HomeDeco");
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorReadey));

        // A chair dragged up from its slot stands under the finger, in the room's middle (a little behind the door, where the
        // player came in); OK places it from storage.
        DragFromSlot(IndoorSlot(40001), up: 100f);
        TapMove("MoveIndoor Widget", "Place");
        Assert.True(Town.RunFrames(() => player.Town.House.DecoItemList.Count == 1 && UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorReadey));
        var chair = FurnitureManager.Instance.FindController(new InstanceID(IdentifierType.Furniture, 1));
        Assert.NotNull(chair);
        Assert.Equal(0, storage.GetItem(40001).UnusedCount);

        // A table on the chair's cell is blocked: the buttons offer no Place, and nothing is sent; it is cancelled.
        DragFromSlot(IndoorSlot(40002), up: 100f);
        MoveIndoorWidget buttons = null;
        Assert.True(Town.RunFrames(() => (buttons = WidgetManager.Instance.GetWidget<MoveIndoorWidget>("MoveIndoor Widget")) != null && buttons.IsExpanded()));
        Assert.False(buttons.transform.Find("Child/Buttons/Place").gameObject.activeSelf);
        Town.RunFrames(10);
        Assert.Single(player.Town.House.DecoItemList);
        TapMove("MoveIndoor Widget", "Cancel");

        // A wall clock hangs on the nearest wall.
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorReadey));
        DragFromSlot(IndoorSlot(40003));
        TapMove("MoveIndoor Widget", "Place");
        Assert.True(Town.RunFrames(() => player.Town.House.DecoItemList.Count == 2 && FurnitureManager.Instance.FindController(new InstanceID(IdentifierType.Furniture, 2)) != null));
        var clock = player.Town.House.DecoItemList[1].Pos;
        Assert.True(ManagerBase<GridSystem>.Instance.isEdgeGird(clock.X, clock.Y));
        // The house tooltip, shown again for the clock, hides again once its points have counted up.
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<TooltipHouse>("Tooltip House") is TooltipHouse t && !t.IsExpanded()));

        // The menu's wallpaper tab lists the wallpaper alone; the wallpaper goes on the wall slot nearest the finger.
        Town.RunFrames(3);
        var menu = WidgetManager.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget");
        JobTap.On(menu, "Child/Tabs/1");
        Assert.True(Town.RunFrames(() => menu.FindSlot(40004) != null && menu.FindSlot(40004).activeSelf && menu.FindSlot(40002)?.activeSelf != true));
        DragFromSlot(IndoorSlot(40004));
        TapMove("MoveIndoor Widget", "Place");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetInterior<HouseInteriorData>(DataManager.Instance.GetHouse().InteriorId).WallpaperList.Exists(w => w.FurnitureRef == 40004)));
        Assert.Contains(player.Town.House.WallPaperList, w => w.FurnitureRef == 40004);

        // Cancel ends the papering, a tap on the floor closes the menu; the chair, long pressed, is taken back to storage by its buttons.
        TapMove("MoveIndoor Widget", "Cancel");
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorReadey));
        Finger.Tap(new Vector3(Screen.width / 2f, Screen.height * 0.8f));
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
        Finger.Press(Finger.At(chair.GetGameObject().transform.position + Vector3.up * 0.5f), () => UIManager.Instance.GetCurrentState() == UIState.PlaceIndoorSelect);
        TapMove("MoveIndoor Widget", "Retrieval");
        Assert.True(Town.RunFrames(() => storage.GetItem(40001).UnusedCount == 1 && player.Town.House.DecoItemList.Count == 1));
        Assert.Null(FurnitureManager.Instance.FindController(new InstanceID(IdentifierType.Furniture, 1)));
    }

    [Fact]
    public void HouseIsUpgradedToItsNextGrade()
    {
        // The next grade takes planks and nails: the builder's barn holds the nails, and the one plank of a new player.
        var materials = new[] { server.Tables.House[2].Material1, server.Tables.House[2].Material2 };
        Enter(5301, "Builder", level: 6, before: p => server.Stuff(p, materials[1].ItemRef, materials[1].Count));
        var house = BuildingManager.Instance.FindHouseController();
        Assert.Equal(1, DataManager.Instance.GetMyHouse().HouseRef.ID);

        // A tap on the house offers the upgrade; it opens the upgrade widget with the next grade.
        Finger.TapAction(Finger.TapObject(house.GetGameObject()), ActionButtonID.HouseUpgrade);
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Building Upgrade Widget")));
        var widget = WidgetManager.Instance.GetWidget<BuildingUpgradeWidget>("Building Upgrade Widget");
        Town.RunFrames(3);
        Assert.Equal("House 2", widget.transform.Find("Child/Info/After/Grade").GetComponent<UILabel>().text);

        // OK opens what it takes, the plank short: its crystal button, confirmed, buys it, and OK is on.
        JobTap.On(widget, "Child/Button");
        var requirement = widget.requirementView.GetComponent<BuildingUpgradeReqWidget>();
        Assert.True(Town.RunFrames(() => requirement.IsExpanded()));
        var planks = requirement.materialView.Find("0");
        Assert.Equal("1/" + materials[0].Count, planks.Find("Qtys").GetComponent<UILabel>().text);
        var ok = requirement.transform.Find("Child/Button").GetComponent<TButtonEnabler>();
        Assert.False(ok.enableButton);
        int crystals = DataManager.Instance.GetMyAvatar().Money.Crystal, price = int.Parse(planks.Find("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);
        JobTap.On(planks.Find("Crystal/Crystal"));
        JobTap.Confirm(planks.Find("Crystal/Crystal"));
        Assert.True(Town.RunFrames(() => ok.enableButton));
        Assert.Equal(crystals - price, DataManager.Instance.GetMyAvatar().Money.Crystal);
        var held = materials.Select(m => DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(m.ItemRef)).ToArray();

        // Its OK sends the upgrade, and the house stands in its next grade.
        JobTap.On(widget, "Requirement/Child/Button");
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyHouse().HouseRef.ID == 2));
        Assert.Equal(2, server.PlayerOf(5301).Town.House.HouseRef);
        Assert.True(Town.RunFrames(() => materials.Select((m, i) => DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(m.ItemRef) == held[i] - m.Count).All(taken => taken)));
    }

    [Fact]
    public void SiteOpensOnceTheTownHasItsFieldPoints()
    {
        Enter(5401, "Opener");
        var sites = SiteManager.Instance;
        var first = sites.FindController(new InstanceID(IdentifierType.Site, 101));
        var second = sites.FindController(new InstanceID(IdentifierType.Site, 102));
        Assert.NotNull(first);
        Assert.NotNull(second);

        // The second site asks for 30 field points, the town has none: its lock widget shows the points.
        Finger.TapOn(second.GetGameObject());
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Field Point Lock Widget")));
        Assert.False(WidgetManager.Instance.GetWidget<SiteWidget>("Site Widget")?.IsExpanded() ?? false);

        // The first one opens: its widget's Expand sends the opening, and the site is open.
        Finger.TapOn(first.GetGameObject());
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Site Widget")));
        var widget = WidgetManager.Instance.GetWidget<SiteWidget>("Site Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        JobTap.On(widget, "Child/Expand");
        Assert.True(Town.RunFrames(() => server.PlayerOf(5401).Town.SiteList.Contains(101)));
    }

    [Fact]
    public void LockedSiteOpensWithItsFieldPointsAndMaterialsCrystalsBuyingTheLackingPlanks()
    {
        var player = Enter(5402, "Expander", fieldPoints: 30);
        var site = SiteManager.Instance.FindController(new InstanceID(IdentifierType.Site, 102));

        // Its 30 field points reached, the second site opens its widget: two nails held of two, one plank of three.
        Finger.TapOn(site.GetGameObject());
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Site Widget")));
        var widget = WidgetManager.Instance.GetWidget<SiteWidget>("Site Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        var planks = widget.transform.Find("Child/Needs/1");
        var expand = widget.transform.Find("Child/Expand").GetComponent<TButtonEnabler>();
        Assert.Equal("1/3", planks.Find("Qtys").GetComponent<UILabel>().text);
        Assert.Equal("4", planks.Find("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);
        Assert.False(expand.enableButton);

        // The crystals buy the two lacking planks, and Expand opens the site with its materials.
        int crystals = DataManager.Instance.GetMyAvatar().Money.Crystal;
        JobTap.On(widget, "Child/Needs/1/Crystal/Crystal");
        Assert.True(Town.RunFrames(() => expand.enableButton));
        Assert.Equal(crystals - 4, DataManager.Instance.GetMyAvatar().Money.Crystal);
        JobTap.On(widget, "Child/Expand");
        Assert.True(Town.RunFrames(() => player.Town.SiteList.Contains(102) && DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(21002) == 0));
        Assert.Equal(0, DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(21001));
    }

    [Fact]
    public void DockIsRebuiltWithCrystalsForTheLackingCoinsUntilItStands()
    {
        var player = Enter(5501, "Docker", coins: 100);
        var id = new InstanceID(IdentifierType.SlotBuilding, 201);
        Assert.Equal(1, ((SlotBuildingData)DataManager.Instance.GetBuilding(id)).BuildingRef.ID);

        // A tap on the broken dock offers its repair for 300 coins; with 100, the crystal payment asks 20 crystals (the 200 lacking at 10 a crystal).
        Finger.TapAction(Finger.TapObject(BuildingManager.Instance.FindController(id).GetGameObject()), ActionButtonID.BuildingRepair);
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("Building Repair Widget")));
        var widget = WidgetManager.Instance.GetWidget<BuildingRepairWidget>("Building Repair Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        JobTap.On(widget, "Msg/Repair");
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.IsWidgetActive("CrystalPayment Widget")));
        var payment = WidgetManager.Instance.GetWidget<CrystalPaymentWidget>("CrystalPayment Widget");
        Assert.Equal("20", payment.crystalCountText.text);
        Assert.True(Town.RunFrames(() => payment.IsExpanded()));
        int crystals = DataManager.Instance.GetMyAvatar().Money.Crystal;

        // OK, confirmed, buys the coins, and the repair goes out: the dock is rebuilt, paid for.
        JobTap.On(payment, "Child/Count");
        JobTap.Confirm(payment.transform.Find("Child/Count"));
        Assert.True(Town.RunFrames(() => ((SlotBuildingData)DataManager.Instance.GetBuilding(id)).BuildingRef.ID == 2));
        Assert.Equal(crystals - 20, DataManager.Instance.GetMyAvatar().Money.Crystal);
        Assert.Equal(0, DataManager.Instance.GetMyAvatar().Money.Coin);

        // Under construction until a tap once its time is up: the dock stands.
        Assert.True(Town.RunFrames(() => ((SlotBuildingData)DataManager.Instance.GetBuilding(id)).BuildingState == BuildingStateType.BUILDPREPARE));
        Finger.TapOn(BuildingManager.Instance.FindController(id).GetGameObject());
        Assert.True(Town.RunFrames(() => player.Town.SlotBuildingList[0].State == SlotBuildingState.Normal
            && ((SlotBuildingData)DataManager.Instance.GetBuilding(id)).BuildingState != BuildingStateType.BUILDPREPARE));
    }
}
