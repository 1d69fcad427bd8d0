// Stand-in for the game's servers: the fishing group's answers (sea fishing, fillets, the fish guide book) and what a
// new player holds for them (floats in the barn, a fish guide book). The fish comes from the game's tables as
// the server reads them: the first fish of the float's habitat whose rarity is the float's grade.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;

public partial class GameServer
{
    partial void RegisterFishing()
    {
        startingState.Add(p =>
        {
            Stuff(p, 20219, 3);
            Stuff(p, 20220, 3);
            // The guide book holds one fish already (an empty list is not written on the wire).
            p.Town.FishBook = new FishBook { FishBookItemList = new List<FishBookItem> { new FishBookItem { FishRef = 30001, SizeGrade1 = 900 } } };
        });

        On<FishingReq>((player, req) =>
        {
            var stuff = Tables.Stuff[req.FishingFloatRef];
            var floatRef = Tables.FishingFloat[req.FishingFloatRef];
            if (stuff == null || floatRef == null)
                return new FishingAck { Result = FishResult.BadFishingFloatRef };
            if (stuff.LevLimit > player.Avatar.AvatarLevel.Level)
                return new FishingAck { Result = FishResult.BadAvatarLevel };
            var fishes = Tables.Fish.Records.Values.Where(f => f.Habitat == req.Habitat).ToList();
            var fish = fishes.FirstOrDefault(f => f.FishRarity == floatRef.Grade) ?? fishes.FirstOrDefault();
            if (fish == null)
                return new FishingAck { Result = FishResult.BadFishRef };
            var caught = new FishKeepnet { FishRef = fish.ID, FishGrade = 1, FishSize = 1000 + 500 * fish.FishRarity };
            player.Avatar.FishKeepnet = caught;
            var ack = new FishingAck
            {
                Result = FishResult.Success,
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, req.FishingFloatRef, -1) },
                FishKeepnetChangeList = new List<FishKeepnetChangeBase> { new FishKeepnetChangeBase { FishKeepnetChangeAdd = new FishKeepnetChangeAdd { FishRef = caught.FishRef, FishGrade = caught.FishGrade, FishSize = caught.FishSize } } },
            };
            var book = player.Town.FishBook;
            if (book != null && !book.FishBookItemList.Any(i => i.FishRef == fish.ID))
            {
                var item = new FishBookItem { FishRef = fish.ID, SizeGrade1 = caught.FishSize };
                book.FishBookItemList.Add(item);
                ack.FishBookChangeList = new List<FishBookChangeBase> { new FishBookChangeBase { FishBookItemChangeAdd = new FishBookItemChangeAdd { NewFishBookItem = item } } };
            }
            return ack;
        });

        On<FishFilletReq>((player, req) =>
        {
            if (player.Avatar.FishKeepnet == null || player.Avatar.FishKeepnet.FishRef != req.FishRef)
                return new FishFilletAck { Result = FishResult.BadFishRef };
            var grade = Tables.FishGrade.Records.Values.FirstOrDefault(g => g.FishID == req.FishRef && g.Grade == req.Grade);
            player.Avatar.FishKeepnet = null;
            var ack = new FishFilletAck
            {
                Result = FishResult.Success,
                FishKeepnetChangeList = new List<FishKeepnetChangeBase> { new FishKeepnetChangeBase { FishKeepnetChangeRemove = new FishKeepnetChangeRemove { FishRef = req.FishRef } } },
            };
            if (grade != null && grade.StuffReward != null)
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, grade.StuffReward.ItemRef, grade.StuffReward.Count) };
            return ack;
        });
    }
}
