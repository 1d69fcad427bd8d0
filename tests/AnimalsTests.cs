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

    /// <summary>A tap on the animal, as it reaches the wild animal's action.</summary>
    static void Tap(AnimalController animal)
    {
        var select = new WildAnimalSelect();
        Assert.Equal(ActionState.RunAsDefault, select.UpdateTarget(new InputTarget { target = animal.AnimalObject, identity = animal.AnimalObject.GetComponent<Identity>() }));
        select.Run();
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
            // The tap walks the player up to the animal, who fires the slingshot at it: the animal runs off, and the
            // server's answer takes it out of the town.
            Tap(animal);
            Assert.Equal(UIState.KickAnimal, ManagerBase<UIManager>.Instance.GetCurrentState());
            Assert.True(Town.RunFrames(() => animal.GetAnimalCurrentState() == E_ANIMAL_STATE.KICKSUCCESS && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal));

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
}
