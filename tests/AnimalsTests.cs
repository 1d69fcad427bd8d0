using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

/// <summary>The wild animals of the town (kicked with the slingshot and collected) and the feeding of another town's
/// aquarium, from the start into the town and on to each job's result.</summary>
public class AnimalsTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public AnimalsTests(LoginServer fixture) { server = fixture.Server; }

    /// <summary>Into the town as a player above level 5 of this mixed build: the login brings the numbered bundles from the
    /// asset server (Animal bundle 0 holds the wild animals' models), and only such a player's town shows its animals.</summary>
    void EnterSeasoned(long avatarId, string nickname)
    {
        server.AddPlayer(avatarId, nickname).Avatar.AvatarLevel.Level = 6;
        Town.Login(avatarId);
        Town.Ready();
        Assert.True(ResourceHelper.IsFullAssetsLoaded());
    }

    /// <summary>The wild animals of the town that stand in it, their models loaded.</summary>
    static List<AnimalController> StandingAnimals()
    {
        return ManagerBase<DataManager>.Instance.Animals.Values.Select(a => ManagerBase<AnimalManager>.Instance.FindController(a.InstanceID))
            .Where(c => c != null && c.AnimalObject != null && c.AnimalObject.GetComponentInChildren<Animation>() != null).ToList();
    }

    /// <summary>The finger's tap on the animal where the camera, come to rest, shows it (over the low mound of the closed site
    /// that it stands in), that the input code takes for a tap on the animal.</summary>
    static void Tap(AnimalController animal)
    {
        Finger.Settle();
        var point = Finger.At(animal.AnimalObject.transform.position + UnityEngine.Vector3.up * 0.8f);
        Assert.Same(animal.AnimalObject, InputManager.Instance.GetRaycastHitObject(GameManager.Scene.MainCamera.ScreenPointToRay(point)));
        Finger.Tap(point);
    }

    [Fact]
    public void TwoWildAnimalsAreKickedAndCollectedAndOneRunningAwayIsNotKickedAgain()
    {
        EnterSeasoned(19101, "Hunter");
        List<AnimalController> animals = null;
        Assert.True(Town.RunFrames(() => (animals = StandingAnimals()).Count == 2));

        foreach (var animal in animals)
        {
            int animalNo = (int)animal.GetData().InstanceID.id;
            // The camera, that looked at the animal kicked before, turns back the frame after it is gone.
            PlayerLoop.RunFrame();
            Finger.WalkNear(animal.AnimalObject.transform.position);
            // The tap walks the player up to the animal, who fires the slingshot at it: the animal runs off, and the
            // server's answer takes it out of the town.
            Tap(animal);
            Assert.Equal(UIState.KickAnimal, ManagerBase<UIManager>.Instance.GetCurrentState());
            Assert.True(Town.RunFrames(() => (animal.GetAnimalCurrentState() == E_ANIMAL_STATE.KICKSUCCESS || animal.GetAnimalCurrentState() == E_ANIMAL_STATE.DISAPPEAR) && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));

            // Tapped again as it runs away, it is not kicked a second time.
            if (animal == animals[0])
            {
                Tap(animal);
                Assert.Equal(UIState.Normal, ManagerBase<UIManager>.Instance.GetCurrentState());
            }
            Assert.True(Town.RunFrames(() => !ManagerBase<DataManager>.Instance.Animals.ContainsKey(animalNo) && ManagerBase<AnimalManager>.Instance.FindController(animal.ID) == null));
            Assert.DoesNotContain(server.PlayerOf(19101).Town.AnimalList, a => a.AnimalNo == animalNo);
        }
        Assert.Equal(UIState.Normal, ManagerBase<UIManager>.Instance.GetCurrentState());
    }

    [Fact]
    public void AtLevelFiveTheTownShowsNoneOfItsAnimals()
    {
        // The town holds its two animals, but they are shown only to a player above level 5.
        server.AddPlayer(19102, "Novice").Avatar.AvatarLevel.Level = 5;
        Town.Login(19102);
        Town.Ready();
        Town.RunFrames(10);
        Assert.Empty(ManagerBase<DataManager>.Instance.Animals);
        Assert.Null(ManagerBase<AnimalManager>.Instance.GetAnimalController());
        Assert.Equal(2, server.PlayerOf(19102).Town.AnimalList.Count);
    }

    /// <summary>The finger's tap on the feed of a tank of the aquarium's current grade, whose default action feeds.</summary>
    static GameObject Feed(QuavaRix.Blueprint.FishHabitat habitat, Func<bool> fed)
    {
        var aquarium = UnityEngine.Object.FindObjectOfType<IndoorAquarium>();
        var feed = (habitat == QuavaRix.Blueprint.FishHabitat.Sea ? aquarium.GetCurrentSeaFeed() : aquarium.GetCurrentRiverFeed()).gameObject;
        Finger.TapOn(feed, fed);
        return feed;
    }

    /// <summary>To the friend's town, and through its aquarium's door into its interior.</summary>
    AquariumData VisitAquarium(long townId)
    {
        Town.Visit(server, townId);
        Assert.True(Town.RunFrames(() => ManagerBase<DataManager>.Instance.GetWorldScene().TownID == townId && GameManager.IsTownConfigured() && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        var data = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>();
        var building = ManagerBase<BuildingManager>.Instance.FindController(data.BuildingId).GetGameObject();
        // Up to its south-west side first: straight at it from where a visitor comes in, the walk stops just over ten units
        // off (its last short step's point is on the building).
        Finger.WalkNear(building.transform.position + new UnityEngine.Vector3(-4f, 0f, -7f), 2f);
        Finger.TapAction(Finger.TapObject(building), ActionButtonID.BuildingEnter);
        Assert.True(Town.RunFrames(() => UnityEngine.Object.FindObjectOfType<IndoorAquarium>() != null && ManagerBase<WidgetManager>.Instance.sceneFXState != SceneFXState.Play
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));
        // The visit ends a few frames on (the indoor camera then follows the player).
        Town.RunFrames(5);
        return data;
    }

    /// <summary>A friend whose aquarium holds fish of the given habitats (fished and added there before).</summary>
    GameServer.Player Friend(long avatarId, string nickname, params QuavaRix.Blueprint.FishHabitat[] habitats)
    {
        var friend = server.AddPlayer(avatarId, nickname);
        foreach (var habitat in habitats)
            friend.Town.Aquarium.FishList.Add(new QuavaRix.Fish { FishNo = (int)habitat + 1, FishRef = habitat == QuavaRix.Blueprint.FishHabitat.Sea ? 30101 : 30001, Grade = 1, FishSize = 1500, Habitat = habitat });
        return friend;
    }

    [Fact]
    public void AVisitorFeedsTheSeaAndRiverTanksOfAFriendsAquariumAndWithNoFeedLeftFeedsNone()
    {
        var sea = QuavaRix.Blueprint.FishHabitat.Sea;
        var river = QuavaRix.Blueprint.FishHabitat.River;
        var friend = Friend(19202, "Keeper", sea, river);
        var other = Friend(19203, "Diver", sea);
        // Two feeds left today.
        server.AddPlayer(19201, "Visitor").Avatar.AquariumFishFeedInfo.AquariumFishFeedCount = 2;
        // Both are the visitor's friends, of a level that may be visited (the friend list is read once).
        foreach (var owner in new[] { friend, other })
        {
            owner.Avatar.AvatarLevel.Level = 2;
            server.FriendsOf(19201).Add(new FriendPaperItem { AvatarId = owner.AvatarId });
        }
        Town.Login(19201);
        Town.Ready();
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var data = VisitAquarium(19202);

        // Each feed takes one of the visitor's feeds and gives hearts; the visitor becomes the tank's helper, and the
        // tank's feed is put away.
        foreach (var habitat in new[] { sea, river })
        {
            int feeds = me.AquariumFeed.AquariumFishFeedCount;
            int hearts = me.Money.Heart;
            var feed = Feed(habitat, () => me.AquariumFeed.AquariumFishFeedCount == feeds - 1);
            Assert.True(Town.RunFrames(() => me.AquariumFeed.AquariumFishFeedCount == feeds - 1 && me.Money.Heart == hearts + 2 && !feed.activeSelf));
            Assert.Equal(19201, (habitat == sea ? data.InteriorData.SeaFishTank : data.InteriorData.RiverFishTank).HelperId);
            Assert.Equal(19201, friend.Town.Aquarium.FishTankList.Single(t => (int)t.Habitat == (int)habitat).HelperId);
        }

        // No feed left: at another friend's aquarium the tap alerts and feeds nothing.
        VisitAquarium(19203);
        Func<bool> alerted = () => Resources.FindObjectsOfTypeAll<FloatingMessage>().Any(m => m.GetComponentInChildren<UILabel>().text == "No fish feed left");
        Feed(sea, alerted);
        Town.RunFrames(10);
        Assert.Equal(0, me.AquariumFeed.AquariumFishFeedCount);
        Assert.DoesNotContain(other.Town.Aquarium.FishTankList ?? new List<FishTank>(), t => t.HelperId != 0);
    }
}
