// Stand-in for the game's servers: the wild animals' answers (collecting a kicked animal) and the aquarium's feeding by a
// visitor, and what a new player's town holds for them (two wild animals, there since before the login).
// The Animal table has no reward column: collecting an animal only takes it out of the town. Feeding a tank of another
// town's aquarium takes one of the feeder's feeds, makes the feeder the tank's helper and gives the feeder the hearts of
// the constant AquariumFishFeedHelperRewardHeart (and the aquarium row's helper ticket, where the row names one).
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;

public partial class GameServer
{
    partial void RegisterAnimals()
    {
        startingState.Add(p =>
        {
            var animals = Tables.Animal.Records.Values.OrderBy(a => a.ID).Take(2).ToList();
            p.Town.AnimalList = animals.Select((a, i) => new QuavaRix.Animal { AnimalNo = i + 1, AnimalRef = a.ID, CreatedAt = Now.AddHours(-1) }).ToList();
        });

        On<AnimalCollectReq>((player, req) =>
        {
            var animal = player.Town.AnimalList.FirstOrDefault(a => a.AnimalNo == req.AnimalNo);
            if (animal == null)
                return new AnimalCollectAck { Result = (AnimalResult)1 };
            player.Town.AnimalList.Remove(animal);
            return new AnimalCollectAck
            {
                Result = AnimalResult.Success,
                AnimalChangeList = new List<AnimalChangeBase> { new AnimalChangeBase { AnimalChangeRemove = new AnimalChangeRemove { AnimalNo = animal.AnimalNo } } },
            };
        });

        On<AquariumFishFeedReq>((player, req) =>
        {
            var owner = VisitedTown(player);
            var aquarium = owner.Town.Aquarium;
            var feed = player.Avatar.AquariumFishFeedInfo;
            var habitat = (FishTank.FishTankHabitat)req.Habitat;
            if (aquarium == null || feed == null || feed.AquariumFishFeedCount <= 0)
                return new AquariumFishFeedAck { Result = (AquariumResult)4 };
            aquarium.FishTankList ??= new List<FishTank>();
            var tank = aquarium.FishTankList.FirstOrDefault(t => t.Habitat == habitat);
            if (tank == null)
                aquarium.FishTankList.Add(tank = new FishTank { Habitat = habitat });
            if (tank.HelperId != 0 || !aquarium.FishList.Any(f => f.Habitat == req.Habitat))
                return new AquariumFishFeedAck { Result = (AquariumResult)4 };
            tank.HelperId = player.AvatarId;
            feed.AquariumFishFeedCount--;
            var ack = new AquariumFishFeedAck
            {
                Result = AquariumResult.Success,
                AquariumFishFeedInfo = new AquariumFishFeedInfo { AquariumFishFeedCount = feed.AquariumFishFeedCount, AquariumFishFeedLastUpdateAt = feed.AquariumFishFeedLastUpdateAt },
                AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeFishTankState = new AquariumChangeFishTankState { Habitat = habitat, HelperId = player.AvatarId } } },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Heart(player, int.Parse(Tables.Constant[QuavaRix.Blueprint.ConstantType.AquariumFishFeedHelperRewardHeart].Value)) },
            };
            var ticket = Tables.Aquarium[aquarium.AquariumRef]?.HelperTicketReward;
            if (ticket != null)
                ack.TicketChangeList = new List<TicketChangeBase> { Ticket(player, ticket.ItemRef, ticket.Count) };
            return ack;
        });
    }
}
