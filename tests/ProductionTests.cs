using System;
using System.Linq;
using QuavaRix.Blueprint;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The production jobs from the town: farm, ranch, fruit trees, factory, storage, skills.</summary>
public class ProductionTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public ProductionTests(LoginServer fixture) { server = fixture.Server; }

    static MyAvatarData Me => ManagerBase<DataManager>.Instance.GetMyAvatar();

    /// <summary>Logs in a known player whose saved state the setup changed first (as a past session left it).</summary>
    GameServer.Player Enter(long avatarId, string nickname, Action<GameServer.Player> before = null)
    {
        var player = server.AddPlayer(avatarId, nickname);
        if (before != null)
            before(player);
        // To the title once (logging out a player a test before left in the town), where the login of this player starts.
        CylarixHubPlugin.SetShardId(avatarId.ToString());
        Town.ToTitle();
        // Until the town is loaded and its HUD up, as the player finds it.
        Assert.True(Town.RunFrames(() => GameManager.IsTownConfigured() && GameManager.Account.UserID == avatarId
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && ManagerBase<DataManager>.Instance.townLoadFinished));
        return player;
    }

    static GameObject[] Plots(GameServer.Player player, int count)
    {
        var plots = player.Town.FarmList.Take(count).Select(f => ManagerBase<FarmManager>.Instance.FindController(f.FarmNo).GetGameObject()).ToArray();
        Assert.Equal(count, plots.Length);
        return plots;
    }

    /// <summary>The player walks round the south of the two sites (between the start and the farm, the factory and the
    /// house) on the way to them.</summary>
    static void PastTheSites() { Finger.WalkNear(new Vector3(66f, 0f, 38f), 3f); }

    /// <summary>The point over an object where a finger's drag takes it.</summary>
    static Vector3 Over(GameObject target) { return target.transform.position + Vector3.up * 0.5f; }

    /// <summary>The point of an animal that the camera sees (the game's ray meets it first): an animal standing in front
    /// of another on the screen hides a part of it, where a drag takes only the one in front.</summary>
    static Vector3 InSight(GameObject animal)
    {
        var camera = GameManager.Scene.MainCamera;
        var bounds = animal.GetComponentInChildren<Collider>().bounds;
        var steps = new[] { 0f, 0.2f, -0.2f, 0.4f, -0.4f };
        foreach (var up in steps)
            foreach (var side in steps)
            {
                var point = bounds.center + new Vector3(side * bounds.size.x, up * bounds.size.y, 0f);
                if (InputManager.Instance.GetRaycastHitObject(camera.ScreenPointToRay(camera.WorldToScreenPoint(point)), 40f) == animal)
                    return point;
            }
        return Over(animal);
    }

    /// <summary>A tap on an empty plot opens the seed picker; its seed dragged over two plots plants both.</summary>
    static void Plant(GameObject[] plots, int seed)
    {
        PastTheSites();
        Finger.TapOn(plots[0], () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Seed Widget"));
        var seeds = ManagerBase<WidgetManager>.Instance.GetWidget<CropSeedWidget>("Crop Seed Widget");
        Assert.True(Town.RunFrames(() => seeds.GetButton(seed) != null));
        Finger.DragOut(seeds.GetButton(seed).gameObject, new Vector2(0f, -80f), plots.Select(Over).ToArray());
    }

    /// <summary>A tap on a grown plot offers the harvest; its button, dragged over the plots, harvests them.</summary>
    static void Harvest(GameObject[] plots)
    {
        PastTheSites();
        var menu = Finger.TapObject(plots[0]);
        Finger.DragOut(menu.GetButton(ActionButtonID.FarmHarvest).gameObject, Vector2.zero, plots.Select(Over).ToArray());
    }

    [Fact]
    public void FarmPlantsTwoPlotsAndHarvestsIntoTheSilo()
    {
        var player = Enter(5101, "Farmer");
        var plots = Plot(player);
        int seeds = Me.SeedStorage.FindItemByRefID(1101);

        Plant(plots, 1101);
        Assert.True(Town.RunFrames(() => plots.All(p => Farm(p).GetData().HasCrop())));
        Assert.Equal(seeds - 2, Me.SeedStorage.FindItemByRefID(1101));
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));

        // The crops grow for their cool time: not ready before it is up, grown when the player comes back after it.
        Assert.False(plots.Any(p => Farm(p).GetData().CanHavest()));
        Finger.TapOn(plots[0], () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Info Widget"));
        Assert.False(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"));
        // Back past the first half of the cool time (the watering), the crops show their middle stage until grown.
        ComeBackAfter(player, TimeSpan.FromSeconds(BlueprintStorage.Instance.Tables.Crop[1101].CoolTime * 60 / 2 + 5));
        plots = Plot(player);
        Assert.True(Town.RunFrames(() => plots.All(p => Farm(p).GetCropObject().transform.Find("DRT/1") is Transform t && t.gameObject.activeSelf)));
        ComeBackAfter(player, TimeSpan.FromMinutes(BlueprintStorage.Instance.Tables.Crop[1101].CoolTime));
        plots = Plot(player);
        Assert.True(plots.All(p => Farm(p).GetData().CanHavest()));

        // The grown crops, dragged over from the harvest action, go to the silo.
        Harvest(plots);
        Assert.True(Town.RunFrames(() => plots.All(p => !Farm(p).GetData().HasCrop())));
        Assert.True(Town.RunFrames(() => Me.SeedStorage.FindItemByRefID(1101) == seeds - 2 + 2 * BlueprintStorage.Instance.Tables.Crop[1101].FruitQty));
    }

    [Fact]
    public void FarmWithNoSeedAndNoCoinOpensTheCoinShop()
    {
        var player = Enter(5102, "Broke", p => { p.Avatar.AvatarMoney.Coin = 0; p.Avatar.Silo.SiloItemList.Clear(); p.Avatar.Silo.TypeCount = 0; });
        var plots = Plot(player);

        Plant(plots, 1101);
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Coin Shop Widget")));
        Town.RunFrames(10);
        Assert.False(plots.Any(p => Farm(p).GetData().HasCrop()));
    }

    [Fact]
    public void FarmHarvestStopsAtAFullSilo()
    {
        // The silo holds exactly its capacity once the two seeds are planted: the first plot's crop does not fit.
        var player = Enter(5103, "Full", p => p.Avatar.Silo.SiloCapacity = (short)(p.Avatar.Silo.TypeCount - 2));
        var plots = Plot(player);
        Plant(plots, 1101);
        Assert.True(Town.RunFrames(() => plots.All(p => Farm(p).GetData().HasCrop()) && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        ComeBackAfter(player, TimeSpan.FromMinutes(BlueprintStorage.Instance.Tables.Crop[1101].CoolTime));
        plots = Plot(player);

        Harvest(plots);
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Storage Full Widget")));
        Assert.True(plots.All(p => Farm(p).GetData().HasCrop()));
    }

    [Fact]
    public void FarmCropIsFinishedNowForItsCrystals()
    {
        var player = Enter(5112, "Hasty");
        var plots = Plot(player);
        Plant(plots, 1101);
        Assert.True(Town.RunFrames(() => plots.All(p => Farm(p).GetData().HasCrop()) && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        int crystals = Me.Money.Crystal;

        // A tap on a growing plot shows the crop's time left and the crystals that finish it now (up to 5 minutes: 2).
        Finger.TapOn(plots[0], () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Info Widget"));
        var info = ManagerBase<WidgetManager>.Instance.GetWidget<CropInfoWidget>("Crop Info Widget");
        Assert.True(Town.RunFrames(() => info.IsExpanded() && info.crystalCount.text == "2"));
        EventDelegate.Execute(info.transform.Find("Child/Button").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => Farm(plots[0]).GetData().CanHavest() && Me.Money.Crystal == crystals - 2));
        Assert.Equal(crystals - 2, player.Avatar.AvatarMoney.Crystal);
        Assert.False(Farm(plots[1]).GetData().CanHavest());

        // With too few crystals, the crystal shop opens and the crop grows on.
        player.Avatar.AvatarMoney.Crystal = 1;
        Assert.True(Town.RunFrames(() => !Farm(plots[1]).Locked && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        Finger.Tap(Finger.At(Over(plots[1])));
        Assert.True(Town.RunFrames(() => info.IsExpanded() && info.crystalCount.text == "2"));
        EventDelegate.Execute(info.transform.Find("Child/Button").GetComponent<UIButton>().onClick);
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Diamond Shop Widget")));
        Assert.False(Farm(plots[1]).GetData().CanHavest());
    }

    [Fact]
    public void FactoryMakesTwoProductsAndCollectsThemIntoTheBarn()
    {
        // The player keeps only the corn that the corn juice takes, none of it growing on the farm, wheat for two wheat
        // juices, and room in the barn for two products.
        var player = Enter(5104, "Maker", p => { server.Seed(p, 1102, -1); server.Seed(p, 1101, 2); p.Avatar.Barn.BarnCapacity = (short)(p.Avatar.Barn.TypeCount + 2); });
        long factoryNo = player.Town.FactoryList[0].FactoryNo;
        var factory = ManagerBase<FactoryManager>.Instance.FindController(factoryNo).GetGameObject();
        var data = ManagerBase<DataManager>.Instance.GetFactory(factoryNo);
        int corn = Me.SeedStorage.FindItemByRefID(1102), wheat = Me.SeedStorage.FindItemByRefID(1101);

        // A tap on the factory opens its widget with the recipes of its type.
        PastTheSites();
        Finger.TapOn(factory, () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        Assert.True(Town.RunFrames(() => widget.recipesView.childCount == 2));

        // The corn juice would use up the last corn seeds: its drop asks first, listing the corn; the cancel makes
        // nothing, the OK makes it.
        var slots = widget.recipesView.GetComponentsInChildren<FactoryRecipeSlot>().ToList();
        var juice = slots.Single(s => s.recipe.Material1.ItemRef == 1102);
        foreach (var button in new[] { "Child/Cancel", "Child/Ok" })
        {
            Finger.DragOut(juice.gameObject, new Vector2(0f, -300f));
            CropSeedConfirmWidget confirm = null;
            Assert.True(Town.RunFrames(() => (confirm = ManagerBase<WidgetManager>.Instance.GetWidget<CropSeedConfirmWidget>("Crop Seed Confirm Widget")) != null
                && confirm.IsExpanded() && confirm.items.SequenceEqual(new[] { 1102 })));
            JobTap.On(confirm, button);
            Town.RunFrames(10);
            Assert.True(Town.RunFrames(() => !confirm.IsExpanded() && !data.IsLocked()
                && ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryNo).Products.Count == (button == "Child/Ok" ? 1 : 0)), button);
        }

        // Each other recipe dropped on the products starts it; the materials leave the silo.
        foreach (var slot in slots.Where(s => s != juice))
        {
            Assert.True(Town.RunFrames(() => !data.IsLocked()));
            Finger.DragOut(slot.gameObject, new Vector2(0f, -300f));
        }
        Assert.True(Town.RunFrames(() => !data.IsLocked() && ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryNo).Products.Count == 2));
        Assert.Equal(corn - 2, Me.SeedStorage.FindItemByRefID(1102));
        Assert.Equal(wheat - 2, Me.SeedStorage.FindItemByRefID(1101));

        // Made at once: the touch passing over the made products collects them, sent on release.
        Assert.True(Town.RunFrames(() => widget.completeGrid.GetComponentsInChildren<FactoryCompleteSlot>().Length == 2));
        var ui = ManagerBase<WidgetManager>.Instance.GetCamera();
        var icons = widget.completeGrid.GetComponentsInChildren<FactoryCompleteSlot>().Select(s => ui.WorldToScreenPoint(s.transform.Find("Icon").position)).ToList();
        Finger.Drag(new Vector3(icons[0].x, icons[0].y), new Vector3(icons[1].x, icons[1].y));
        Assert.True(Town.RunFrames(() => Me.StuffStorage.FindItemByRefID(2101) == 1 && Me.StuffStorage.FindItemByRefID(2102) == 1));
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryNo).Products.Count == 0));

        // The next product, touched, does not fit the full barn: Storage Full shows; its Close closes it with the
        // factory, and the same touch, the factory tapped again, shows it again.
        Assert.True(Town.RunFrames(() => !data.IsLocked()));
        Finger.DragOut(slots.Single(s => s != juice).gameObject, new Vector2(0f, -300f));
        for (int shown = 0; shown < 2; shown++)
        {
            if (shown > 0)
                Finger.TapOn(factory, () => (widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget")) != null && widget.IsExpanded());
            Assert.True(Town.RunFrames(() => widget.completeGrid.GetComponentsInChildren<FactoryCompleteSlot>().Length == 1));
            var icon = ui.WorldToScreenPoint(widget.completeGrid.GetComponentInChildren<FactoryCompleteSlot>().transform.Find("Icon").position);
            Finger.Drag(icon, icon + Vector3.up * 10f);
            StorageFullWidget full = null;
            Assert.True(Town.RunFrames(() => (full = ManagerBase<WidgetManager>.Instance.GetWidget<StorageFullWidget>("Storage Full Widget")) != null && full.IsExpanded()), "shown " + shown);
            JobTap.On(full, "Child/Close");
            Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
                && !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Storage Full Widget")));
        }
        Assert.Single(ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryNo).Products);
    }

    [Fact]
    public void RanchCollectsTwoAnimalsProductsIntoTheBarnAndFeedsThem()
    {
        var player = Enter(5110, "Rancher");
        var ranch = player.Town.RanchList[0];
        var ranchObject = ManagerBase<RanchManager>.Instance.FindController(ranch.RanchNo).GetGameObject();
        var animals = ranch.LivestockList.Select(l => ManagerBase<LivestockManager>.Instance.FindController(ranch.RanchNo, l.LivestockNo)).ToArray();
        Assert.Equal(2, animals.Length);
        var product = BlueprintStorage.Instance.Tables.Livestock[ranch.LivestockList[0].LivestockRef].Product;
        int before = Me.StuffStorage.FindItemByRefID(product.ItemRef);

        // A tap on the ranch offers the gather; its button, dragged down out of the list (the move that turns the list's
        // drag into the button's own) and over the part of each animal that the camera sees, takes their products.
        PastTheSites();
        var over = animals.Select(a => (Func<Vector3>)(() => InSight(a.GetGameObject()))).ToArray();
        Finger.DragOut(Finger.TapObject(ranchObject).GetButton(ActionButtonID.RanchGather).gameObject, new Vector2(0f, -300f), over);
        Assert.True(Town.RunFrames(() => animals.All(a => a.GetData().IsHungry() && !a.Locked)));
        Assert.True(Town.RunFrames(() => Me.StuffStorage.FindItemByRefID(product.ItemRef) == before + 2 * product.Count));

        // Hungry now: the feed action, dragged over both, feeds them from the barn's feed.
        int feedRef = animals[0].GetData().LivestockRef.Feed;
        int feedBefore = Me.StuffStorage.FindItemByRefID(feedRef);
        Finger.DragOut(Finger.TapObject(ranchObject).GetButton(ActionButtonID.RanchFeed).gameObject, new Vector2(0f, -300f), over);
        // Fed, they make their products (in their time, not at once).
        Assert.True(Town.RunFrames(() => animals.All(a => !a.GetData().IsHungry() && !a.GetData().HasProduct() && !a.Locked)));
        Assert.Equal(feedBefore - 2, Me.StuffStorage.FindItemByRefID(feedRef));
    }

    [Fact]
    public void FruitTreesGiveTheirFruitToTheSilo()
    {
        var player = Enter(5111, "Orchard");
        var trees = player.Town.TreeList.Select(t => ManagerBase<TreeManager>.Instance.FindController(t.TreeNo)).ToArray();
        Assert.Equal(2, trees.Length);
        var fruits = trees.Select(t => t.GetData().TreeRef.FruitID).ToArray();
        var before = fruits.Select(f => Me.SeedStorage.FindItemByRefID(f)).ToArray();

        // A tap on a tree offers its harvest; the harvest button, dragged over both trees, picks their fruit.
        PastTheSites();
        var menu = Finger.TapObject(trees[0].GetGameObject());
        Finger.DragOut(menu.GetButton(ActionButtonID.TreeHarvest).gameObject, Vector2.zero, trees.Select(t => Over(t.GetGameObject())).ToArray());
        Assert.True(Town.RunFrames(() => trees.All(t => t.GetData().RemainCount == t.GetData().TreeRef.QuantityMax - 1 && !t.Locked)));
        Assert.True(Town.RunFrames(() => Enumerable.Range(0, 2).All(i => Me.SeedStorage.FindItemByRefID(fruits[i]) == before[i] + trees[i].GetData().TreeRef.Quantity)));
    }

    [Fact]
    public void StorageShowsTheSiloAndExpandsItWithTheBarnsGoods()
    {
        var player = Enter(5105, "Keeper");
        JobTap.Hud("OnClickStorage");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Storage Widget")));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");

        // The silo's two seeds, each a cell of the grid.
        Assert.True(Town.RunFrames(() => widget.uiGrid.Items.Count == 2));
        Assert.Equal(new[] { 1101, 1102 }, widget.uiGrid.Items.Cast<StorageCellData>().Select(c => c.RefID).OrderBy(id => id));
        Assert.Equal(2, widget.uiGrid.ViewCells.Count());

        // Expanding the silo takes the next grade's goods from the barn.
        var next = BlueprintStorage.Instance.GetNextWarehouse(true, BlueprintStorage.Instance.Tables.WareHouse[Me.SeedStorage.WareHouseRef].Grade);
        var upgrade = widget.expandView.GetComponent<StorageUpgradeWidget>();
        JobTap.On(widget, "Child/Expand");
        Assert.True(Town.RunFrames(() => upgrade.IsExpanded()));
        JobTap.On(upgrade, "Child/UpgradeView/UpgradeBtn");
        Assert.True(Town.RunFrames(() => Me.SeedStorage.Capacity == next.Capacity && Me.SeedStorage.WareHouseRef == next.ID));
        Assert.Equal(0, Me.StuffStorage.FindItemByRefID(next.Material1.ItemRef));
        Assert.Equal(next.Capacity, player.Avatar.Silo.SiloCapacity);
    }

    [Fact]
    public void SpecialtyMakerIsLimitedToFriendsHelp()
    {
        // A maker at work (its product collected, the next one making): its widget's setting, sent on close.
        var player = Enter(5117, "Picky", p => p.Town.SpecialtyMakerList[0].FinishAt = server.Now.AddHours(1));
        var maker = ManagerBase<SpecialtyMakerManager>.Instance.FindController(player.Town.SpecialtyMakerList[0].SpecialtyMakerNo);
        Finger.TapOn(maker.GetGameObject(), () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Specialty Widget"));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<SpecialtyWidget>("Specialty Widget");
        var check = widget.transform.Find("Child/Inner/Setting/Friend/Box/Check").gameObject;
        Assert.True(Town.RunFrames(() => widget.transform.Find("Child/Title/Label").GetComponent<UILabel>().text == maker.GetData().SpecialtyMakerRef.L10N().ExtName));
        Assert.True(widget.transform.Find("Child/Inner/Setting").gameObject.activeSelf);
        Assert.False(check.activeSelf);

        JobTap.On(widget, "Child/Inner/Setting/Friend/Box");
        Assert.True(check.activeSelf);
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => maker.GetData().HanderTargetType == QuavaRix.SpecialtyMakerHanderTargetType.Friend));
        Assert.Equal(QuavaRix.SpecialtyMakerHanderTargetType.Friend, player.Town.SpecialtyMakerList[0].HanderTarget);
    }

    /// <summary>A maker at work (its product not collected yet) opened, and its upgrade, short of that product.</summary>
    GameServer.Player OpenUpgradeShortOfTheProduct(long avatarId, string nickname, int crystals, out SpecialtyUpgradeWidget upgrade)
    {
        var player = Enter(avatarId, nickname, p => { p.Town.SpecialtyMakerList[0].FinishAt = server.Now.AddHours(1); p.Avatar.AvatarMoney.Crystal = crystals; });
        var maker = ManagerBase<SpecialtyMakerManager>.Instance.FindController(player.Town.SpecialtyMakerList[0].SpecialtyMakerNo);
        Finger.TapOn(maker.GetGameObject(), () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Specialty Widget"));
        JobTap.On(ManagerBase<WidgetManager>.Instance.GetWidget<SpecialtyWidget>("Specialty Widget"), "Child/Upgrade");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Specialty Upgrade Widget")));
        var widget = upgrade = ManagerBase<WidgetManager>.Instance.GetWidget<SpecialtyUpgradeWidget>("Specialty Upgrade Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        Assert.Equal("0/1", upgrade.transform.Find("Child/UpgradeView/Req/0/Qtys").GetComponent<UILabel>().text);
        Assert.False(upgrade.transform.Find("Child/UpgradeView/UpgradeBtn").GetComponent<TButtonEnabler>().enableButton);
        return player;
    }

    [Fact]
    public void SpecialtyUpgradeBuysTheShortProductWithCrystals()
    {
        var player = OpenUpgradeShortOfTheProduct(5119, "Rich", 100, out var upgrade);
        var product = BlueprintStorage.Instance.Tables.Specialty[player.Town.SpecialtyMakerList[0].SpecialtyRef].Stuff.ItemRef;
        int price = BlueprintStorage.Instance.Tables.Stuff[product].CrystalCost;
        var slot = upgrade.transform.Find("Child/UpgradeView/Req/0").gameObject;
        Assert.Equal(price.ToString(), slot.transform.Find("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);

        // The shortfall bought (its crystal button, confirmed): the product is in the barn, the crystals spent, and the
        // upgrade opens.
        JobTap.On(slot.transform.Find("Crystal/Crystal"));
        JobTap.Confirm(slot.transform.Find("Crystal/Crystal"));
        Assert.True(Town.RunFrames(() => Me.StuffStorage.FindItemByRefID(product) == 1 && upgrade.transform.Find("Child/UpgradeView/UpgradeBtn").GetComponent<TButtonEnabler>().enableButton));
        Assert.Equal(100 - price, Me.Money.Crystal);
        Assert.True(slot.transform.Find("Crystal/Check").gameObject.activeSelf);
    }

    [Fact]
    public void SpecialtyUpgradeShortOfCrystalsOpensTheDiamondShop()
    {
        var player = OpenUpgradeShortOfTheProduct(5120, "Poor", 0, out var upgrade);
        JobTap.On(upgrade, "Child/UpgradeView/Req/0/Crystal/Crystal");
        JobTap.Confirm(upgrade.transform.Find("Child/UpgradeView/Req/0/Crystal/Crystal"));
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Diamond Shop Widget")));
        Assert.Equal(0, Me.StuffStorage.FindItemByRefID(BlueprintStorage.Instance.Tables.Specialty[player.Town.SpecialtyMakerList[0].SpecialtyRef].Stuff.ItemRef));
    }

    [Fact]
    public void StorageItemsTooltipShowsEachAndTakesToItsFarm()
    {
        // A carrot seed too, whose crop opens at a level the player has not reached.
        var player = Enter(5113, "Looker", p => { p.Avatar.Silo.SiloItemList.Add(new QuavaRix.SiloItem { SiloItemRef = 1103, SiloItemCount = 1 }); p.Avatar.Silo.TypeCount++; });
        JobTap.Hud("OnClickStorage");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Storage Widget")));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
        Assert.True(Town.RunFrames(() => widget.uiGrid.ViewCells.Count() == 3));
        StorageItemSlot Slot(int refId) => widget.uiGrid.ViewCells.Cast<StorageItemSlot>().Single(c => c.data.RefID == refId);
        TooltipStorageItem Press(int refId)
        {
            JobTap.Press(Slot(refId).transform);
            var tip = ManagerBase<WidgetManager>.Instance.GetWidget<TooltipStorageItem>("Tooltip Storage Item");
            Assert.True(Town.RunFrames(() => tip != null && tip.gameObject.activeSelf && tip.title == BlueprintStorage.Instance.Tables.Stuff[refId].L10N().ExtName));
            return tip;
        }

        // Each seed pressed: its name, the count held, and the shortcut to a farm.
        foreach (int seed in new[] { 1101, 1102 })
        {
            var tip = Press(seed);
            Assert.Equal(Me.SeedStorage.FindItemByRefID(seed).ToString(), tip.transform.Find("Child/Have").GetComponent<UILabel>().text);
            Assert.True(tip.transform.Find("Child/ShortCut/Button").gameObject.activeSelf);
            Assert.False(tip.transform.Find("Child/Locked").gameObject.activeSelf);
        }

        // The carrot's level is not reached: locked, and no shortcut.
        var carrot = Press(1103);
        Assert.True(carrot.transform.Find("Child/Locked").gameObject.activeSelf);
        Assert.False(carrot.transform.Find("Child/ShortCut/Button").gameObject.activeSelf);

        // The wheat's shortcut takes the player to an empty plot, whose seed picker opens.
        JobTap.On(Press(1101), "Child/ShortCut/Button");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Seed Widget")));
    }

    [Fact]
    public void SkillLevelsUpForItsCoins()
    {
        // A player past the first level whose farm skill has the experience its next level takes.
        Enter(5106, "Learner", p => { p.Avatar.AvatarLevel.Level = 3; p.Avatar.SkillList.First(k => k.SkillType == SkillType.Farm).SkillExp = 10; });
        int coins = Me.Money.Coin;
        JobTap.Hud("OnClickSkill");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Skill Widget")));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<SkillWidget>("Skill Widget");
        var view = widget.transform.Find("Child/Views/0").GetComponent<SkillView>();
        Assert.True(Town.RunFrames(() => view.transform.Find("Grid").childCount == 4));

        // The farm skill's level-up shows its cost and is open; learning it takes the coins.
        var farm = view.transform.Find("Grid/Farm").GetComponent<SkillSlot>();
        JobTap.On(farm, "Value/LevelUp");
        Assert.True(view.transform.Find("Tooltip/LevelUp/LevelUp").GetComponent<TButtonEnabler>().enableButton);
        JobTap.On(view, "Tooltip/LevelUp/LevelUp");
        Assert.True(Town.RunFrames(() => Me.AvatarSkills.First(k => k.SkillType == SkillType.Farm).SkillLevel == 2));
        Assert.Equal(coins - 100, Me.Money.Coin);
        Assert.True(Town.RunFrames(() => view.transform.Find("Grid/Farm/Title/Star/Level").GetComponent<UILabel>().text == "2"));
    }

    [Fact]
    public void SpecialtyMakersGiveTheirProductsToTheBarnAndOneIsUpgraded()
    {
        var player = Enter(5112, "Jammer");
        var makers = player.Town.SpecialtyMakerList.Select(m => ManagerBase<SpecialtyMakerManager>.Instance.FindController(m.SpecialtyMakerNo)).ToArray();
        Assert.Equal(2, makers.Length);
        var products = makers.Select(m => m.GetData().SpecialtyMakerRef.Stuff.ItemRef).ToArray();

        // A tap on a maker whose product is made collects it into the barn; the maker starts the next.
        foreach (var maker in makers)
        {
            Assert.True(Town.RunFrames(() => !maker.GetData().IsLocked() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
            Finger.TapOn(maker.GetGameObject(), () => maker.GetData().IsLocked() || !maker.GetData().HasProduct());
        }
        Assert.True(Town.RunFrames(() => products.All(p => Me.StuffStorage.FindItemByRefID(p) == 1) && makers.All(m => !m.GetData().HasProduct() && !m.GetData().IsLocked())));

        // Making now: a tap opens its widget, whose upgrade takes the next grade for the product just made.
        var first = makers[0];
        var next = BlueprintStorage.Instance.GetNextSpecialty(first.GetData().SpecialtyMakerRef.GroupID, first.GetData().SpecialtyMakerRef.Grade);
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        Finger.TapOn(first.GetGameObject(), () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Specialty Widget"));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<SpecialtyWidget>("Specialty Widget");
        Assert.True(Town.RunFrames(() => widget.transform.Find("Child/Upgrade").gameObject.activeSelf));
        JobTap.On(widget, "Child/Upgrade");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Specialty Upgrade Widget")));
        var upgrade = ManagerBase<WidgetManager>.Instance.GetWidget<SpecialtyUpgradeWidget>("Specialty Upgrade Widget");
        Assert.True(Town.RunFrames(() => upgrade.IsExpanded() && upgrade.transform.Find("Child/UpgradeView/UpgradeBtn").GetComponent<TButtonEnabler>().enableButton));
        JobTap.On(upgrade, "Child/UpgradeView/UpgradeBtn");
        Assert.True(Town.RunFrames(() => first.GetData().SpecialtyMakerRef.ID == next.ID));
        Assert.Equal(0, Me.StuffStorage.FindItemByRefID(products[0]));
        Assert.Equal(1, Me.StuffStorage.FindItemByRefID(products[1]));
        // The upgrade's banner floats over the maker while the camera looks at it.
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetUIStateBase() is UIStateSpecialtyUpgrade));
        var floating = (GameObject)typeof(UIStateSpecialtyUpgrade).GetField("widgetObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(ManagerBase<UIManager>.Instance.GetUIStateBase());
        Assert.Equal(first.GetGameObject().transform, floating.GetComponent<TFollowObject>().target);
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
    }

    [Fact]
    public void LaboratoryExchangesTwoGoodsForSkillTickets()
    {
        // A player who has built the laboratory.
        Enter(5114, "Chemist", p => p.Town.Laboratory = new QuavaRix.Laboratory { LaboratoryRef = BlueprintStorage.Instance.Tables.Laboratory.Records.Keys.Min(),
            Pos = new QuavaRix.GrPos { X = 22, Y = 82 }, Direction = QuavaRix.Blueprint.Direction.South, State = QuavaRix.LaboratoryState.Normal, BuildAt = server.Now.AddMinutes(-1) });
        int tickets = Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Skill);

        // A tap on the laboratory opens the skills; their second tab is the ticket exchange.
        var lab = ManagerBase<BuildingManager>.Instance.FindLaboratoryController().GetGameObject();
        Finger.TapOn(lab, () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Skill Widget"));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<SkillWidget>("Skill Widget");
        Assert.True(Town.RunFrames(() => widget.IsExpanded()));
        JobTap.On(widget, "Child/Tabs/" + (int)SkillWidget.SkillTab.Exchange);
        var view = widget.transform.Find("Child/Views/1").GetComponent<SkillExchangeView>();
        Assert.Equal(2, view.itemGrid.childCount);

        // Each good picked (one of it, all the barn holds) and exchanged for its row's tickets.
        foreach (var row in BlueprintStorage.Instance.Tables.SkillTicketExchange.Records.Values.ToList())
        {
            Assert.Equal(1, Me.StuffStorage.FindItemByRefID(row.StuffID));
            JobTap.On(view.itemGrid.Find(row.StuffID.ToString("D6")));
            Assert.Equal(1, view.itemQtySpinner.value);
            Assert.True(view.btnExchange.enableButton);
            JobTap.On(view.btnExchange.transform);
            Assert.True(Town.RunFrames(() => Me.StuffStorage.FindItemByRefID(row.StuffID) == 0 && view.btnSpinnerUp.enableButton));
            tickets += row.Ticket.Count;
            Assert.Equal(tickets, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Skill));
            Assert.Equal(tickets.ToString(), view.curPointView.Find("Value").GetComponent<UILabel>().text);
        }

        // A good the barn no longer holds: nothing to exchange, the button stays off.
        JobTap.On(view.itemGrid.GetChild(0));
        Assert.Equal(0, view.itemQtySpinner.value);
        Assert.False(view.btnExchange.enableButton);
    }

    [Fact]
    public void FacilitiesShowTheirNameAndFieldPointsWhenTapped()
    {
        // Beside the two built, a well the player placed, waiting to be built for a minute.
        var player = Enter(5115, "Builder", p => p.Town.FacilityList.Add(new QuavaRix.Facility { FacilityNo = 3, FacilityRef = p.Town.FacilityList[1].FacilityRef,
            Pos = new QuavaRix.GrPos { X = (short)(p.Town.FacilityList[1].Pos.X + 3), Y = p.Town.FacilityList[1].Pos.Y }, Direction = Direction.South,
            State = QuavaRix.FacilityState.Wait_For_Build, BuildAt = server.Now.AddMinutes(1) }));
        var facilities = player.Town.FacilityList.Take(2).Select(f => ManagerBase<FacilityManager>.Instance.FindController(f.FacilityNo)).ToArray();
        Assert.Equal(2, facilities.Length);

        // A tap on each: its tooltip over it, with its name, and its field points when it has any.
        foreach (var facility in facilities)
        {
            var row = facility.GetData().FacilityRef;
            Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal && facility.GetGameObject() != null));
            TooltipOutdoorProp tip = null;
            Finger.TapOn(facility.GetGameObject(), () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Outdoor Prop")
                && (tip = ManagerBase<WidgetManager>.Instance.GetWidget<TooltipOutdoorProp>("Tooltip Outdoor Prop")).GetComponent<TFollowObject>().target == facility.GetGameObject().transform
                && tip.transform.Find("Child").gameObject.activeSelf);
            Assert.True(Town.RunFrames(() => tip.transform.Find("Child/Desc").GetComponent<UILabel>().text == row.L10N().ExtName));
            Assert.Equal(facility.GetGameObject().transform, tip.GetComponent<TFollowObject>().target);
            Assert.Equal(row.FieldPoint != 0, tip.transform.Find("Child/SubFrame").gameObject.activeSelf);
            if (row.FieldPoint != 0)
                Assert.Equal(row.FieldPoint.ToString(), tip.transform.Find("Child/SubFrame/Value").GetComponent<UILabel>().text);
            // It closes itself after a second.
            Assert.True(Town.RunFrames(() => !tip.transform.Find("Child").gameObject.activeSelf));
        }

        // A tap on the well shows its time left; its finish-now (free at a new player's level) skips it.
        var well = ManagerBase<FacilityManager>.Instance.FindController(3);
        UnderconstructionWidget building = null;
        Finger.TapOn(well.GetGameObject(), () => (building = ManagerBase<WidgetManager>.Instance.GetWidget<UnderconstructionWidget>("UnderConstruction Widget")) != null && building.IsExpanded());
        Assert.True(Town.RunFrames(() => building.transform.Find("Child/FinishNow/Free").gameObject.activeSelf));
        int crystals = Me.Money.Crystal;
        JobTap.On(building, "Child/FinishNow");
        Assert.True(Town.RunFrames(() => well.GetData().IsWaitForBuildComplete() && player.Town.FacilityList[2].BuildAt <= server.Now && !well.GetData().IsLocked()));
        Assert.Equal(crystals, Me.Money.Crystal);

        // Its build time up, a tap opens the Facility Widget; its materials in the barn, its button builds it.
        var materials = new[] { well.GetData().FacilityRef.Material1, well.GetData().FacilityRef.Material2 };
        var held = materials.Select(m => Me.StuffStorage.FindItemByRefID(m.ItemRef)).ToArray();
        FacilityWidget widget = null;
        Finger.TapOn(well.GetGameObject(), () => (widget = ManagerBase<WidgetManager>.Instance.GetWidget<FacilityWidget>("Facility Widget")) != null && widget.IsExpanded());
        Assert.Equal(held[1] + "/" + materials[1].Count, widget.transform.Find("Child/Needs/1/Qtys").GetComponent<UILabel>().text);
        JobTap.On(widget, "Child/Button");
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetFacility(3).FacilityState == QuavaRix.FacilityState.Normal
            && materials.Select((m, i) => Me.StuffStorage.FindItemByRefID(m.ItemRef) == held[i] - m.Count).All(b => b)));
        Assert.Equal(QuavaRix.FacilityState.Normal, player.Town.FacilityList[2].State);
    }

    [Fact]
    public void FacilityFinishNowShortOfCrystalsOpensTheDiamondShop()
    {
        // A player above the free-play level with no crystals, a well of theirs waiting to be built for half an hour.
        var player = server.AddPlayer(5121, "Skint");
        player.Avatar.AvatarLevel.Level = 6;
        player.Avatar.AvatarMoney.Crystal = 0;
        player.Town.FacilityList.Add(new QuavaRix.Facility { FacilityNo = 3, FacilityRef = player.Town.FacilityList[1].FacilityRef,
            Pos = new QuavaRix.GrPos { X = (short)(player.Town.FacilityList[1].Pos.X + 3), Y = player.Town.FacilityList[1].Pos.Y }, Direction = Direction.South,
            State = QuavaRix.FacilityState.Wait_For_Build, BuildAt = server.Now.AddMinutes(30) });
        Town.Login(5121);
        Town.Ready();

        // A tap on the well shows the crystals its finish-now takes; pressed, the crystal shop opens and the well waits on.
        var well = ManagerBase<FacilityManager>.Instance.FindController(3);
        UnderconstructionWidget building = null;
        Finger.TapOn(well.GetGameObject(), () => (building = ManagerBase<WidgetManager>.Instance.GetWidget<UnderconstructionWidget>("UnderConstruction Widget")) != null && building.IsExpanded());
        Assert.True(Town.RunFrames(() => building.crystalCount.text == "5" && !building.transform.Find("Child/FinishNow/Free").gameObject.activeSelf));
        JobTap.On(building, "Child/FinishNow");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Diamond Shop Widget")));
        Assert.True(player.Town.FacilityList[2].BuildAt > server.Now);
        Assert.False(well.GetData().IsWaitForBuildComplete());
    }

    [Fact]
    public void SkillShortOfTicketsTakesThemFromTheExchange()
    {
        // The farm skill at its second level, with the experience its next takes, and no skill ticket.
        Enter(5118, "Student", p => { p.Avatar.AvatarLevel.Level = 4; var farm = p.Avatar.SkillList.First(k => k.SkillType == SkillType.Farm); farm.SkillLevel = 2; farm.SkillExp = 20; });
        int coins = Me.Money.Coin;
        JobTap.Hud("OnClickSkill");
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Skill Widget")));
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<SkillWidget>("Skill Widget");
        var view = widget.transform.Find("Child/Views/0").GetComponent<SkillView>();
        Assert.True(Town.RunFrames(() => view.transform.Find("Grid").childCount == 4));
        var levelUp = view.transform.Find("Tooltip/LevelUp/LevelUp").GetComponent<TButtonEnabler>();

        // Two tickets short: the level-up is off, the tickets' plus shown.
        JobTap.On(view, "Grid/Farm/Value/LevelUp");
        Assert.False(levelUp.enableButton);
        Assert.True(view.transform.Find("Tooltip/LevelUp/Point/Plus").gameObject.activeSelf);

        // To the exchange: the toast, good for two tickets.
        JobTap.On(view, "Tooltip/LevelUp/Point/BG");
        var exchange = widget.transform.Find("Child/Views/1").GetComponent<SkillExchangeView>();
        Assert.True(exchange.gameObject.activeSelf);
        JobTap.On(exchange.itemGrid.Find("002104"));
        JobTap.On(exchange.btnExchange.transform);
        Assert.True(Town.RunFrames(() => Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Skill) == 2 && exchange.btnSpinnerUp.enableButton));

        // Back to the skills: the level-up is open now and takes the coins and the tickets.
        JobTap.On(widget, "Child/Tabs/" + (int)SkillWidget.SkillTab.Skill);
        JobTap.On(view, "Grid/Farm/Value/LevelUp");
        Assert.True(levelUp.enableButton);
        JobTap.On(view, "Tooltip/LevelUp/LevelUp");
        Assert.True(Town.RunFrames(() => Me.AvatarSkills.First(k => k.SkillType == SkillType.Farm).SkillLevel == 3));
        Assert.Equal(coins - 200, Me.Money.Coin);
        Assert.Equal(0, Me.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Skill));
    }

    GameObject[] Plot(GameServer.Player player) { return Plots(player, 2); }

    /// <summary>Time passes on the stand-in's clock while the player is away; the player logs in again.</summary>
    void ComeBackAfter(GameServer.Player player, TimeSpan span)
    {
        server.Advance(span);
        Town.Login(player.AvatarId);
        Town.Ready();
    }

    static FarmController Farm(GameObject plot)
    {
        return ManagerBase<FarmManager>.Instance.FindController(plot.GetComponent<Identity>().instanceID);
    }
}
