using System;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;
using Vector3 = UnityEngine.Vector3;

/// <summary>The fishing group's jobs, from the start into the town and on to each job's result.</summary>
public class FishingTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public FishingTests(LoginServer fixture) { server = fixture.Server; }

    static T Widget<T>(string name) where T : WidgetBase
    {
        return ManagerBase<WidgetManager>.Instance.GetWidget<T>(name);
    }

    /// <summary>Into the town as a player above level 5 of this mixed build, whose login brings the numbered bundles
    /// from the asset server (FX bundle 0 holds the fishing spot), or of a higher level.</summary>
    GameServer.Player EnterSeasoned(long avatarId, string nickname, short level = 6)
    {
        var player = server.AddPlayer(avatarId, nickname);
        player.Avatar.AvatarLevel.Level = level;
        Town.Login(avatarId);
        Town.Ready();
        Assert.True(ResourceHelper.IsFullAssetsLoaded());
        return player;
    }

    /// <summary>A sea cell of the town's map north of the player, a little off the shore.</summary>
    static Vector3 SeaSpot()
    {
        var at = MathFunctions.GetGridPosByPhysicPos(true, PlayerHelper.GetPlayer().transform.position);
        var sea = ManagerBase<GridSystem>.Instance.GetGrid(true, new GridPos(at.gridX, 92));
        Assert.True(sea.TestGridAttribute(GridAttributes.MatSea));
        return MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(sea.GridX, sea.GridY), 0f);
    }

    /// <summary>The player walks up to the shore and taps the sea, which opens the rod's floats; returns the float's button.</summary>
    static StorageItemChooseButton TapSea(int floatRef)
    {
        var spot = SeaSpot();
        Finger.WalkNear(spot);
        Finger.Tap(Finger.At(spot));
        Assert.True(Town.RunFrames(() => Widget<FishingRodWidget>("Fishing Rod Widget") is FishingRodWidget w && w.IsExpanded()));
        var buttons = Widget<FishingRodWidget>("Fishing Rod Widget").transform.Find("Child/Buttons");
        return buttons.Find(floatRef.ToString()).GetComponent<StorageItemChooseButton>();
    }

    /// <summary>Drags the float onto the spot as the UI camera tells its button of the finger: pressed, dragged down out
    /// of the list (the float follows the finger), on over the spot, where the cast sends FishingReq and the fish goes to
    /// the keepnet, and lifted there, which ends the item drag. The engine's finger is down and moves with it.</summary>
    static void Cast(StorageItemChooseButton button)
    {
        var spot = ((WaterActionFishingFloatThrowDrag)button.action).Context.target.transform;
        var widget = Widget<FishingRodWidget>("Fishing Rod Widget").transform;
        int width = ManagerBase<WidgetManager>.Instance.GetWidth();
        var go = button.gameObject;
        // The button takes the finger once it shows enabled (a float of none held is listed off, then turned on).
        Assert.True(Town.RunFrames(() => go.GetComponent<Collider>().enabled));
        Vector3 ui = widget.localPosition + (button.transform.position - widget.position);
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pos = GUIUtil.UIScreenPointToScreen(width, ui.x, ui.y), pressed = go, dragged = go, current = go };
        touch.lastPos = touch.pos;
        Input.Touch(touch.pos);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        PlayerLoop.RunFrame();
        touch.dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        // Down out of the list first; then each move goes a part of the way left from the float to the spot.
        for (int i = 0; i <= 10; i++)
        {
            var delta = new UnityEngine.Vector2(0f, -60f);
            if (i > 0)
            {
                UnityEngine.Vector2 to = GUIUtil.TownWorldToUIScreenPoint(width, spot.position), from = touch.dragged.transform.localPosition;
                delta = (to - from) / (11 - i);
            }
            touch.lastPos = touch.pos;
            touch.delta = delta;
            touch.pos += delta;
            touch.totalDelta += delta;
            touch.deltaTime = 0.02f;
            Input.Touch(touch.pos);
            touch.dragged.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
            PlayerLoop.RunFrame();
        }
        touch.dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        Input.Release();
        PlayerLoop.RunFrame();
        Assert.False(ManagerBase<UIManager>.Instance.IsItemDragging());
    }

    /// <summary>Taps the sea, casts the float and waits for its fish in the keepnet; the fishing gauge runs out, the fish
    /// is landed and shown (in frames of a tenth of a second, to keep the test short), and the player closes the result,
    /// which puts the rod away.</summary>
    static FishKeepnet Catch(int floatRef)
    {
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        Cast(TapSea(floatRef));
        Assert.True(Town.RunFrames(() => me.Keepnet.Count == 1));
        Assert.True(PlayerLoop.RunUntil(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.FishingResult, 600, 0.1f));
        Assert.True(Town.RunFrames(() => Widget<FishingResultWidget>("Fishing Result Widget") is FishingResultWidget w && w.IsExpanded()));
        JobTap.On(Widget<FishingResultWidget>("Fishing Result Widget"), "Child/Close");
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.FishingResult));
        Town.RunFrames(5);
        return me.Keepnet[0];
    }

    /// <summary>The keepnet from the HUD: the Fishing Result Widget with its fish.</summary>
    static FishingResultWidget OpenKeepnet()
    {
        JobTap.Hud("OnClickKeepnet");
        Assert.True(Town.RunFrames(() => Widget<FishingResultWidget>("Fishing Result Widget") is FishingResultWidget w && w.IsExpanded()));
        return Widget<FishingResultWidget>("Fishing Result Widget");
    }

    [Fact]
    public void SeaFishingCatchesAFishOfEachFloatAndFilletsIt()
    {
        EnterSeasoned(19001, "Fisher", 10);
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        foreach (var (floatRef, fishRef) in new[] { (20219, 30101), (20220, 30102) })
        {
            int floats = me.StuffStorage.FindItemByRefID(floatRef);
            Assert.Equal(fishRef, Catch(floatRef).FishRef);
            Assert.Equal(floats - 1, me.StuffStorage.FindItemByRefID(floatRef));

            // The keepnet from the HUD shows the fish; filleting empties it and fills the barn.
            var result = OpenKeepnet();
            Assert.Equal(fishRef, result.fishRefID);
            int fillets = me.StuffStorage.FindItemByRefID(20301);
            JobTap.On(result, "Child/Button/FilletButton");
            Assert.True(Town.RunFrames(() => me.Keepnet.Count == 0 && me.StuffStorage.FindItemByRefID(20301) == fillets + 1));
        }

        // Above level 6, the check of every 10 s brings wild fish: a flock swims east along the sea, and comes from the west
        // by the player on the shore (in frames of a tenth of a second). A tap on the sea by it scatters it: its fish dive
        // and leave.
        var player = PlayerHelper.GetPlayer().transform;
        Func<WildFishObject[]> seaFish = () => GameManager.Scene.FishGroup.GetComponentsInChildren<WildFishObject>()
            .Where(f => f.transform.position.z > 89f && f.transform.position.x < player.position.x - 5f).ToArray();
        Assert.True(Town.RunFrames(() => seaFish().Length >= 3));
        var flock = seaFish();
        flock = flock.Where(f => f.flockID == flock[0].flockID).ToArray();
        float x = flock[0].transform.position.x;
        Assert.True(Town.RunFrames(() => flock[0].transform.position.x > x + 0.5f));
        Assert.All(flock, f => Assert.InRange(f.transform.position.z, 93.5f, 96.5f));
        Assert.True(PlayerLoop.RunUntil(() => flock[0].transform.position.x > player.position.x, 3000, 0.1f));
        Finger.Tap(Finger.At(Vector3.Scale(flock[0].transform.position, new Vector3(1f, 0f, 1f))));
        Assert.True(PlayerLoop.RunUntil(() => flock.All(f => f == null || !f.gameObject.activeInHierarchy), 150, 0.02f));
    }

    [Fact]
    public void ASeaFishComesToTheCorkFromUpTheWater()
    {
        // The fish appears a few units up the water's path from the cork, and swims to it.
        EnterSeasoned(19013, "Watcher");
        Cast(TapSea(20219));
        FishObject fish = null;
        Assert.True(Town.RunFrames(() => (fish = GameManager.Scene.FishGroup.GetComponentsInChildren<FishObject>().FirstOrDefault(f => f.fx_move != null)) != null));
        var apart = fish.transform.position - fish.corkObject.position;
        Assert.InRange(new Vector3(apart.x, 0f, apart.z).magnitude, 1.5f, 6f);
    }

    [Fact]
    public void AFloatAboveTheLevelIsLockedAndNoFloatAsksForCrystals()
    {
        // The player has used up the first float.
        var player = server.AddPlayer(19002, "Angler");
        server.Stuff(player, 20219, -3);
        Town.Login(19002);
        Town.Ready();
        var button = TapSea(20221);
        Assert.True(button.transform.Find("Lock").gameObject.activeSelf);
        Assert.False(button.GetComponent<TButtonEnabler>().enableButton);
        Assert.False(button.GetComponent<Collider>().enabled);

        // None of the first float in the barn: its cast asks to pay crystals for the float instead of sending FishingReq.
        Cast(button.transform.parent.Find("20219").GetComponent<StorageItemChooseButton>());
        Assert.True(Town.RunFrames(() => Widget<CrystalPaymentWidget>("CrystalPayment Widget") is CrystalPaymentWidget w && w.gameObject.activeInHierarchy));
        Assert.Empty(ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet);
    }

    [Fact]
    public void TheAquariumTakesTwoSeaFishAndTheThirdFindsItFull()
    {
        EnterSeasoned(19003, "Keeper");
        var tank = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>().InteriorData;
        foreach (var floatRef in new[] { 20219, 20220 })
        {
            int fishRef = Catch(floatRef).FishRef;
            JobTap.On(OpenKeepnet(), "Child/Button/AquariumButton");
            Assert.True(Town.RunFrames(() => tank.FishList.Any(f => f.FishRef == fishRef) && ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet.Count == 0));
        }

        // The sea tank holds two: the third fish stays in the keepnet and the message leads to the aquarium.
        Catch(20219);
        JobTap.On(OpenKeepnet(), "Child/Button/AquariumButton");
        Assert.True(Town.RunFrames(() => Widget<FishingMessageWidget>("Fishing Message Widget") is FishingMessageWidget w && w.gameObject.activeInHierarchy));
        Assert.Equal(FishingMessage.AquariumFull, Widget<FishingMessageWidget>("Fishing Message Widget").message);
        JobTap.On(Widget<FishingMessageWidget>("Fishing Message Widget"), "Yes");
        Assert.True(Town.RunFrames(() => Widget<AquariumWidget>("Aquarium Widget") is AquariumWidget w && w.IsExpanded()));
        Assert.Equal(2, Widget<AquariumWidget>("Aquarium Widget").transform.Find("Child/R/Sea").childCount);
    }

    [Fact]
    public void TheFishGuideBookOpensAtTheFishCaught()
    {
        EnterSeasoned(19004, "Reader");
        var book = GameManager.Scene.Ground.GetComponent<Ground>().fishguideBook;
        Finger.TapOn(book.gameObject, () => Widget<FishGuidebookWidget>("Fish Guidebook Widget") is FishGuidebookWidget w && w.IsExpanded());
        var widget = Widget<FishGuidebookWidget>("Fish Guidebook Widget");
        // A paper a fish and two more; the book opens at the fish the town has recorded.
        Assert.Equal(BlueprintStorage.Instance.Tables.Fish.Records.Count + 2, widget.pages.Count);
        Assert.Equal(30001, widget.GetCurrentFrontPage().frontRef);

        // Its first grade's reward, recorded and not taken, shows its crystals; the player's tap takes them, and the
        // grade shows as taken. The second grade, not recorded, offers nothing.
        var avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        int crystal = avatar.Money.Crystal;
        var rewards = widget.GetCurrentFrontPage().transform.Find("Front/Content/Reward/Grid");
        Assert.True(rewards.Find("1/On/Qty/Value").gameObject.activeSelf);
        Assert.False(rewards.Find("2/On").gameObject.activeSelf);
        JobTap.On(rewards.Find("1"));
        Assert.True(Town.RunFrames(() => avatar.FishGuidebook.FishBookItemList.Find(i => i.FishRef == 30001).RewardGrade1 && avatar.Money.Crystal == crystal + 5));
        Assert.True(Town.RunFrames(() => widget.GetCurrentFrontPage().transform.Find("Front/Content/Reward/Grid/1/On/Qty/Check").gameObject.activeSelf));
        Assert.True(server.PlayerOf(19004).Town.FishBook.FishBookItemList[0].RewardGrade1);

        // The second grade's tap claims nothing: no claim is sent, so the book stays open. The first grade's tap, taken
        // already, claims nothing either and it still shows as taken. Nothing more is taken, and the player still fishes.
        JobTap.On(rewards.Find("2"));
        Assert.False(PlayerLoop.RunUntil(() => !widget.IsExpanded(), 30));
        JobTap.On(rewards.Find("1"));
        Assert.True(rewards.Find("1/On/Qty/Check").gameObject.activeInHierarchy);
        Assert.False(PlayerLoop.RunUntil(() => !widget.IsExpanded(), 30));
        Assert.Equal(crystal + 5, avatar.Money.Crystal);
        JobTap.On(widget, "Child/Close");
        Assert.True(Town.RunFrames(() => !widget.IsExpanded()));
        Assert.Equal(30101, Catch(20219).FishRef);
    }

    [Fact]
    public void TheRoadShopPutsUpTwoItemsOfTheBarn()
    {
        Town.Enter(server, 19005, "Seller");
        var shop = GameManager.Scene.Ground.GetComponent<Ground>().roadShop;
        Finger.TapOn(shop.gameObject, () => Widget<RoadShopWidget>("RoadShop Widget") is RoadShopWidget w && w.IsExpanded());
        var roadShop = Widget<RoadShopWidget>("RoadShop Widget");
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        foreach (var (slotNo, stuffRef) in new[] { ((short)1, 20219), ((short)2, 20220) })
        {
            int stock = me.StuffStorage.FindItemByRefID(stuffRef);
            JobTap.On(roadShop.uiGrid.transform.Find(slotNo.ToString("D3") + "/Child/Frame"));
            Assert.True(Town.RunFrames(() => Widget<RoadShopSellWidget>("RoadShopSell Widget") is RoadShopSellWidget w && w.IsExpanded()));
            var sell = Widget<RoadShopSellWidget>("RoadShopSell Widget");
            JobTap.On(sell.tabs.Find("1"));
            if (slotNo == 1)
            {
                // No item chosen yet: the OK of the item's view is not shown, and nothing is put up.
                Assert.False(sell.rightChildView.gameObject.activeInHierarchy);
                Town.RunFrames(5);
                Assert.True(sell.IsExpanded());
                Assert.Empty(ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList);
            }
            var cell = sell.uiGrid.GetComponentsInChildren<SellbyNpcSlot>().First(c => c.seletedRefId == stuffRef);
            JobTap.On(cell.transform);
            JobTap.On(sell.rightChildView.Find("OK"));
            Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetTown().RoadShop.RoadShopItemList.Any(i => i.SlotNo == slotNo && i.StuffRef == stuffRef)));
            Assert.True(Town.RunFrames(() => me.StuffStorage.FindItemByRefID(stuffRef) < stock));
            Assert.Equal(RoadShopSlot.SlotState.SALE, roadShop.uiGrid.transform.Find(slotNo.ToString("D3")).GetComponent<RoadShopSlot>().slotState);
        }
    }

    [Fact]
    public void TwoShellfishOnTheBeachArePickedIntoTheBarn()
    {
        Town.Enter(server, 19006, "Beachcomber");
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var shells = new System.Collections.Generic.List<GameObject>();
        Assert.True(Town.RunFrames(() =>
        {
            shells.Clear();
            ManagerBase<ShellfishManager>.Instance.ForEach(c => { if (c.GetGameObject() != null) shells.Add(c.GetGameObject()); });
            return shells.Count == 2;
        }));
        int clams = me.StuffStorage.FindItemByRefID(20401);

        // A tap on a shellfish offers the gather; its button, dragged over both shellfish, picks them: they leave the beach
        // and their clams go to the barn.
        var menu = Finger.TapObject(shells[0]);
        Finger.DragOut(menu.GetButton(ActionButtonID.WildShellfishGather).gameObject, UnityEngine.Vector2.zero, shells.Select(s => s.transform.position + Vector3.up * 0.5f).ToArray());
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.Shellfishes.Count == 0 && me.StuffStorage.FindItemByRefID(20401) == clams + 2));
        Assert.Empty(server.PlayerOf(19006).Town.ShellfishList);
    }

    /// <summary>The pond's tap: the player walked up to the pond's south shore, the finger taps the water near it, and
    /// the tap reaches the pond's action.</summary>
    static PondFishingWidget TapPond()
    {
        TapPondWater();
        Assert.True(Town.RunFrames(() => Widget<PondFishingWidget>("Pond Fishing Widget") is PondFishingWidget w && w.IsExpanded()));
        return Widget<PondFishingWidget>("Pond Fishing Widget");
    }

    static void TapPondWater()
    {
        var pond = GameManager.Scene.Ground.GetComponent<Ground>().pond;
        var water = pond.transform.Find("TouchCollider").GetComponent<BoxCollider>();
        var spot = water.transform.position - new Vector3(0f, 0f, water.size.z / 2 - 2f);
        Finger.WalkNear(spot);
        Assert.True(Town.RunFrames(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        Finger.Tap(Finger.At(spot));
    }

    static bool Shown(PondFishingWidget widget, string path)
    {
        return widget.transform.Find("Child/Current/NonReward/" + path).gameObject.activeInHierarchy;
    }

    /// <summary>A cast in the pond of the contest joined: the tap on the water walks the player to it and casts; the
    /// fish bites, and the player holds the reel while the fish does not resist and lets go while it does (or, hasty,
    /// holds it throughout), until the play ends (in frames of a tenth of a second, to keep the test short). Returns the
    /// widgets' record of the cast: the best catches the Best widget showed, the rank board's rows, and the catch.</summary>
    static (string[] best, string[] board, bool caught) CastInPond(bool hasty = false)
    {
        TapPondWater();
        Assert.True(PlayerLoop.RunUntil(() => ManagerBase<UIManager>.Instance.GetUIStateBase() is UIStatePondFishing s && s.GetCastPayload() != null, 600, 0.1f));
        var state = (UIStatePondFishing)ManagerBase<UIManager>.Instance.GetUIStateBase();
        var bestWidget = Widget<PondFishingBestWidget>("Pond Fishing Best Widget");
        var best = bestWidget.sizeSlot.Select(slot => slot.Find("Label-Value").GetComponent<UILabel>().text).ToArray();
        var boardWidget = Widget<PondFishingRankBoardWidget>("Pond Fishing Rank Board Widget");
        var board = Enumerable.Range(0, 3).Select(i => boardWidget.transform.Find("Child/" + i)).Where(row => row.gameObject.activeSelf)
            .Select(row => row.Find("Info").GetComponent<UILabel>().text).ToArray();
        var reel = Widget<PondFishingReelWidget>("Pond Fishing Reel Widget").transform.Find("Child/Base").GetComponent<UIEventTrigger>();
        var rod = PlayerHelper.GetPlayer().pondFishingrod;
        Assert.True(PlayerLoop.RunUntil(() => Widget<PondFishingHPWidget>("Pond Fishing HP Widget") is PondFishingHPWidget w && w.gameObject.activeInHierarchy, 600, 0.1f));
        Assert.True(PlayerLoop.RunUntil(() =>
        {
            if (ManagerBase<UIManager>.Instance.GetUIStateBase() != state || state.GetIsCatched())
                return true;
            EventDelegate.Execute(!hasty && rod.GetFishObject().GetCurrentPondFishState() == E_POND_FISH_STATE.RESIST ? reel.onRelease : reel.onPress);
            return false;
        }, 1200, 0.1f));
        Assert.True(PlayerLoop.RunUntil(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal, 600, 0.1f));
        return (best, board, state.GetIsCatched());
    }

    [Fact]
    public void APondContestOpensFromThePondAndAVisitorJoinsItForATokenOrBuysOneForCrystals()
    {
        // The owner opens the town's contest from the HUD's pond button, away from the pond, and plays in it: its start
        // walks her to the pond's shore, where she is told the pond is ready.
        Town.Enter(server, 19007, "Host");
        var player = PlayerHelper.GetPlayer();
        var shore = GameManager.Scene.Ground.GetComponent<Ground>().pond.transform.Find("Shore").GetComponent<BoxCollider>().bounds;
        Func<bool> atShore = () => shore.Contains(new Vector3(player.transform.position.x, shore.center.y, player.transform.position.z));
        Assert.False(atShore());
        JobTap.Hud("OnClickPondFishing");
        Assert.True(Town.RunFrames(() => Widget<PondFishingWidget>("Pond Fishing Widget") is PondFishingWidget w && w.IsExpanded()));
        var widget = Widget<PondFishingWidget>("Pond Fishing Widget");
        Assert.True(Shown(widget, "ButtonOn"));
        JobTap.On(widget, "Child/Current/NonReward/ButtonOn");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.True(Town.RunFrames(() => town.IsPondFishingStarted() && town.IsJoinedPondFishing(19007)));
        Assert.True(Town.RunFrames(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE && atShore()), player.transform.position.ToString());
        Assert.True(Town.RunFrames(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message")));

        // Visitors with one token and with none tap the owner's pond: the first joins for its token, the second
        // cannot join.
        foreach (var (avatarId, tokens) in new[] { (19008L, 1), (19009L, 0) })
        {
            server.AddPlayer(avatarId, "Guest" + tokens).Avatar.AvatarPondFishing.TokenCount = tokens;
            Town.Login(avatarId);
            Town.Ready();
            Town.Visit(server, 19007);
            Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19007 && ManagerBase<DataManager>.Instance.townLoadFinished
                && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
            town = ManagerBase<DataManager>.Instance.GetTown();
            widget = TapPond();
            Assert.Equal(tokens == 1, Shown(widget, "ButtonJoin"));
            Assert.Equal(tokens == 0, Shown(widget, "ButtonJoinOff"));
            Assert.Equal(tokens + "/5", widget.transform.Find("Child/Current/JoinCount/Count").GetComponent<UILabel>().text);
            if (tokens == 1)
            {
                JobTap.On(widget, "Child/Current/NonReward/ButtonJoin");
                Assert.True(Town.RunFrames(() => town.IsJoinedPondFishing(avatarId) && ManagerBase<DataManager>.Instance.GetMyAvatar().PondFishing.TokenCount == 0));
                Assert.Equal(TownData.PondFishingContestJoinState.Joined, town.FishingContestJoinState);
            }
            else
            {
                // With none left, a token now for the crystals of the time until the next (a time cost row): the join
                // is offered.
                var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
                int crystals = me.Money.Crystal;
                Assert.True(Town.RunFrames(() => widget.transform.Find("Child/Current/JoinCount/Crystal").gameObject.activeInHierarchy));
                Assert.Equal("2", widget.transform.Find("Child/Current/JoinCount/Crystal/Value").GetComponent<UILabel>().text);
                JobTap.On(widget, "Child/Current/JoinCount/Crystal");
                Assert.True(Town.RunFrames(() => me.PondFishing.TokenCount == 1 && me.Money.Crystal == crystals - 2 && Shown(widget, "ButtonJoin")));
                Assert.Equal(1, server.PlayerOf(avatarId).Avatar.AvatarPondFishing.TokenCount);
                Assert.Equal(crystals - 2, server.PlayerOf(avatarId).Avatar.AvatarMoney.Crystal);
            }
        }
        Assert.Equal(new long[] { 19007, 19008 }, server.PlayerOf(19007).Town.PondFishingContest.PlayerList.Select(p => p.PlayerId));
    }

    [Fact]
    public void TwoCastsInThePondAreRecordedAndTheContestsRewardIsCollectedAtTheNextLogin()
    {
        var host = EnterSeasoned(19010, "Angela");
        var widget = TapPond();
        JobTap.On(widget, "Child/Current/NonReward/ButtonOn");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.True(Town.RunFrames(() => town.IsPondFishingStarted() && town.IsJoinedPondFishing(19010)));

        // Two casts: the pond's fish of the tables bite one after the other; each catch is recorded in the contest, and
        // the next cast shows it among the best catches and on the rank board.
        var record = server.PlayerOf(19010).Town.PondFishingContest.PlayerList.Single(p => p.PlayerId == 19010);
        var first = CastInPond();
        Assert.True(first.caught);
        Assert.All(first.best, text => Assert.Equal(StringUtil.GetUIString("Unit_Kilogram", "- "), text));
        Assert.Empty(first.board);
        Assert.True(Town.RunFrames(() => town.FishingContest.MyRecord.FishSizeList.Contains(1500)));
        Assert.Equal(new[] { 1500, 0, 0 }, record.FishSizeList.OrderByDescending(f => f));
        Assert.Equal(1, record.Rank);
        var second = CastInPond();
        Assert.True(second.caught);
        Assert.Equal(StringUtil.GetWeight(1.5f), second.best[0]);
        Assert.Single(second.board);
        Assert.Contains("Angela", second.board[0]);
        Assert.True(Town.RunFrames(() => town.FishingContest.MyRecord.FishSizeList.Contains(2000)));
        Assert.Equal(new[] { 2000, 1500, 0 }, record.FishSizeList.OrderByDescending(f => f));
        Assert.Equal(3500, town.FishingContest.MyRecord.GetTotalWeight());

        // The contest closes; at the next login the reward of the first rank is shown, and collecting it adds its fame
        // and exp on both sides.
        server.Advance(TimeSpan.FromMinutes(61));
        var me = host.Avatar;
        long fame = me.AvatarFame.FamePoint;
        var (level, exp) = (me.AvatarLevel.Level, me.AvatarLevel.Exp);
        Town.Login(19010);
        Assert.True(Town.RunFrames(() => Widget<PondFishingWidget>("Pond Fishing Widget") is PondFishingWidget w && w.IsExpanded()
            && w.transform.Find("Child/Current/Reward").gameObject.activeInHierarchy));
        widget = Widget<PondFishingWidget>("Pond Fishing Widget");
        town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.Equal(TownData.PondFishingContestJoinState.HasReward, town.FishingContestJoinState);
        Assert.Equal(1, town.FishingContestReward.Rank);
        Assert.Equal("50", widget.transform.Find("Child/Current/Reward/RewardFame/Count").GetComponent<UILabel>().text);
        Assert.Equal("300", widget.transform.Find("Child/Current/Reward/RewardExp/Count").GetComponent<UILabel>().text);
        JobTap.On(widget, "Child/Current/Reward/Button");
        var client = ManagerBase<DataManager>.Instance.GetMyAvatar();
        Assert.True(Town.RunFrames(() => client.AvatarFame.FamePoint == fame + 50 && town.FishingContestJoinState == TownData.PondFishingContestJoinState.NotJoined));
        Assert.Equal(fame + 50, me.AvatarFame.FamePoint);
        Assert.True(record.Rewarded);
        Assert.NotEqual((level, exp), (me.AvatarLevel.Level, me.AvatarLevel.Exp));
        Assert.True(Town.RunFrames(() => client.Level == me.AvatarLevel.Level && client.Stat.Exp == me.AvatarLevel.Exp));

        // A player who joined no contest: its login after the close brings no reward, and the pond offers none.
        var guest = Town.Enter(server, 19011, "Bystander");
        long guestFame = guest.Avatar.AvatarFame.FamePoint;
        Town.Visit(server, 19010);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19010 && ManagerBase<DataManager>.Instance.townLoadFinished
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        town = ManagerBase<DataManager>.Instance.GetTown();
        widget = TapPond();
        Assert.Equal(TownData.PondFishingContestJoinState.NotJoined, town.FishingContestJoinState);
        Assert.Null(town.FishingContestReward);
        Assert.False(widget.transform.Find("Child/Current/Reward").gameObject.activeInHierarchy);
        Assert.Equal(guestFame, guest.Avatar.AvatarFame.FamePoint);
        Assert.Equal(guestFame, ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarFame.FamePoint);
    }

    [Fact]
    public void AVisitorWhoDidNotJoinStaysOnTheTownsTabWhenItsContestCloses()
    {
        Town.Enter(server, 19014, "Opener");
        JobTap.On(TapPond(), "Child/Current/NonReward/ButtonOn");
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted()));
        Town.Enter(server, 19015, "Onlooker");
        // The contest closes some seconds after the visitor looks at it, without joining.
        server.PlayerOf(19014).Town.PondFishingContest.WillCloseAt = server.Now.AddSeconds(20);
        Town.Visit(server, 19014);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == 19014 && ManagerBase<DataManager>.Instance.townLoadFinished
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        var widget = TapPond();
        Assert.True(Shown(widget, "ButtonJoin"));
        Assert.True(Town.RunFrames(() => !ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted()));
        Town.RunFrames(5);
        Assert.True(Shown(widget, "ButtonJoinOff"));
        Assert.False(widget.transform.Find("Child/Others").gameObject.activeSelf);
    }

    [Fact]
    public void TheGradeTabOfAPlayerWithNoFishingGradeYetShowsNoBox()
    {
        // Her town's last contest has closed, and the next may open some seconds after she looks at the grade tab.
        var novice = server.AddPlayer(19016, "Novice");
        novice.Avatar.AvatarFishingGrade = null;
        var openAt = server.Now.AddSeconds(20);
        novice.Town.PondFishingContest = new PondFishingContest { WillCloseAt = server.Now.AddMinutes(-1), WillNextOpenAt = openAt, PlayerList = new System.Collections.Generic.List<PondFishingPlayer>() };
        Town.Login(19016);
        Town.Ready();
        JobTap.Hud("OnClickPondFishing");
        Assert.True(Town.RunFrames(() => Widget<PondFishingWidget>("Pond Fishing Widget") is PondFishingWidget w && w.IsExpanded()));
        var widget = Widget<PondFishingWidget>("Pond Fishing Widget");
        JobTap.On(widget, "Child/Tabs/2");
        Assert.Equal("0", widget.transform.Find("Child/Grade/RandomBox/Count").GetComponent<UILabel>().text);
        Assert.True(widget.transform.Find("Child/Grade/Level/Gauge/Step/1/Box").gameObject.activeInHierarchy);
        // The opening time passes: the grade tab stays as it is.
        Assert.True(Town.RunFrames(() => ManagerBase<NetworkManager>.Instance.Now > openAt.AddSeconds(2)));
        Assert.True(widget.transform.Find("Child/Grade").gameObject.activeSelf);
        Assert.False(widget.transform.Find("Child/Current").gameObject.activeSelf);
    }

    [Fact]
    public void AReelHeldWhileTheFishResistsBreaksTheLineAndNoCatchHasNoReward()
    {
        EnterSeasoned(19012, "Hasty");
        JobTap.On(TapPond(), "Child/Current/NonReward/ButtonOn");
        var town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.True(Town.RunFrames(() => town.IsPondFishingStarted() && town.IsJoinedPondFishing(19012)));

        // The line's tension reaches its end: the fish gets away, and the miss is reported; nothing is recorded.
        int misses = server.Received<PondFishingPlayEndReq>().Count(r => r.PlayResult == PondFishingPlayResult.Miss);
        Assert.False(CastInPond(hasty: true).caught);
        Assert.True(Town.RunFrames(() => server.Received<PondFishingPlayEndReq>().Count(r => r.PlayResult == PondFishingPlayResult.Miss) == misses + 1));
        Town.RunFrames(5);
        var record = server.PlayerOf(19012).Town.PondFishingContest.PlayerList.Single(p => p.PlayerId == 19012);
        Assert.Equal(new[] { 0, 0, 0 }, record.FishSizeList);
        Assert.Equal(0, record.Rank);
        Assert.Equal(0, town.FishingContest.MyRecord.GetTotalWeight());

        // The contest closes with no catch of the player: the next login asks for its reward, and there is none.
        server.Advance(TimeSpan.FromMinutes(61));
        int asked = server.Received<PondFishingContestRewardInfoReq>().Length;
        Town.Login(19012);
        Town.Ready();
        Assert.True(Town.RunFrames(() => server.Received<PondFishingContestRewardInfoReq>().Length == asked + 1));
        Town.RunFrames(5);
        town = ManagerBase<DataManager>.Instance.GetTown();
        Assert.Equal(TownData.PondFishingContestJoinState.NotJoined, town.FishingContestJoinState);
        Assert.Null(town.FishingContestReward);
        Assert.False(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Pond Fishing Widget"));
    }
}
