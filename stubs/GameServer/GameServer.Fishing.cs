// Stand-in for the game's servers: the fishing group's answers (sea fishing and its grade, fillets, the fish guide book and its rewards, the pond's
// fishing contest, the aquarium, shellfish, the road shop) and what a new player holds for them (floats in the barn, a fish guide book, two shellfish
// on the beach, an aquarium, a road shop).
// The fish comes from the game's tables as the server reads them: the first fish of the float's habitat whose rarity is
// the float's grade.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaRix;
using FishHabitat = QuavaRix.Blueprint.FishHabitat;

public partial class GameServer
{
    /// <summary>A player's record in a pond fishing contest as it joins: no fish yet (three sizes of 0), no rank.</summary>
    static PondFishingPlayer ContestPlayer(Player player)
    {
        return new PondFishingPlayer { PlayerId = player.AvatarId, Nickname = player.Nickname, FishSizeList = new List<int> { 0, 0, 0 } };
    }

    /// <summary>Each player's last cast in the pond: how many it made, and the fish that bit (none once its play ended).</summary>
    readonly Dictionary<long, (int Count, int FishRef, int FishSize)> pondCasts = new Dictionary<long, (int, int, int)>();

    /// <summary>The reward row of a rank of the pond contest: the first whose order reaches the rank (none for no rank).</summary>
    QuavaRix.Blueprint.PondFishingReward RewardOf(int rank)
    {
        return rank <= 0 ? null : Tables.PondFishingReward.Records.Values.Where(r => r.RewardOrder >= rank).OrderBy(r => r.RewardOrder).FirstOrDefault();
    }

    /// <summary>Ranks the contest's players who caught a fish by the weight of their three best (the first to join
    /// first among equals), with the fame of their rank's reward row; the changes of rank.</summary>
    List<PondFishingContestChangeBase> RankContest(PondFishingContest contest)
    {
        var changes = new List<PondFishingContestChangeBase>();
        var ranked = contest.PlayerList.Where(p => p.FishSizeList.Sum() > 0).OrderByDescending(p => p.FishSizeList.Sum()).ToList();
        foreach (var p in contest.PlayerList)
        {
            int rank = ranked.IndexOf(p) + 1;
            int fame = RewardOf(rank)?.RewardFame ?? 0;
            if (p.Rank == rank && p.RewardFame == fame)
                continue;
            p.Rank = rank;
            p.RewardFame = fame;
            changes.Add(new PondFishingContestChangeBase { PondFishingContestChangePlayerRank = new PondFishingContestChangePlayerRank { PlayerId = p.PlayerId, Rank = rank, RewardFame = fame } });
        }
        return changes;
    }

    /// <summary>The weight of a fish caught added to the player's fishing grade: past its row's goal, the next grade
    /// (when the tables hold one) takes the rest. The change the ack carries.</summary>
    List<AvatarFishingChangeBase> FishingGradeGrown(Player player, int size)
    {
        var grade = player.Avatar.AvatarFishingGrade;
        if (grade == null)
            return null;
        grade.Size += size;
        while (Tables.FishingGrade[grade.Grade] != null && Tables.FishingGrade[grade.Grade + 1] != null && grade.Size >= Tables.FishingGrade[grade.Grade].GoalValue)
        {
            grade.Size -= Tables.FishingGrade[grade.Grade].GoalValue;
            grade.Grade++;
        }
        return new List<AvatarFishingChangeBase> { new AvatarFishingChangeBase { AvatarFishingChangeGrade = new AvatarFishingChangeGrade { Grade = grade.Grade, Size = grade.Size } } };
    }

    int ConstantOf(QuavaRix.Blueprint.ConstantType type)
    {
        var row = Tables.Constant[type];
        return row == null ? 0 : int.Parse(row.Value);
    }

    partial void RegisterFishing()
    {
        startingState.Add(p =>
        {
            Stuff(p, 20219, 3);
            Stuff(p, 20220, 3);
            // The first fishing grade, with no fish weighed yet and none of its rewards taken.
            p.Avatar.AvatarFishingGrade = new AvatarFishingGrade { Grade = Tables.FishingGrade.Records.Keys.DefaultIfEmpty(1).Min(), RewardGrade = Tables.FishingGrade.Records.Keys.DefaultIfEmpty(1).Min() };
            // The guide book holds one fish already (an empty list is not written on the wire).
            p.Town.FishBook = new FishBook { FishBookItemList = new List<FishBookItem> { new FishBookItem { FishRef = 30001, SizeGrade1 = 900 } } };
            p.Town.RoadShop = new QuavaRix.RoadShop { Capacity = 4, RoadShopItemList = new List<RoadShopItem>(), CanAdvertAt = Now };
            // Two shellfish on the beach, there since before the login.
            p.Town.ShellfishList = new List<QuavaRix.Shellfish> { new QuavaRix.Shellfish { ShellfishNo = 1, CreatedAt = Now.AddHours(-1) }, new QuavaRix.Shellfish { ShellfishNo = 2, CreatedAt = Now.AddHours(-1) } };
            var aquarium = Tables.Aquarium.Records.Values.OrderBy(a => a.ID).FirstOrDefault();
            if (aquarium != null)
                p.Town.Aquarium = new QuavaRix.Aquarium { AquariumRef = aquarium.ID, Pos = new GrPos { X = 66, Y = 76 }, Direction = QuavaRix.Blueprint.Direction.South, State = AquariumState.Normal, BuildAt = Now,
                    FishList = new List<QuavaRix.Fish>(), FishRewardInfo = new AquariumFishRewardInfo { FishRewardStartAt = Now } };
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
            ack.AvatarFishingChangeList = FishingGradeGrown(player, caught.FishSize);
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

        // A grade's reward of the fish book (its FishGrade row's crystals), once the fish is recorded at that grade and
        // while not taken; one that can't be taken is refused (the result enum names no failure).
        On<FishBookItemRewardCollectReq>((player, req) =>
        {
            var item = player.Town.FishBook?.FishBookItemList.FirstOrDefault(i => i.FishRef == req.ItemRef);
            var row = Tables.FishGrade.Records.Values.FirstOrDefault(g => g.FishID == req.ItemRef && g.Grade == req.Grade);
            int size = item == null ? 0 : req.Grade == 1 ? item.SizeGrade1 : req.Grade == 2 ? item.SizeGrade2 : req.Grade == 3 ? item.SizeGrade3 : 0;
            bool taken = item != null && (req.Grade == 1 ? item.RewardGrade1 : req.Grade == 2 ? item.RewardGrade2 : item.RewardGrade3);
            if (row == null || size == 0 || taken)
                return new FishBookItemRewardCollectAck { Result = (FishBookResult)1 };
            if (req.Grade == 1) item.RewardGrade1 = true;
            else if (req.Grade == 2) item.RewardGrade2 = true;
            else item.RewardGrade3 = true;
            return new FishBookItemRewardCollectAck
            {
                Result = FishBookResult.Success,
                MoneyChangeList = Money(player, 0, row.CrystalReward),
                FishBookChangeList = new List<FishBookChangeBase> { new FishBookChangeBase { FishBookItemChangeCollectReward = new FishBookItemChangeCollectReward { ItemRef = req.ItemRef, Grade = req.Grade } } },
            };
        });

        // The fishing grade's boxes reached and not taken (a step of its row's RewardValue up to the weight caught, in each
        // grade from the last one rewarded): a random box ticket each (the first random box of the tickets).
        On<FishingGradeRewardCollectReq>((player, req) =>
        {
            var grade = player.Avatar.AvatarFishingGrade;
            var box = Tables.Ticket.Records.Values.Where(t => t.Type == QuavaRix.Blueprint.TicketType.RandomBox).OrderBy(t => t.ID).FirstOrDefault();
            int count = 0;
            for (int g = grade.RewardGrade; g <= grade.Grade; g++)
            {
                var row = Tables.FishingGrade[g];
                if (row == null || row.RewardValue <= 0)
                    continue;
                int reached = g < grade.Grade ? row.GoalValue : Math.Min(grade.Size, row.GoalValue);
                int taken = g == grade.RewardGrade ? grade.RewardSize : 0;
                count += Math.Max(0, reached / row.RewardValue - taken / row.RewardValue);
            }
            if (count == 0 || box == null)
                return new FishingGradeRewardCollectAck { Result = FishingGradeResult.BadReward };
            var current = Tables.FishingGrade[grade.Grade];
            grade.RewardGrade = grade.Grade;
            grade.RewardSize = Math.Min(grade.Size, current.GoalValue) / current.RewardValue * current.RewardValue;
            return new FishingGradeRewardCollectAck
            {
                Result = FishingGradeResult.Success,
                AvatarFishingChangeList = new List<AvatarFishingChangeBase> { new AvatarFishingChangeBase { AvatarFishingChangeRewardGrade = new AvatarFishingChangeRewardGrade { RewardGrade = grade.RewardGrade, RewardSize = grade.RewardSize } } },
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, box.ID, count) },
            };
        });

        // The owner opens the town's pond fishing contest, and plays in it: it closes after the play time, and the next
        // may open after the wait time.
        On<PondFishingContestOpenReq>((player, req) =>
        {
            var contest = player.Town.PondFishingContest;
            if (VisitedTown(player) != player)
                return new PondFishingContestOpenAck { Result = PondFishingContestResult.BadTownId };
            if (contest != null && (contest.WillCloseAt > Now || contest.WillNextOpenAt > Now))
                return new PondFishingContestOpenAck { Result = PondFishingContestResult.AlreadyOpened };
            var closeAt = Now.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.PondFishingPlayTimeMinute));
            player.Town.PondFishingContest = contest = new PondFishingContest { WillCloseAt = closeAt,
                WillNextOpenAt = closeAt.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.PondFishingWaitTimeMinute)), PlayerList = new List<PondFishingPlayer> { ContestPlayer(player) } };
            return new PondFishingContestOpenAck
            {
                Result = PondFishingContestResult.Success,
                PondFishingContestChangeList = new List<PondFishingContestChangeBase> { new PondFishingContestChangeBase { PondFishingContestChangeAdd = new PondFishingContestChangeAdd { NewPondFishingContest = contest } } },
            };
        });

        // A visitor joins the contest open in the town it is in, for one of its tokens.
        On<PondFishingContestJoinReq>((player, req) =>
        {
            var contest = VisitedTown(player).Town.PondFishingContest;
            var tokens = player.Avatar.AvatarPondFishing;
            if (contest == null || contest.WillCloseAt <= Now)
                return new PondFishingContestJoinAck { Result = PondFishingContestResult.NotOpened };
            if (contest.PlayerList.Any(p => p.PlayerId == player.AvatarId))
                return new PondFishingContestJoinAck { Result = PondFishingContestResult.AlreadyJoined };
            if (contest.PlayerList.Count >= ConstantOf(QuavaRix.Blueprint.ConstantType.PondFishingPlayerCountMax))
                return new PondFishingContestJoinAck { Result = PondFishingContestResult.OverflowPlayer };
            if (tokens == null || tokens.TokenCount < 1)
                return new PondFishingContestJoinAck { Result = PondFishingContestResult.UnderflowToken };
            var joined = ContestPlayer(player);
            contest.PlayerList.Add(joined);
            tokens.TokenCount--;
            return new PondFishingContestJoinAck
            {
                Result = PondFishingContestResult.Success,
                PondFishingContestChangeList = new List<PondFishingContestChangeBase> { new PondFishingContestChangeBase { PondFishingContestChangePlayerJoin = new PondFishingContestChangePlayerJoin { Player = joined } } },
                PondFishingChangeList = new List<PondFishingChangeBase> { new PondFishingChangeBase { PondFishingChangeToken = new PondFishingChangeToken { TokenCount = tokens.TokenCount, TokenLastUpdateAt = tokens.TokenLastUpdateAt } } },
            };
        });

        // A cast in the pond of the contest the player joined (in the town it is in): the fish that bites is the pond's
        // (a river fish of the tables), one after the other cast by cast, its size by its rarity; the end of the play
        // must name it.
        On<PondFishingPlayBeginReq>((player, req) =>
        {
            var contest = VisitedTown(player).Town.PondFishingContest;
            if (contest == null || contest.WillCloseAt <= Now)
                return new PondFishingPlayBeginAck { Result = PondFishingContestResult.NotOpened };
            if (!contest.PlayerList.Any(p => p.PlayerId == player.AvatarId))
                return new PondFishingPlayBeginAck { Result = PondFishingContestResult.NotJoined };
            var fishes = Tables.Fish.Records.Values.Where(f => f.Habitat == FishHabitat.River).OrderBy(f => f.ID).ToList();
            if (fishes.Count == 0)
                return new PondFishingPlayBeginAck { Result = PondFishingContestResult.BadPondFishData };
            pondCasts.TryGetValue(player.AvatarId, out var last);
            var fish = fishes[last.Count % fishes.Count];
            pondCasts[player.AvatarId] = (last.Count + 1, fish.ID, 1000 + 500 * fish.FishRarity);
            return new PondFishingPlayBeginAck { Result = PondFishingContestResult.Success, FishRef = fish.ID, FishSize = pondCasts[player.AvatarId].FishSize };
        });

        // The play's end: a catch of the fish that bit goes into the player's three best of the contest (in place of the
        // smallest), and the players are ranked again; a miss records nothing.
        On<PondFishingPlayEndReq>((player, req) =>
        {
            var contest = VisitedTown(player).Town.PondFishingContest;
            if (contest == null || contest.WillCloseAt <= Now)
                return new PondFishingPlayEndAck { Result = PondFishingContestResult.NotOpened };
            var record = contest.PlayerList.FirstOrDefault(p => p.PlayerId == player.AvatarId);
            if (record == null)
                return new PondFishingPlayEndAck { Result = PondFishingContestResult.NotJoined };
            if (!pondCasts.TryGetValue(player.AvatarId, out var cast) || cast.FishRef != req.FishRef || cast.FishSize != req.FishSize)
                return new PondFishingPlayEndAck { Result = PondFishingContestResult.BadPlayFish };
            pondCasts[player.AvatarId] = (cast.Count, 0, 0);
            if (req.PlayResult != PondFishingPlayResult.Catch)
                return new PondFishingPlayEndAck { Result = PondFishingContestResult.Success };
            int smallest = record.FishSizeList.IndexOf(record.FishSizeList.Min());
            record.FishSizeList[smallest] = req.FishSize;
            var changes = new List<PondFishingContestChangeBase> { new PondFishingContestChangeBase { PondFishingContestChangePlayerRecord = new PondFishingContestChangePlayerRecord { PlayerId = player.AvatarId, FishSize = req.FishSize } } };
            changes.AddRange(RankContest(contest));
            return new PondFishingPlayEndAck { Result = PondFishingContestResult.Success, PondFishingContestChangeList = changes };
        });

        // A token now, while the player waits for the next: for the crystals of the time left (the time cost rows).
        On<PondFishingTokenAddNowReq>((player, req) =>
        {
            var tokens = player.Avatar.AvatarPondFishing;
            var nextAt = tokens.TokenLastUpdateAt.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.PondFishingTokenCoolTimeMinute));
            if (tokens.TokenCount >= ConstantOf(QuavaRix.Blueprint.ConstantType.PondFishingTokenCountMax) || nextAt <= Now)
                return new PondFishingTokenAddNowAck { Result = PondFishingContestResult.BadTokenCount };
            double minutes = (nextAt - Now).TotalMinutes, lastMinutes = 0;
            int cost = -1;
            foreach (var row in Tables.TimeCost.Records.Values.OrderBy(r => r.PondFishingTokenTime))
            {
                if (cost < 0 && lastMinutes < minutes && minutes <= row.PondFishingTokenTime)
                    cost = row.Crystal;
                lastMinutes = row.PondFishingTokenTime;
            }
            if (cost < 0 || req.CostCrystal != cost || player.Avatar.AvatarMoney.Crystal < cost)
                return new PondFishingTokenAddNowAck { Result = PondFishingContestResult.BadAvatarPondFishing };
            tokens.TokenCount++;
            tokens.TokenLastUpdateAt = Now;
            return new PondFishingTokenAddNowAck
            {
                Result = PondFishingContestResult.Success,
                PondFishingChangeList = new List<PondFishingChangeBase> { new PondFishingChangeBase { PondFishingChangeToken = new PondFishingChangeToken { TokenCount = tokens.TokenCount, TokenLastUpdateAt = tokens.TokenLastUpdateAt } } },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
            };
        });

        // Once the contest of the town the player is in has closed: the player's rank and its reward row, while not
        // collected (none for a player who did not join or caught nothing).
        On<PondFishingContestRewardInfoReq>((player, req) =>
        {
            var contest = VisitedTown(player).Town.PondFishingContest;
            if (contest != null && contest.WillCloseAt > Now)
                return new PondFishingContestRewardInfoAck { Result = PondFishingContestResult.NotClosed };
            var record = contest?.PlayerList.FirstOrDefault(p => p.PlayerId == player.AvatarId);
            var row = record == null || record.Rewarded ? null : RewardOf(record.Rank);
            return new PondFishingContestRewardInfoAck { Result = PondFishingContestResult.Success,
                Reward = row == null ? null : new AvatarPondFishingContestReward { Rank = record.Rank, RewardFame = row.RewardFame, RewardExp = row.RewardExp } };
        });

        // The reward collected: its fame and exp to the player, once (fame past its row's up score moves the player's fame
        // to the next row).
        On<PondFishingContestRewardCollectReq>((player, req) =>
        {
            var contest = VisitedTown(player).Town.PondFishingContest;
            if (contest != null && contest.WillCloseAt > Now)
                return new PondFishingContestRewardCollectAck { Result = PondFishingContestResult.NotClosed };
            var record = contest?.PlayerList.FirstOrDefault(p => p.PlayerId == player.AvatarId);
            if (record == null)
                return new PondFishingContestRewardCollectAck { Result = PondFishingContestResult.NotJoined };
            var row = RewardOf(record.Rank);
            if (record.Rewarded || row == null)
                return new PondFishingContestRewardCollectAck { Result = PondFishingContestResult.BadReward };
            record.Rewarded = true;
            var fame = player.Avatar.AvatarFame;
            int oldFame = fame.FameRef;
            fame.FamePoint += row.RewardFame;
            while (Tables.Fame[fame.FameRef] != null && Tables.Fame[fame.FameRef + 1] != null && fame.FamePoint >= Tables.Fame[fame.FameRef].UpScore)
                fame.FameRef++;
            return new PondFishingContestRewardCollectAck
            {
                Result = PondFishingContestResult.Success,
                FameChangeList = new List<FameChangeBase> { fame.FameRef != oldFame
                    ? new FameChangeBase { FameChangeFame = new FameChangeFame { OldFameRef = oldFame, NewFameRef = fame.FameRef, NewFamePoint = (int)fame.FamePoint } }
                    : new FameChangeBase { FameChangePoint = new FameChangePoint { NewFamePoint = (int)fame.FamePoint, DeltaFamePoint = row.RewardFame } } },
                LevelChangeList = Exp(player, row.RewardExp),
            };
        });

        // The keepnet's fish goes to the aquarium's tank of its habitat, while the tank has room.
        On<AquariumFishAddReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            var fish = Tables.Fish[req.FishRef];
            if (aquarium == null || fish == null || player.Avatar.FishKeepnet == null || player.Avatar.FishKeepnet.FishRef != req.FishRef)
                return new AquariumFishAddAck { Result = AquariumResult.OverflowSeaFishTank };
            var tank = Tables.Aquarium[aquarium.AquariumRef];
            if (aquarium.FishList.Count(f => f.Habitat == fish.Habitat) >= (fish.Habitat == FishHabitat.Sea ? tank.SeaFishTank : tank.RiverFishTank))
                return new AquariumFishAddAck { Result = fish.Habitat == FishHabitat.Sea ? AquariumResult.OverflowSeaFishTank : AquariumResult.OverflowRiverFishTank };
            var added = new QuavaRix.Fish { FishNo = aquarium.FishList.Select(f => f.FishNo).DefaultIfEmpty().Max() + 1, FishRef = req.FishRef, Grade = req.FishGrade, FishSize = req.FishSize, Habitat = fish.Habitat };
            var rewardInfo = SettleAquarium(aquarium, () => aquarium.FishList.Add(added));
            player.Avatar.FishKeepnet = null;
            return new AquariumFishAddAck
            {
                Result = AquariumResult.Success,
                FishRewardInfo = rewardInfo,
                AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeFishAdd = new AquariumChangeFishAdd { NewFish = added } } },
                FishKeepnetChangeList = new List<FishKeepnetChangeBase> { new FishKeepnetChangeBase { FishKeepnetChangeRemove = new FishKeepnetChangeRemove { FishRef = req.FishRef } } },
            };
        });

        // The aquarium's fish make coins as they live there (each its grade row's CoinPerTime a minute, up to the row's
        // CoinLimit): collected to the player's coins; a fish sold out of the tank.
        On<AquariumFishRewardCollectReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            if (aquarium == null)
                return new AquariumFishRewardCollectAck { Result = (AquariumResult)4 };
            int reward = Math.Min(req.Reward, AquariumReward(aquarium));
            aquarium.FishRewardInfo = new AquariumFishRewardInfo { FishRewardPerTime = FishRewardPerTime(aquarium), FishRewardStartAt = Now, RemainFishReward = 0 };
            return new AquariumFishRewardCollectAck { Result = AquariumResult.Success, FishRewardInfo = aquarium.FishRewardInfo, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, reward) } };
        });
        On<AquariumFishRemoveReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            var fish = aquarium?.FishList.FirstOrDefault(f => f.FishNo == req.FishNo);
            if (fish == null)
                return new AquariumFishRemoveAck { Result = (AquariumResult)4 };
            var rewardInfo = SettleAquarium(aquarium, () => aquarium.FishList.Remove(fish));
            return new AquariumFishRemoveAck { Result = AquariumResult.Success, FishRewardInfo = rewardInfo,
                AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeFishRemove = new AquariumChangeFishRemove { FishNo = fish.FishNo } } } };
        });
        // The owner takes what a visitor's feed gave a tank: the tank is free to be fed again.
        On<AquariumFishFeedRewardCollectReq>((player, req) =>
        {
            var tank = player.Town.Aquarium?.FishTankList?.FirstOrDefault(t => (int)t.Habitat == (int)req.Habitat && t.HelperId != 0);
            if (tank == null)
                return new AquariumFishFeedRewardCollectAck { Result = (AquariumResult)4 };
            tank.HelperId = 0;
            return new AquariumFishFeedRewardCollectAck { Result = AquariumResult.Success,
                AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeFishTankState = new AquariumChangeFishTankState { Habitat = tank.Habitat, HelperId = 0 } } } };
        });

        // An aquarium bought (its row's coin) or raised to the next grade of its group (the grade's coin and materials):
        // built when the row's BuildTime (minutes) is up, or at once for the crystals of the time-cost rows.
        On<AquariumAddReq>((player, req) =>
        {
            var row = Tables.Aquarium[req.AquariumRef];
            if (row == null || player.Town.Aquarium != null || row.Price > player.Avatar.AvatarMoney.Coin)
                return new AquariumAddAck { Result = (AquariumResult)4 };
            var aquarium = player.Town.Aquarium = new QuavaRix.Aquarium { AquariumRef = row.ID, Pos = req.Pos, Direction = req.Direction, State = AquariumState.Build, BuildAt = Now.AddMinutes(row.BuildTime),
                FishList = new List<QuavaRix.Fish>(), FishTankList = new List<FishTank>(), FishRewardInfo = new AquariumFishRewardInfo { FishRewardStartAt = Now } };
            return new AquariumAddAck { Result = AquariumResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.Price) },
                AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeAdd = new AquariumChangeAdd { NewAquarium = aquarium } } } };
        });
        On<AquariumUpgradeReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            var next = Tables.Aquarium[req.AquariumRef];
            var current = aquarium == null ? null : Tables.Aquarium[aquarium.AquariumRef];
            var materials = next == null ? new List<MaterialItem>() : new[] { next.Material1, next.Material2, next.Material3 }.Where(m => m != null && m.ItemRef != 0).ToList();
            if (current == null || next == null || aquarium.State != AquariumState.Normal || next.GroupID != current.GroupID || next.Grade != current.Grade + 1
                || next.Price > player.Avatar.AvatarMoney.Coin || materials.Any(m => (player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == m.ItemRef)?.BarnItemCount ?? 0) < m.Count))
                return new AquariumUpgradeAck { Result = (AquariumResult)4 };
            aquarium.AquariumRef = next.ID;
            aquarium.State = AquariumState.Build;
            aquarium.BuildAt = Now.AddMinutes(next.BuildTime);
            return new AquariumUpgradeAck { Result = AquariumResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -next.Price) },
                BarnChangeList = materials.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(), AquariumChangeList = AquariumBuildState(aquarium) };
        });
        On<AquariumCompleteReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            if (aquarium == null || aquarium.State != AquariumState.Build || aquarium.BuildAt > Now)
                return new AquariumCompleteAck { Result = (AquariumResult)4 };
            aquarium.State = AquariumState.Normal;
            return new AquariumCompleteAck { Result = AquariumResult.Success, AquariumChangeList = AquariumBuildState(aquarium), FishRewardInfo = aquarium.FishRewardInfo };
        });
        On<AquariumCompleteNowReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            if (aquarium == null || aquarium.State != AquariumState.Build)
                return new AquariumCompleteNowAck { Result = (AquariumResult)4 };
            int cost = SkipCost(player, QuavaRix.Blueprint.ConstantType.FreePlayFactoryCompleteNowLevel, aquarium.BuildAt, r => r.BuildTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new AquariumCompleteNowAck { Result = AquariumResult.UnderflowCrystal };
            aquarium.State = AquariumState.Normal;
            aquarium.BuildAt = Now;
            return new AquariumCompleteNowAck { Result = AquariumResult.Success, AquariumChangeList = AquariumBuildState(aquarium), FishRewardInfo = aquarium.FishRewardInfo,
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) } };
        });

        // The shellfish picked leave the beach, and each gives its reward (the Shellfish row's stuff) to the barn.
        On<ShellfishCollectReq>((player, req) =>
        {
            var picked = player.Town.ShellfishList.Where(sf => req.ShellfishNoList.Contains(sf.ShellfishNo)).ToList();
            var shellfish = Tables.Shellfish[1000];
            if (picked.Count == 0 || picked.Count != req.ShellfishNoList.Count || shellfish == null)
                return new ShellfishCollectAck { Result = ShellfishResult.BadShellfishIdList };
            player.Town.ShellfishList.RemoveAll(picked.Contains);
            return new ShellfishCollectAck
            {
                Result = ShellfishResult.Success,
                ShellfishChangeList = picked.Select(sf => new ShellfishChangeBase { ShellfishChangeRemove = new ShellfishChangeRemove { ShellfishNo = sf.ShellfishNo } }).ToList(),
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, shellfish.Reward, picked.Count) },
            };
        });

        // An item of the barn goes up for sale in a road shop slot at the price asked.
        On<RoadShopItemSellReq>((player, req) =>
        {
            var shop = player.Town.RoadShop;
            var barn = player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == req.StuffItemRef);
            if (shop == null || Tables.Stuff[req.StuffItemRef] == null)
                return new RoadShopItemSellAck { Result = RoadShopResult.BadStuffRef };
            if (barn == null || barn.BarnItemCount < req.Count || req.Count <= 0)
                return new RoadShopItemSellAck { Result = RoadShopResult.UnderflowStuff };
            var item = new RoadShopItem { SlotNo = req.SlotNo, StuffRef = req.StuffItemRef, Count = req.Count, Price = req.Price, AdvertState = req.AdvertState, SellingState = RoadShopItemState.Selling, Nickname = player.Nickname };
            shop.RoadShopItemList.Add(item);
            if (req.AdvertState == RoadShopItemAdvertState.Advert)
                shop.CanAdvertAt = Now.AddMinutes(10);
            return new RoadShopItemSellAck
            {
                Result = RoadShopResult.Success,
                CanAdvertAt = shop.CanAdvertAt,
                RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeItemAdd = new RoadShopChangeItemAdd { NewItem = item } } },
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, req.StuffItemRef, -req.Count) },
            };
        });
    }

    static List<AquariumChangeBase> AquariumBuildState(QuavaRix.Aquarium aquarium)
    {
        return new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeState = new AquariumChangeState { AquariumRef = aquarium.AquariumRef, State = aquarium.State, BuildAt = aquarium.BuildAt } } };
    }

    /// <summary>The coins a minute that the aquarium's fish make: each its grade row's CoinPerTime.</summary>
    float FishRewardPerTime(QuavaRix.Aquarium aquarium)
    {
        return aquarium.FishList.Sum(f => Tables.FishGrade.Records.Values.FirstOrDefault(g => g.FishID == f.FishRef && g.Grade == f.Grade)?.CoinPerTime ?? 0);
    }

    /// <summary>The coins the aquarium's fish have made, up to its row's CoinLimit (as the client counts them).</summary>
    int AquariumReward(QuavaRix.Aquarium aquarium)
    {
        var info = aquarium.FishRewardInfo ?? new AquariumFishRewardInfo { FishRewardStartAt = Now };
        return Math.Min(info.RemainFishReward + (int)((int)(Now - info.FishRewardStartAt).TotalMinutes * info.FishRewardPerTime), Tables.Aquarium[aquarium.AquariumRef].CoinLimit);
    }

    /// <summary>The coins made so far kept, the fish changed, and the coins counted on from now at the new rate.</summary>
    AquariumFishRewardInfo SettleAquarium(QuavaRix.Aquarium aquarium, Action change)
    {
        int made = AquariumReward(aquarium);
        change();
        return aquarium.FishRewardInfo = new AquariumFishRewardInfo { RemainFishReward = made, FishRewardStartAt = Now, FishRewardPerTime = FishRewardPerTime(aquarium) };
    }
}
