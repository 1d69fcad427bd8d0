// Stand-in for the game's servers: the orders, quests and progress jobs. A new player holds the achievements of the
// tables, the dwellers' tickets, goods for the orders, a raft, an empty boat list, this month's attendance, an attendance event, two
// banner events, a main quest done and a side quest opened; the answers (level and achievement rewards, time orders, dwellers and tickets, attendance, the raft,
// boats, the fame ranking, the halls of fame and the rankings' results) carry the changes of a request (rewards from the tables' rows, levels from the level table)
// and keep them in the player's bags.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;
using Achievement = QuavaRix.Achievement;
using AttendanceBasic = QuavaRix.AttendanceBasic;
using Dweller = QuavaRix.Dweller;
using DwellerMission = QuavaRix.DwellerMission;

public partial class GameServer
{
    /// <summary>The minutes a refused board order's slot waits for its next order (no table has a column for it).</summary>
    const int BoardOrderWaitMinutes = 10;

    /// <summary>The waiting raft opened: it plays until its playing time is up.</summary>
    List<RaftChangeBase> OpenRaft(QuavaRix.Raft raft)
    {
        raft.State = QuavaRix.RaftState.Playing;
        raft.WillOpenAt = Now;
        raft.WillCloseAt = Now.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.RaftPlayingTimeMinute));
        return new List<RaftChangeBase> { new RaftChangeBase { RaftChangeState = new RaftChangeState { RaftState = raft.State, WillOpenAt = raft.WillOpenAt, WillCloseAt = raft.WillCloseAt } } };
    }

    /// <summary>Coin, crystal and heart added to the player's money (those not zero), as the change list of an ack.</summary>
    List<AvatarMoneyChangeBase> Money(Player player, int coin, int crystal = 0, int heart = 0)
    {
        var changes = new List<AvatarMoneyChangeBase>();
        if (coin != 0) changes.Add(Coin(player, coin));
        if (crystal != 0) changes.Add(Crystal(player, crystal));
        if (heart != 0) changes.Add(Heart(player, heart));
        return changes;
    }

    /// <summary>The times each town (by avatar id) was visited by another player.</summary>
    readonly Dictionary<long, List<DateTime>> townVisits = new Dictionary<long, List<DateTime>>();

    public void CountVisit(long ownerId)
    {
        List<DateTime> visits;
        if (!townVisits.TryGetValue(ownerId, out visits))
            townVisits[ownerId] = visits = new List<DateTime>();
        visits.Add(Now);
    }

    /// <summary>A player's score of a ranking's category from a time until another (the town's visits; the others none kept yet).</summary>
    long RankingScore(QuavaRix.Blueprint.RankingCategory category, long avatarId, DateTime since, DateTime until)
    {
        List<DateTime> visits;
        if (category == QuavaRix.Blueprint.RankingCategory.TownVisitor && townVisits.TryGetValue(avatarId, out visits))
            return visits.Count(v => v >= since && v < until);
        return 0;
    }

    /// <summary>Every player by its score of a category from a time until another, ranked.</summary>
    List<RankingRecord> RankingRecords(QuavaRix.Blueprint.RankingCategory category, DateTime since, DateTime until)
    {
        var records = Players.Values.Select(p => new RankingRecord { AvatarId = p.AvatarId, Nickname = p.Nickname, LevelPoint = p.Avatar.AvatarLevel.Level,
            Score = RankingScore(category, p.AvatarId, since, until) }).OrderByDescending(r => r.Score).ThenBy(r => r.AvatarId).ToList();
        for (int i = 0; i < records.Count; i++)
            records[i].Rank = i + 1;
        return records;
    }

    /// <summary>The rewards of a ranking's turn by rank (no table has a column for them; the ranking's answer carries them
    /// to the client's reward screen).</summary>
    static readonly List<RankingReward> RankingRewards = new List<RankingReward> {
        new RankingReward { RankMin = 1, RankMax = 1, Crystal = 10 }, new RankingReward { RankMin = 2, RankMax = 10, Coin = 100 } };

    /// <summary>The start of a daily ranking's turn on the stand-in's clock, each turn the Constant row's minutes long.</summary>
    DateTime RankingTurnStart(long turn)
    {
        return DateTime.MinValue.AddMinutes(turn * ConstantOf(ConstantType.RankingDailyTurnIntervalMinute));
    }

    /// <summary>The daily rankings' turn now.</summary>
    long RankingTurn()
    {
        return (long)((Now - DateTime.MinValue).TotalMinutes / ConstantOf(ConstantType.RankingDailyTurnIntervalMinute));
    }

    /// <summary>The rewards of the rankings' turns collected, by player, category and turn.</summary>
    readonly HashSet<(long, QuavaRix.Blueprint.RankingCategory, long)> rankingRewardsCollected = new HashSet<(long, QuavaRix.Blueprint.RankingCategory, long)>();

    /// <summary>A player's result of a category's ended turn: its rank then and that rank's reward; none if it scored nothing in it.</summary>
    RankingResultRecord RankingResultOf(Player player, QuavaRix.Blueprint.RankingCategory category, long turn)
    {
        var me = RankingRecords(category, RankingTurnStart(turn), RankingTurnStart(turn + 1)).First(r => r.AvatarId == player.AvatarId);
        if (me.Score == 0 || turn >= RankingTurn())
            return null;
        return new RankingResultRecord { Period = QuavaRix.Blueprint.RankingPeriod.Daily, Category = category, TurnId = turn, Rank = me.Rank,
            RankingReward = RankingRewards.FirstOrDefault(r => r.RankMin <= me.Rank && me.Rank <= r.RankMax),
            RewardCollectState = rankingRewardsCollected.Contains((player.AvatarId, category, turn)) ? RankingRewardCollectState.Collected : RankingRewardCollectState.Pending };
    }

    /// <summary>The comments of each hall of fame, by its week and hall.</summary>
    readonly Dictionary<(long, short), FameHallComment> fameHallComments = new Dictionary<(long, short), FameHallComment>();

    /// <summary>The week of a hall of fame: hall 1 the week before this one.</summary>
    long FameHallTurn(short hallNo)
    {
        return (long)(Now.Date - DateTime.MinValue).TotalDays / 7 - hallNo;
    }

    /// <summary>The comments kept for a hall (its list read again a minute on).</summary>
    FameHallComment FameHallComments(long turnId, short hallNo)
    {
        FameHallComment comment;
        if (!fameHallComments.TryGetValue((turnId, hallNo), out comment))
            fameHallComments[(turnId, hallNo)] = comment = new FameHallComment { CommentList = new List<FameHallCommentItem>() };
        comment.ExpireAt = Now.AddMinutes(1);
        return comment;
    }

    /// <summary>The change lists of a reward paid (each null when the reward holds none of it).</summary>
    class PaidReward
    {
        public List<AvatarMoneyChangeBase> Money;
        public List<BarnChangeBase> Barn;
        public List<SiloChangeBase> Silo;
        public List<FurnitureChangeBase> Furniture;
        public List<ArtifactChangeBase> Artifact;
        public List<TicketChangeBase> Ticket;
    }

    /// <summary>A reward (an attendance day's or event's) paid to the player: its money, its goods to the barn (or the
    /// silo, the silo's goods), its furniture, artifact and ticket.</summary>
    PaidReward PayReward(Player player, int coin, int crystal, int heart, RewardItem stuff, RewardItem furniture, RewardItem artifact, RewardItem ticket)
    {
        var paid = new PaidReward();
        var money = Money(player, coin, crystal, heart);
        if (money.Count > 0) paid.Money = money;
        if (stuff != null && stuff.Count > 0 && Tables.Stuff[stuff.ItemRef] != null)
        {
            if (Tables.Stuff[stuff.ItemRef].Type == StuffType.Silo) paid.Silo = new List<SiloChangeBase> { Seed(player, stuff.ItemRef, stuff.Count) };
            else paid.Barn = new List<BarnChangeBase> { Stuff(player, stuff.ItemRef, stuff.Count) };
        }
        if (furniture != null && furniture.Count > 0) paid.Furniture = new List<FurnitureChangeBase> { Furniture(player, furniture.ItemRef, furniture.Count) };
        if (artifact != null && artifact.Count > 0) paid.Artifact = new List<ArtifactChangeBase> { Artifact(player, artifact.ItemRef, artifact.Count) };
        if (ticket != null && ticket.Count > 0) paid.Ticket = new List<TicketChangeBase> { Ticket(player, ticket.ItemRef, ticket.Count) };
        return paid;
    }

    static List<RaftChangeBase> RaftBoxChanged(RaftBox box)
    {
        return new List<RaftChangeBase> { new RaftChangeBase { RaftChangeBoxState = new RaftChangeBoxState { BoxNo = (short)box.BoxNo, BoxState = box.BoxState, HelpState = box.HelpState, HelperId = box.HelperId } } };
    }

    /// <summary>The player's opened side quest counted again against the town (the built factories or ranches of its
    /// row's ref, as the client's quest info counts them): once the row's count is held, its step is done and it waits
    /// for its close. The change the ack carries (null while it is not reached). A request that builds what a side
    /// quest asks for (a factory's or a ranch's completion) carries it too.</summary>
    public List<SideQuestChangeBase> SideQuestReached(Player player)
    {
        var quest = player.Avatar.SideQuest;
        var row = quest != null && quest.State == SideQuestState.Opened ? Tables.SideQuest[quest.SideQuestRef] : null;
        if (row == null)
            return null;
        int held = row.Action1 == SideQuestActionType.FactoryCompletePossess ? player.Town.FactoryList.Count(f => f.FactoryRef == row.Action1Param1 && f.State == FactoryState.Normal)
            : row.Action1 == SideQuestActionType.RanchCompletePossess ? player.Town.RanchList.Count(r => r.RanchRef == row.Action1Param1 && r.State == QuavaRix.RanchState.Normal)
            : quest.Value1;
        if (held < row.Action1Param2)
            return null;
        quest.State = SideQuestState.WaitForClose;
        quest.Cond1 = true;
        quest.Value1 = held;
        return new List<SideQuestChangeBase> { new SideQuestChangeBase {
            SideQuestChangeState = new SideQuestChangeState { SideQuestRef = quest.SideQuestRef, State = quest.State, Value1 = quest.Value1, Cond1 = quest.Cond1 } } };
    }

    /// <summary>The player's main quest of the ref, when it is opened (null otherwise).</summary>
    static QuavaRix.MainQuest OpenedMainQuest(Player player, int mainQuestRef)
    {
        var quest = player.Avatar.MainQuest;
        return quest != null && quest.MainQuestRef == mainQuestRef && quest.State == MainQuestState.Opened ? quest : null;
    }

    /// <summary>A param of a main quest's step (1-3), from its row: 1 the item (or facility), 2 the count, 3 the step's NPC.</summary>
    int MainQuestParam(QuavaRix.MainQuest quest, int step, int param)
    {
        var row = Tables.MainQuest[quest.MainQuestRef];
        var p = step == 1 ? new[] { row.Action1Param1, row.Action1Param2, row.Action1Param3 } : step == 2 ? new[] { row.Action2Param1, row.Action2Param2, row.Action2Param3 }
            : new[] { row.Action3Param1, row.Action3Param2, row.Action3Param3 };
        return p[param - 1];
    }

    /// <summary>The first step (1-3) of the quest's row of this action, not done yet, that fits; 0 when none.</summary>
    int MainQuestStep(QuavaRix.MainQuest quest, MainQuestActionType action, Func<int, bool> fits)
    {
        var row = Tables.MainQuest[quest.MainQuestRef];
        if (row.Action1 == action && !quest.Cond1 && fits(1)) return 1;
        if (row.Action2 == action && !quest.Cond2 && fits(2)) return 2;
        if (row.Action3 == action && !quest.Cond3 && fits(3)) return 3;
        return 0;
    }

    /// <summary>The order steps of an opened quest count the goods held toward their need (the client offers the hand
    /// over once the count reaches it).</summary>
    void CountMainQuestGoods(Player player, QuavaRix.MainQuest quest)
    {
        var row = Tables.MainQuest[quest.MainQuestRef];
        var actions = new[] { row.Action1, row.Action2, row.Action3 };
        for (int step = 1; step <= 3; step++)
        {
            if (actions[step - 1] != MainQuestActionType.FixedNpcOrderSupply || (step == 1 ? quest.Cond1 : step == 2 ? quest.Cond2 : quest.Cond3))
                continue;
            int stuffRef = MainQuestParam(quest, step, 1);
            int held = player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == stuffRef).Sum(i => i.SiloItemCount)
                + player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == stuffRef).Sum(i => i.BarnItemCount);
            int value = Math.Min(held, MainQuestParam(quest, step, 2));
            if (step == 1) quest.Value1 = value; else if (step == 2) quest.Value2 = value; else quest.Value3 = value;
        }
    }

    /// <summary>A step done with its value; the quest waits for its close once every step of its row is done.</summary>
    void MainQuestDone(QuavaRix.MainQuest quest, int step, int value)
    {
        if (step == 1) { quest.Cond1 = true; quest.Value1 = value; }
        else if (step == 2) { quest.Cond2 = true; quest.Value2 = value; }
        else { quest.Cond3 = true; quest.Value3 = value; }
        var row = Tables.MainQuest[quest.MainQuestRef];
        if ((row.Action1 == MainQuestActionType.Undefined || quest.Cond1) && (row.Action2 == MainQuestActionType.Undefined || quest.Cond2)
            && (row.Action3 == MainQuestActionType.Undefined || quest.Cond3))
            quest.State = MainQuestState.WaitForClose;
    }

    static List<MainQuestChangeBase> MainQuestChanged(QuavaRix.MainQuest quest)
    {
        return new List<MainQuestChangeBase> { new MainQuestChangeBase { MainQuestChangeState = new MainQuestChangeState { MainQuestRef = quest.MainQuestRef, State = quest.State,
            Cond1 = quest.Cond1, Cond2 = quest.Cond2, Cond3 = quest.Cond3, Value1 = quest.Value1, Value2 = quest.Value2, Value3 = quest.Value3 } } };
    }

    /// <summary>Exp added to the player's level: each level's row of the level table holds the exp it takes to the next.</summary>
    List<AvatarLevelChangeBase> Exp(Player player, int exp)
    {
        if (exp == 0)
            return null;
        var level = player.Avatar.AvatarLevel;
        var levels = Tables.UserLevel;
        short oldLevel = level.Level;
        level.Exp += exp;
        while (levels[level.Level] != null && levels[level.Level + 1] != null && level.Exp >= levels[level.Level].Exp)
        {
            level.Exp -= levels[level.Level].Exp;
            level.Level++;
            // A level of the level chance shop's table opens its offer, for a day (the table has no time column).
            if (Tables.LevelChanceShop[level.Level] != null)
                player.Avatar.AvatarLevelChanceShop = new AvatarLevelChanceShop { SaleItemRef = level.Level, ExpireAt = Now.AddDays(1) };
        }
        var change = level.Level != oldLevel
            ? new AvatarLevelChangeBase { AvatarLevelChangeLevel = new AvatarLevelChangeLevel { NewLevel = level.Level, DeltaLevel = (short)(level.Level - oldLevel), NewExp = level.Exp, DeltaExp = exp } }
            : new AvatarLevelChangeBase { AvatarLevelChangeExp = new AvatarLevelChangeExp { NewExp = level.Exp, DeltaExp = exp } };
        return new List<AvatarLevelChangeBase> { change };
    }

    partial void RegisterOrders()
    {
        startingState.Add(player =>
        {
            // Each achievement group at its first step.
            player.Avatar.AchievementList = Tables.Achievement.Records.Values.Where(a => a.Step == 1)
                .Select(a => new Achievement { AchivementRef = a.ID, GroupRef = a.GroupID, State = AchievementState.Closed, Value = (int)a.TargetCount }).ToList();
            player.Avatar.AvatarLevel.RewardLevel = player.Avatar.AvatarLevel.Level;

            // The dwellers' tickets: as many of each as its first grade takes to invite; no dweller yet.
            var dwellers = Tables.Dweller.Records.Values.Where(d => d.Grade == DwellerGradeType.B).ToList();
            player.Avatar.TicketList = player.Avatar.TicketList ?? new List<TicketItem>();
            foreach (var d in dwellers)
                Ticket(player, d.TicketID, d.TicketAmount);
            player.Town.DwellerInfo = new DwellerInfo { DwellerActionCapacity = 1, DwellerList = new List<Dweller>() };
            player.Town.DwellerMissionList = new List<DwellerMission>();
            player.Town.DwellerOrderList = new List<QuavaRix.DwellerOrder>();

            // Goods for the orders in the barn.
            Stuff(player, 29101, 5);
            Stuff(player, 29102, 5);

            // The raft of the first order, waiting to open; no boat yet.
            player.Town.Raft = new QuavaRix.Raft { RaftOrderRef = Tables.RaftOrder.Records.Keys.Min(), State = QuavaRix.RaftState.Waiting, WillOpenAt = Now.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.RaftWaitingTimeMinute)),
                Columns = new List<RaftColumn>(), Boxes = new List<RaftBox>() };
            player.Town.BoatList = new List<QuavaRix.Boat>();

            // This month's attendance (the server's own event, no table): two days, the first one to attend.
            player.Avatar.AttendanceBasic = new AttendanceBasic { Month = (short)Now.Month, EventCategory = 1, EventSort = 1,
                DayList = new List<AttendanceDay> { new AttendanceDay { DayNo = 1, Coin = 100 }, new AttendanceDay { DayNo = 2, Crystal = 5 } } };
            player.Avatar.AvatarAttendanceBasic = new AvatarAttendanceBasic { LastAttendDayNo = 0, CanAttendDayNo = 1, RemainExtraCount = 3, CanExtraAttendDayNo = 2 };
            // An attendance event running now (the server's own, no table): two days, the first one to attend, and its
            // completion reward.
            player.Avatar.AttendanceEvent = new QuavaRix.AttendanceEvent { AttendanceEventRef = 1, EventCategory = 1, EventSort = 3, StartAt = Now.AddDays(-1), EndAt = Now.AddDays(30), ImageUrl = string.Empty,
                DayList = new List<AttendanceDay> { new AttendanceDay { DayNo = 1, Coin = 50 }, new AttendanceDay { DayNo = 2, Heart = 2 } }, Crystal = 3 };
            player.Avatar.AvatarAttendanceEvent = new AvatarAttendanceEvent { LastAttendDayNo = 0, CanAttendDayNo = 1 };

            // The first main quest done and waiting for its reward; the first side quest opened.
            player.Avatar.MainQuest = new QuavaRix.MainQuest { MainQuestRef = Tables.MainQuest.Records.Keys.Min(), State = MainQuestState.WaitForClose, Cond1 = true, Value1 = 1 };
            player.Avatar.SideQuest = new QuavaRix.SideQuest { SideQuestRef = Tables.SideQuest.Records.Keys.Min(), State = SideQuestState.Opened, AddAt = Now };

            // Two banner events running now (the server's own, no table).
            player.Avatar.BannerEventList = Enumerable.Range(1, 2).Select(i => new QuavaRix.BannerEvent { BannerEventRef = i, EventCategory = 1, EventSort = (short)i,
                StartAt = Now.AddDays(-1), EndAt = Now.AddDays(30), Title = "Banner " + i, ImageUrl = string.Empty, LinkUrl = string.Empty }).ToList();
        });

        // The raft's order: a column for each of the raft's goods (two of the first, three of the second), and a box
        // of each column in each of the three rows (box number = row * 10 + column).
        Action<QuavaRix.Raft> fillRaft = raft =>
        {
            var goods = Tables.Stuff.Records.Values.Where(st => st.RaftOrder).OrderBy(st => st.ID).Take(2).ToList();
            raft.Columns = goods.Select((st, i) => new RaftColumn { ColumnNo = i + 1, ItemRef = st.ID, ItemCount = (short)(i + 2) }).ToList();
            raft.Boxes = (from row in Enumerable.Range(1, 3) from column in raft.Columns
                select new RaftBox { BoxNo = row * 10 + column.ColumnNo, BoxState = RaftBoxState.Opened, HelpState = RaftBoxHelpState.None }).ToList();
        };
        startingState.Add(player => fillRaft(player.Town.Raft));

        // The raft sent: the reward coin the client asks for is paid, and a new raft of the next order (the first after
        // the last) waits at the dock.
        On<RaftCloseReq>((player, req) =>
        {
            var orders = Tables.RaftOrder.Records.Keys.OrderBy(k => k).ToList();
            int next = orders.FirstOrDefault(k => k > player.Town.Raft.RaftOrderRef, orders[0]);
            player.Town.Raft = new QuavaRix.Raft { RaftOrderRef = next, State = QuavaRix.RaftState.Waiting, WillOpenAt = Now.AddMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.RaftWaitingTimeMinute)) };
            fillRaft(player.Town.Raft);
            return new RaftCloseAck
            {
                Result = RaftResult.Success,
                RaftChangeList = new List<RaftChangeBase> { new RaftChangeBase { RaftChangeAdd = new RaftChangeAdd { NewRaft = player.Town.Raft } } },
                MoneyChangeList = Money(player, req.RewardCoin),
            };
        });

        // A raft's box supplied: its column's goods leave the barn, the goods' raft coin and exp are paid, the box is closed.
        On<RaftBoxSupplyReq>((player, req) =>
        {
            var raft = player.Town.Raft;
            var box = raft.Boxes.Find(b => b.BoxNo == req.BoxNo);
            var column = raft.Columns.Find(c => c.ColumnNo == box.BoxNo % 10);
            var stuff = Tables.Stuff[column.ItemRef];
            box.BoxState = RaftBoxState.Closed;
            return new RaftBoxSupplyAck
            {
                Result = RaftResult.Success,
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, column.ItemRef, -column.ItemCount) },
                MoneyChangeList = Money(player, stuff.RaftCoin * column.ItemCount),
                LevelChangeList = Exp(player, stuff.RaftExp * column.ItemCount),
                RaftChangeList = new List<RaftChangeBase> { new RaftChangeBase { RaftChangeBoxState = new RaftChangeBoxState { BoxNo = req.BoxNo, BoxState = box.BoxState, HelpState = box.HelpState, HelperId = box.HelperId } } },
            };
        });

        // A box of the raft asks the friends for help; a friend visiting supplies it from its own barn (paid as the owner
        // would be) and the box closes with its helper; the owner then closes the help.
        On<RaftBoxNeedHelpReq>((player, req) =>
        {
            var box = player.Town.Raft?.Boxes?.Find(b => b.BoxNo == req.BoxNo);
            if (box == null)
                return new RaftBoxNeedHelpAck { Result = RaftResult.BadBoxNo };
            if (box.BoxState != RaftBoxState.Opened || box.HelpState == RaftBoxHelpState.NeedHelp)
                return new RaftBoxNeedHelpAck { Result = RaftResult.BadBoxState };
            box.HelpState = RaftBoxHelpState.NeedHelp;
            return new RaftBoxNeedHelpAck { Result = RaftResult.Success, RaftChangeList = RaftBoxChanged(box) };
        });
        On<RaftBoxSupplyHelpReq>((player, req) =>
        {
            var owner = VisitedTown(player);
            var raft = owner.Town.Raft;
            var box = owner == player ? null : raft?.Boxes?.Find(b => b.BoxNo == req.BoxNo);
            if (box == null)
                return new RaftBoxSupplyHelpAck { Result = RaftResult.BadBoxNo };
            if (box.BoxState != RaftBoxState.Opened || box.HelpState != RaftBoxHelpState.NeedHelp)
                return new RaftBoxSupplyHelpAck { Result = box.HelperId != 0 ? RaftResult.AlreadyHelpedBox : RaftResult.BadBoxState };
            var column = raft.Columns.Find(c => c.ColumnNo == box.BoxNo % 10);
            var stuff = Tables.Stuff[column.ItemRef];
            if (player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == column.ItemRef).Sum(i => i.BarnItemCount) < column.ItemCount)
                return new RaftBoxSupplyHelpAck { Result = RaftResult.UnderflowStorage };
            box.BoxState = RaftBoxState.Closed;
            box.HelperId = player.AvatarId;
            return new RaftBoxSupplyHelpAck
            {
                Result = RaftResult.Success,
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, column.ItemRef, -column.ItemCount) },
                MoneyChangeList = Money(player, stuff.RaftCoin * column.ItemCount),
                LevelChangeList = Exp(player, stuff.RaftExp * column.ItemCount),
                RaftChangeList = RaftBoxChanged(box),
            };
        });
        On<RaftBoxHelpCloseReq>((player, req) =>
        {
            var box = player.Town.Raft?.Boxes?.Find(b => b.BoxNo == req.BoxNo);
            if (box == null)
                return new RaftBoxHelpCloseAck { Result = RaftResult.BadBoxNo };
            if (box.HelpState != RaftBoxHelpState.NeedHelp)
                return new RaftBoxHelpCloseAck { Result = RaftResult.NotHelped };
            box.HelpState = RaftBoxHelpState.None;
            return new RaftBoxHelpCloseAck { Result = RaftResult.Success, RaftChangeList = RaftBoxChanged(box) };
        });

        // A time order added (the town asks when it has none): the first row for the level, three boxes of the orders'
        // goods in turn (two of the first, three of the second, four of the first).
        On<TimeOrderAddReq>((player, req) =>
        {
            var level = player.Avatar.AvatarLevel.Level;
            var row = Tables.TimeOrder.Records.Values.First(o => o.MinLevel <= level && level <= o.MaxLevel);
            var goods = Tables.Stuff.Records.Values.Where(st => st.TimeOrder).OrderBy(st => st.ID).Take(2).ToList();
            player.Avatar.TimeOrder = new QuavaRix.TimeOrder { TimeOrderRef = row.ID, TimeOrderState = TimeOrderState.Added, ExpireAt = Now.AddDays(1),
                BoxList = Enumerable.Range(0, 3).Select(i => new TimeOrderBox { BoxNo = (short)(i + 1), BoxState = TimeOrderBoxState.Opened, ItemRef = goods[i % goods.Count].ID, ItemCount = (short)(i + 2) }).ToList() };
            return new TimeOrderAddAck { Result = TimeOrderResult.OK,
                TimeOrderChangeList = new List<TimeOrderChangeBase> { new TimeOrderChangeBase { TimeOrderChangeAdd = new TimeOrderChangeAdd { NewTimeOrder = player.Avatar.TimeOrder } } } };
        });

        // A time order accepted: it waits for its boxes.
        On<TimeOrderAcceptReq>((player, req) =>
        {
            var order = player.Avatar.TimeOrder;
            order.TimeOrderState = TimeOrderState.Accepted;
            return new TimeOrderAcceptAck { Result = TimeOrderResult.OK,
                TimeOrderChangeList = new List<TimeOrderChangeBase> { new TimeOrderChangeBase { TimeOrderChangeState = new TimeOrderChangeState { TimeOrderRef = order.TimeOrderRef, State = order.TimeOrderState, ExpireAt = order.ExpireAt } } } };
        });

        // A time order's box supplied: its goods leave the barn, the goods' coin and exp are paid, the box is closed.
        On<TimeOrderSupplyReq>((player, req) =>
        {
            var box = player.Avatar.TimeOrder.BoxList.Find(b => b.BoxNo == req.BoxNo);
            var stuff = Tables.Stuff[box.ItemRef];
            box.BoxState = TimeOrderBoxState.Closed;
            return new TimeOrderSupplyAck
            {
                Result = TimeOrderResult.OK,
                TimeOrderChangeList = new List<TimeOrderChangeBase> { new TimeOrderChangeBase { TimeOrderChangeBoxState = new TimeOrderChangeBoxState { TimeOrderRef = req.TimeOrderRef, BoxNo = req.BoxNo, BoxState = box.BoxState } } },
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, box.ItemRef, -box.ItemCount) },
                MoneyChangeList = Money(player, stuff.TimeOrderCoin * box.ItemCount),
                LevelChangeList = Exp(player, stuff.TimeOrderExp * box.ItemCount),
            };
        });

        // A dweller invited: its row's tickets are spent, the dweller joins the town.
        On<DwellerAddReq>((player, req) =>
        {
            var row = Tables.Dweller[req.DwellerRef];
            var dweller = new Dweller { DwellerGroupRef = row.GroupID, DwellerRef = row.ID, ActionState = DwellerActionState.Idle, ActionRewardStartAt = Now };
            player.Town.DwellerInfo.DwellerList.Add(dweller);
            // Its missions (the row's) are added open, each box owing its count.
            var missions = new[] { row.MissionID1, row.MissionID2, row.MissionID3 }.Where(id => id != 0).Select(id =>
            {
                var mission = Tables.DwellerMission[id];
                int no = player.Town.DwellerMissionList.Count + 1;
                var boxes = new[] { mission.Box1, mission.Box2, mission.Box3, mission.Box4, mission.Box5, mission.Box6 }
                    .Select((box, i) => box == null ? null : new DwellerMissionBox { MissionNo = no, BoxNo = (short)(i + 1), ItemRef = box.ItemRef, RemainCount = box.Count, BoxState = MissionBoxState.Opened })
                    .Where(box => box != null).ToList();
                var added = new DwellerMission { MissionNo = no, DwellerRef = row.ID, MissionRef = id, State = MissionState.Opened, MissionBoxList = boxes };
                player.Town.DwellerMissionList.Add(added);
                return added;
            }).ToList();
            return new DwellerAddAck
            {
                DwellerMissionChangeList = new List<DwellerMissionChangeBase> { new DwellerMissionChangeBase { DwellerMissionChangeAdd = new DwellerMissionChangeAdd { DwellerMissionList = missions } } },
                Result = DwellerResult.OK,
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, row.TicketID, -row.TicketAmount) },
                DwellerChangeList = new List<DwellerChangeBase> { new DwellerChangeBase { DwellerChangeAdd = new DwellerChangeAdd { NewDweller = dweller } } },
            };
        });

        // A dweller mission's box supplied with a count of its goods: they leave the barn (or the silo), their mission exp
        // is paid and the box owes that much less, closed once it owes none; fewer goods held than the count supply none.
        On<DwellerMissionBoxSupplyReq>((player, req) =>
        {
            var mission = player.Town.DwellerMissionList.Find(m => m.MissionNo == req.MissionNo);
            var box = mission.MissionBoxList.Find(b => b.BoxNo == req.BoxNo);
            var stuff = Tables.Stuff[box.ItemRef];
            bool silo = stuff.Type == StuffType.Silo;
            int held = silo ? player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == box.ItemRef).Sum(i => i.SiloItemCount)
                : player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == box.ItemRef).Sum(i => i.BarnItemCount);
            int count = Math.Min(req.Count, box.RemainCount);
            if (count <= 0 || held < count)
                return new DwellerMissionBoxSupplyAck { Result = DwellerMissionResult.UnderflowStuff };
            box.RemainCount -= (short)count;
            if (box.RemainCount == 0)
                box.BoxState = MissionBoxState.Closed;
            var ack = new DwellerMissionBoxSupplyAck
            {
                Result = DwellerMissionResult.OK,
                DwellerMissionChangeList = new List<DwellerMissionChangeBase> { new DwellerMissionChangeBase { DwellerMissionChangeBoxState = new DwellerMissionChangeBoxState
                    { MissionNo = req.MissionNo, BoxNo = req.BoxNo, BoxState = box.BoxState, RemainCount = box.RemainCount } } },
                LevelChangeList = Exp(player, stuff.DwellerMissionExp * count),
            };
            if (silo)
                ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, box.ItemRef, -count) };
            else
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, box.ItemRef, -count) };
            return ack;
        });

        // A dweller mission whose boxes are all supplied closed: its row's clothing reward goes to the bag of its socket.
        On<DwellerMissionCloseReq>((player, req) =>
        {
            var mission = player.Town.DwellerMissionList.Find(m => m.MissionNo == req.MissionNo);
            mission.State = MissionState.Closed;
            var ack = new DwellerMissionCloseAck
            {
                Result = DwellerMissionResult.OK,
                DwellerMissionChangeList = new List<DwellerMissionChangeBase> { new DwellerMissionChangeBase { DwellerMissionChangeState = new DwellerMissionChangeState { MissionNo = req.MissionNo, State = mission.State } } },
            };
            var reward = Tables.Equipment[Tables.DwellerMission[mission.MissionRef].EquipmentReward];
            var bag = reward == null ? null : player.Avatar.ClothBagList.Find(b => SocketOf(b.ClothBagType) == reward.Socket);
            if (bag != null)
            {
                var item = bag.ItemList.Find(i => i.EquipmentRef == reward.ID);
                if (item == null)
                    bag.ItemList.Add(item = new ClothBagItem { EquipmentRef = reward.ID });
                item.ItemCount++;
                if (!player.Avatar.ClothRecord.ClothList.Contains(reward.ID))
                    player.Avatar.ClothRecord.ClothList.Add(reward.ID);
                ack.ClothBagChangeList = new List<ClothBagChangeBase> { new ClothBagChangeBase { ClothBagChangeItemCount = new ClothBagChangeItemCount
                    { ClothBagType = bag.ClothBagType, EquipmentRef = reward.ID, NewItemCount = item.ItemCount } } };
            }
            return ack;
        });

        // Two teas for the dwellers' orders in the barn (no honey).
        startingState.Add(player => Stuff(player, 2303, 2));

        // A dweller's order supplied: its goods leave the barn; the order is added, its rewards (each of the order
        // rewards' table) ready at once.
        On<DwellerOrderSupplyReq>((player, req) =>
        {
            var order = new QuavaRix.DwellerOrder { DwellerGroupRef = req.DwellerGroupRef, RewardAt = Now, RewardList = Tables.DwellerOrderReward.Records.Keys.OrderBy(id => id).ToList() };
            player.Town.DwellerOrderList.RemoveAll(o => o.DwellerGroupRef == req.DwellerGroupRef);
            player.Town.DwellerOrderList.Add(order);
            return new DwellerOrderSupplyAck
            {
                Result = DwellerOrderResult.Success,
                BarnChangeList = req.ItemList.GroupBy(id => id).Select(g => Stuff(player, g.Key, -g.Count())).ToList(),
                DwellerOrderChangeList = new List<DwellerOrderChangeBase> { new DwellerOrderChangeBase { DwellerOrderChangeAdd = new DwellerOrderChangeAdd { NewDwellerOrder = order } } },
            };
        });

        // A dweller's order collected: its tickets and goods arrive, and the order is gone.
        On<DwellerOrderCollectReq>((player, req) =>
        {
            var order = player.Town.DwellerOrderList.Find(o => o.DwellerGroupRef == req.DwellerGroupRef);
            player.Town.DwellerOrderList.Remove(order);
            var rewards = order.RewardList.Select(id => Tables.DwellerOrderReward[id]).ToList();
            return new DwellerOrderCollectAck
            {
                Result = DwellerOrderResult.Success,
                TicketChangeList = rewards.Where(r => r.RewardItemType == DwellerOrderRewardType.Ticket).Select(r => Ticket(player, r.RewardItemId, r.Qty)).ToList(),
                BarnChangeList = rewards.Where(r => r.RewardItemType == DwellerOrderRewardType.Stuff).Select(r => Stuff(player, r.RewardItemId, r.Qty)).ToList(),
                DwellerOrderChangeList = new List<DwellerOrderChangeBase> { new DwellerOrderChangeBase { DwellerOrderChangeRemove = new DwellerOrderChangeRemove { DwellerGroupRef = req.DwellerGroupRef } } },
            };
        });

        // A dweller raised to the next grade of its group (the row asked for), for that row's tickets.
        On<DwellerUpgradeReq>((player, req) =>
        {
            var dweller = player.Town.DwellerInfo.DwellerList.Find(d => d.DwellerGroupRef == req.DwellerGroupRef);
            var next = Tables.Dweller[req.DwellerRef];
            var current = dweller == null ? null : Tables.Dweller[dweller.DwellerRef];
            if (current == null || next == null || next.GroupID != current.GroupID || next.Grade != current.Grade + 1
                || (player.Avatar.TicketList.FirstOrDefault(t => t.TicketRef == next.TicketID)?.Count ?? 0) < next.TicketAmount)
                return new DwellerUpgradeAck { Result = (DwellerResult)1 };
            dweller.DwellerRef = next.ID;
            return new DwellerUpgradeAck { Result = DwellerResult.OK, TicketChangeList = new List<TicketChangeBase> { Ticket(player, next.TicketID, -next.TicketAmount) },
                DwellerChangeList = new List<DwellerChangeBase> { new DwellerChangeBase { DwellerChangeUpgrade = new DwellerChangeUpgrade { DwellerGroupRef = dweller.DwellerGroupRef, DwellerRef = next.ID } } } };
        });

        // A dweller set to its action (while the town's action capacity has room) or stopped; the capacity raised by one.
        On<DwellerActionRunReq>((player, req) =>
        {
            var info = player.Town.DwellerInfo;
            var dweller = info.DwellerList.Find(d => d.DwellerGroupRef == req.DwellerGroupRef);
            if (dweller == null || dweller.ActionState == DwellerActionState.Running || info.DwellerList.Count(d => d.ActionState == DwellerActionState.Running) >= info.DwellerActionCapacity)
                return new DwellerActionRunAck { Result = (DwellerActionResult)2 };
            if (player.Town.DwellerOrderList.Any(o => o.DwellerGroupRef == req.DwellerGroupRef))
                return new DwellerActionRunAck { Result = DwellerActionResult.BadDwellerOrderState };
            dweller.ActionState = DwellerActionState.Running;
            dweller.ActionRewardStartAt = Now;
            return new DwellerActionRunAck { Result = DwellerActionResult.OK, DwellerActionChangeList = new List<DwellerActionChangeBase> { new DwellerActionChangeBase {
                DwellerActionChangeState = new DwellerActionChangeState { DwellerGroupRef = dweller.DwellerGroupRef, ActionState = dweller.ActionState } } } };
        });
        On<DwellerActionStopReq>((player, req) =>
        {
            var dweller = player.Town.DwellerInfo.DwellerList.Find(d => d.DwellerGroupRef == req.DwellerGroupRef);
            if (dweller == null || dweller.ActionState != DwellerActionState.Running)
                return new DwellerActionStopAck { Result = (DwellerActionResult)2 };
            dweller.ActionState = DwellerActionState.Idle;
            return new DwellerActionStopAck { Result = DwellerActionResult.OK, DwellerActionChangeList = new List<DwellerActionChangeBase> { new DwellerActionChangeBase {
                DwellerActionChangeState = new DwellerActionChangeState { DwellerGroupRef = dweller.DwellerGroupRef, ActionState = dweller.ActionState } } } };
        });
        On<DwellerActionCapacityIncreaseReq>((player, req) =>
        {
            var info = player.Town.DwellerInfo;
            info.DwellerActionCapacity++;
            return new DwellerActionCapacityIncreaseAck { Result = DwellerActionResult.OK, DwellerActionChangeList = new List<DwellerActionChangeBase> { new DwellerActionChangeBase {
                DwellerActionChangeCapacity = new DwellerActionChangeCapacity { DwellerActionCapacity = info.DwellerActionCapacity } } } };
        });

        // A dweller's order made ready now: its time left paid in the crystals of the time-cost rows (DwellerOrderTime).
        On<DwellerOrderTimeSkipReq>((player, req) =>
        {
            var order = player.Town.DwellerOrderList.Find(o => o.DwellerGroupRef == req.DwellerGroupRef);
            if (order == null || order.RewardAt <= Now)
                return new DwellerOrderTimeSkipAck { Result = (DwellerOrderResult)1 };
            int cost = SkipCost(order.RewardAt, r => r.DwellerOrderTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new DwellerOrderTimeSkipAck { Result = (DwellerOrderResult)2 };
            order.RewardAt = Now;
            return new DwellerOrderTimeSkipAck { Result = DwellerOrderResult.Success, MoneyChangeList = Money(player, 0, -cost),
                DwellerOrderChangeList = new List<DwellerOrderChangeBase> { new DwellerOrderChangeBase { DwellerOrderChangeTime = new DwellerOrderChangeTime { DwellerGroupRef = order.DwellerGroupRef, RewardAt = order.RewardAt } } } };
        });

        // Tickets exchanged at the table's ratio: the source's count is spent, the target gets one for each ratio's worth.
        On<DwellerTicketExchangeReq>((player, req) => new DwellerTicketExchangeAck
        {
            Result = DwellerResult.OK,
            TicketChangeList = new List<TicketChangeBase> { Ticket(player, req.SourceTicketRef, -req.SourceTicketCount),
                Ticket(player, req.TargetTicketRef, req.SourceTicketCount / int.Parse(Tables.Constant[ConstantType.DwellerTicketExchangeRatio].Value)) },
        });

        // A day attended: the day's money; the next day is the one to attend.
        On<AttendanceBasicAttendReq>((player, req) =>
        {
            var day = player.Avatar.AttendanceBasic.DayList.Find(d => d.DayNo == req.DayNo);
            var mine = player.Avatar.AvatarAttendanceBasic;
            mine.LastAttendDayNo = req.DayNo;
            mine.CanAttendDayNo = req.DayNo + 1;
            return new AttendanceBasicAttendAck
            {
                Result = AttendanceResult.OK,
                AttendanceBasicChangeList = new List<AttendanceBasicChangeBase> { new AttendanceBasicChangeBase { AttendanceBasicChangeState = new AttendanceBasicChangeState { AvatarAttendanceBasic = mine } } },
                MoneyChangeList = Money(player, day.Coin, day.Crystal, day.Heart),
            };
        });

        // A missed day filled in: the day after the last attended, up to the day the extra attendance reaches; past the
        // days attendable it costs the crystals of the next extra attendance (the Constant rows, by the count left). The
        // result enum has no failure: a day that can't be filled changes nothing.
        On<AttendanceBasicExtraAttendReq>((player, req) =>
        {
            var info = player.Avatar.AttendanceBasic;
            var mine = player.Avatar.AvatarAttendanceBasic;
            var day = info != null && mine != null && info.Month == req.Month && req.DayNo == mine.LastAttendDayNo + 1 && req.DayNo <= mine.CanExtraAttendDayNo
                ? info.DayList.Find(d => d.DayNo == req.DayNo) : null;
            int cost = 0;
            if (day != null && mine.LastAttendDayNo >= mine.CanAttendDayNo)
            {
                var costType = mine.RemainExtraCount == 3 ? ConstantType.AttendanceBasicExtraAttendCost1 : mine.RemainExtraCount == 2 ? ConstantType.AttendanceBasicExtraAttendCost2
                    : mine.RemainExtraCount == 1 ? ConstantType.AttendanceBasicExtraAttendCost3 : (ConstantType?)null;
                if (costType == null || player.Avatar.AvatarMoney.Crystal < ConstantOf(costType.Value))
                    day = null;
                else
                {
                    cost = ConstantOf(costType.Value);
                    mine.RemainExtraCount--;
                }
            }
            if (day == null)
                return new AttendanceBasicExtraAttendAck { Result = AttendanceResult.OK };
            mine.LastAttendDayNo = req.DayNo;
            var reward = PayReward(player, day.Coin, day.Crystal - cost, day.Heart, day.Stuff, day.Furniture, day.Artifact, day.Ticket);
            return new AttendanceBasicExtraAttendAck
            {
                Result = AttendanceResult.OK,
                AttendanceBasicChangeList = new List<AttendanceBasicChangeBase> { new AttendanceBasicChangeBase { AttendanceBasicChangeState = new AttendanceBasicChangeState { AvatarAttendanceBasic = mine } } },
                MoneyChangeList = reward.Money, BarnChangeList = reward.Barn, SiloChangeList = reward.Silo, FurnitureChangeList = reward.Furniture, ArtifactChangeList = reward.Artifact, TicketChangeList = reward.Ticket,
            };
        });

        // A day of the attendance event attended (the one it can attend): the day's reward; the next day is the one to
        // attend. Its completion reward, once every day is attended. The result enum has no failure: a day or a reward
        // the player can't take changes nothing.
        On<AttendanceEventAttendReq>((player, req) =>
        {
            var info = player.Avatar.AttendanceEvent;
            var mine = player.Avatar.AvatarAttendanceEvent;
            var day = info != null && mine != null && info.AttendanceEventRef == req.AttendanceEventRef && mine.CanAttendDayNo == req.DayNo && info.EndAt > Now
                ? info.DayList.Find(d => d.DayNo == req.DayNo) : null;
            if (day == null)
                return new AttendanceEventAttendAck { Result = AttendanceResult.OK };
            mine.LastAttendDayNo = req.DayNo;
            mine.CanAttendDayNo = req.DayNo + 1;
            var reward = PayReward(player, day.Coin, day.Crystal, day.Heart, day.Stuff, day.Furniture, day.Artifact, day.Ticket);
            return new AttendanceEventAttendAck
            {
                Result = AttendanceResult.OK,
                AttendanceEventChangeList = new List<AttendanceEventChangeBase> { new AttendanceEventChangeBase { AttendanceEventChangeState = new AttendanceEventChangeState { AvatarAttendanceEvent = mine } } },
                MoneyChangeList = reward.Money, BarnChangeList = reward.Barn, SiloChangeList = reward.Silo, FurnitureChangeList = reward.Furniture, ArtifactChangeList = reward.Artifact, TicketChangeList = reward.Ticket,
            };
        });
        On<AttendanceEventRewardReq>((player, req) =>
        {
            var info = player.Avatar.AttendanceEvent;
            var mine = player.Avatar.AvatarAttendanceEvent;
            if (info == null || mine == null || info.AttendanceEventRef != req.AttendanceEventRef || mine.LastAttendDayNo != info.DayList.Count || mine.CompleteRewarded)
                return new AttendanceEventRewardAck { Result = AttendanceResult.OK };
            mine.CompleteRewarded = true;
            var reward = PayReward(player, info.Coin, info.Crystal, info.Heart, info.Stuff, info.Furniture, info.Artifact, info.Ticket);
            return new AttendanceEventRewardAck
            {
                Result = AttendanceResult.OK,
                AttendanceEventChangeList = new List<AttendanceEventChangeBase> { new AttendanceEventChangeBase { AttendanceEventChangeState = new AttendanceEventChangeState { AvatarAttendanceEvent = mine } } },
                MoneyChangeList = reward.Money, BarnChangeList = reward.Barn, SiloChangeList = reward.Silo, FurnitureChangeList = reward.Furniture, ArtifactChangeList = reward.Artifact, TicketChangeList = reward.Ticket,
            };
        });

        // The comeback event (a returning player's, who holds its record), as the attendance event.
        On<AttendanceComebackEventAttendReq>((player, req) =>
        {
            var info = player.Avatar.AttendanceComebackEvent;
            var mine = player.Avatar.AvatarAttendanceComebackEvent;
            var day = info != null && mine != null && info.AttendanceComebackEventRef == req.AttendanceComebackEventRef && mine.CanAttendDayNo == req.DayNo && info.EndAt > Now
                ? info.DayList.Find(d => d.DayNo == req.DayNo) : null;
            if (day == null)
                return new AttendanceComebackEventAttendAck { Result = AttendanceResult.OK };
            mine.LastAttendDayNo = req.DayNo;
            mine.CanAttendDayNo = req.DayNo + 1;
            var reward = PayReward(player, day.Coin, day.Crystal, day.Heart, day.Stuff, day.Furniture, day.Artifact, day.Ticket);
            return new AttendanceComebackEventAttendAck
            {
                Result = AttendanceResult.OK,
                AttendanceComebackEventChangeList = new List<AttendanceComebackEventChangeBase> { new AttendanceComebackEventChangeBase { AttendanceComebackEventChangeState = new AttendanceComebackEventChangeState { AvatarAttendanceComebackEvent = mine } } },
                MoneyChangeList = reward.Money, BarnChangeList = reward.Barn, SiloChangeList = reward.Silo, FurnitureChangeList = reward.Furniture, ArtifactChangeList = reward.Artifact, TicketChangeList = reward.Ticket,
            };
        });
        On<AttendanceComebackEventRewardReq>((player, req) =>
        {
            var info = player.Avatar.AttendanceComebackEvent;
            var mine = player.Avatar.AvatarAttendanceComebackEvent;
            if (info == null || mine == null || info.AttendanceComebackEventRef != req.AttendanceComebackEventRef || mine.LastAttendDayNo != info.DayList.Count || mine.CompleteRewarded)
                return new AttendanceComebackEventRewardAck { Result = AttendanceResult.OK };
            mine.CompleteRewarded = true;
            var reward = PayReward(player, info.Coin, info.Crystal, info.Heart, info.Stuff, info.Furniture, info.Artifact, info.Ticket);
            return new AttendanceComebackEventRewardAck
            {
                Result = AttendanceResult.OK,
                AttendanceComebackEventChangeList = new List<AttendanceComebackEventChangeBase> { new AttendanceComebackEventChangeBase { AttendanceComebackEventChangeState = new AttendanceComebackEventChangeState { AvatarAttendanceComebackEvent = mine } } },
                MoneyChangeList = reward.Money, BarnChangeList = reward.Barn, SiloChangeList = reward.Silo, FurnitureChangeList = reward.Furniture, ArtifactChangeList = reward.Artifact, TicketChangeList = reward.Ticket,
            };
        });

        // The raft opened now: its crystal is paid and it plays.
        // (The time left to its opening, paid in the crystals of the time-cost rows.)
        On<RaftOpenNowReq>((player, req) =>
        {
            var raft = player.Town.Raft;
            if (raft.State != QuavaRix.RaftState.Waiting)
                return new RaftOpenNowAck { Result = RaftResult.BadRaftState };
            int cost = SkipCost(raft.WillOpenAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new RaftOpenNowAck { Result = RaftResult.UnderflowCrystal };
            return new RaftOpenNowAck { Result = RaftResult.Success, RaftChangeList = OpenRaft(raft), MoneyChangeList = Money(player, 0, -cost) };
        });

        // The raft opened once its waiting time is up: it plays for the constant RaftPlayingTimeMinute.
        On<RaftOpenReq>((player, req) =>
        {
            var raft = player.Town.Raft;
            if (raft.State != QuavaRix.RaftState.Waiting || raft.WillOpenAt > Now)
                return new RaftOpenAck { Result = RaftResult.BadRaftState };
            return new RaftOpenAck { Result = RaftResult.Success, RaftChangeList = OpenRaft(raft) };
        });

        // A time order whose boxes are all closed: its fame is paid and it is closed.
        On<TimeOrderCloseReq>((player, req) =>
        {
            var order = player.Avatar.TimeOrder;
            if (order == null || order.TimeOrderRef != req.TimeOrderRef || order.TimeOrderState != TimeOrderState.Accepted)
                return new TimeOrderCloseAck { Result = TimeOrderResult.BadTimeOrderState };
            if (order.ExpireAt < Now)
                return new TimeOrderCloseAck { Result = TimeOrderResult.AlreadyExpired };
            if (order.BoxList.Any(b => b.BoxState != TimeOrderBoxState.Closed))
                return new TimeOrderCloseAck { Result = TimeOrderResult.AllBoxNotClosed };
            order.TimeOrderState = TimeOrderState.Closed;
            int fame = Tables.TimeOrder[order.TimeOrderRef].Fame;
            player.Avatar.AvatarFame ??= new AvatarFame();
            player.Avatar.AvatarFame.FamePoint += fame;
            return new TimeOrderCloseAck { Result = TimeOrderResult.OK,
                FameChangeList = new List<FameChangeBase> { new FameChangeBase { FameChangePoint = new FameChangePoint { NewFamePoint = (int)player.Avatar.AvatarFame.FamePoint, DeltaFamePoint = fame } } },
                TimeOrderChangeList = new List<TimeOrderChangeBase> { new TimeOrderChangeBase { TimeOrderChangeState = new TimeOrderChangeState { TimeOrderRef = order.TimeOrderRef, State = order.TimeOrderState, ExpireAt = order.ExpireAt } } } };
        });

        // A boat bought: its row's coin is paid and the boat starts supplying, a box for each of the boats' goods.
        On<BoatAddReq>((player, req) =>
        {
            var row = Tables.Boat[req.BoatRef];
            var goods = Tables.Stuff.Records.Values.Where(st => st.BoatOrder).OrderBy(st => st.ID).Take(2).ToList();
            var boat = new QuavaRix.Boat { BoatRef = req.BoatRef, BoatState = BoatState.Supplying, RewardAt = Now, RewardCoolTime = BoatTradingMinutes,
                BoxList = goods.Select((st, i) => new BoatBox { BoxNo = (short)(i + 1), BoxState = BoatBoxState.Opened, ItemRef = st.ID, ItemCount = (short)(i + 2), HelpState = BoatBoxHelpState.None }).ToList() };
            player.Town.BoatList.Add(boat);
            return new BoatAddAck
            {
                Result = BoatResult.Success,
                MoneyChangeList = Money(player, -row.PriceCoin),
                BoatChangeList = new List<BoatChangeBase> { new BoatChangeBase { BoatChangeAdd = new BoatChangeAdd { NewBoat = boat } } },
            };
        });

        // The fame ranking: the player's own record, the only one.
        On<FameRankingRecordReq>((player, req) =>
        {
            var me = new FameRankingRecord { Rank = 1, AvatarId = player.AvatarId, LevelPoint = player.Avatar.AvatarLevel.Level, Nickname = player.Nickname, Score = player.Avatar.AvatarFame != null ? player.Avatar.AvatarFame.FamePoint : 0 };
            return new FameRankingRecordAck
            {
                Result = RankingResult.Success,
                FameRanking = new FameRanking { TurnId = 1, TurnCloseAt = Now.AddDays(7), ExpireAt = Now.AddDays(7), RecordList = new List<FameRankingRecord> { me }, MyRecord = me,
                    TopRanker = new FameRankingRanker { Gender = player.Gender, Outfit = player.Outfit, TownId = player.AvatarId } },
            };
        });

        // The rankings: every player by its score of the category (a town's visitors counted at each visit by another
        // player; the other categories' scores as their jobs keep them), of today's turn or of all time; the top ranker's look.
        On<RankingRecordReq>((player, req) =>
        {
            long turn = RankingTurn();
            var since = req.Period == QuavaRix.Blueprint.RankingPeriod.Daily ? RankingTurnStart(turn) : DateTime.MinValue;
            var records = RankingRecords(req.Category, since, DateTime.MaxValue);
            var top = records.Count > 0 ? Players[records[0].AvatarId] : player;
            return new RankingRecordAck { Result = RankingResult.Success, Ranking = new Ranking { TurnId = turn,
                TurnCloseAt = RankingTurnStart(turn + 1), ExpireAt = Now.AddMinutes(5), RecordList = records, MyRecord = records.First(r => r.AvatarId == player.AvatarId),
                TopRanker = new RankingRanker { TownId = top.TownId, Gender = top.Gender, Outfit = top.Outfit }, RankingRewardList = RankingRewards } };
        });
        On<RankingRankerReq>((player, req) =>
        {
            var ranker = PlayerOf(req.AvatarId);
            if (ranker == null)
                return new RankingRankerAck { Result = RankingResult.BadRankingRef };
            return new RankingRankerAck { Result = RankingResult.Success, Ranker = new RankingRanker { TownId = ranker.TownId, Gender = ranker.Gender, Outfit = ranker.Outfit } };
        });
        On<FameRankingRankerReq>((player, req) =>
        {
            var ranker = PlayerOf(req.AvatarId);
            if (ranker == null)
                return new FameRankingRankerAck { Result = RankingResult.BadRankingRef };
            return new FameRankingRankerAck { Result = RankingResult.Success, Ranker = new FameRankingRanker { TownId = ranker.TownId, Gender = ranker.Gender, Outfit = ranker.Outfit } };
        });
        // The hall of fame of a past week (hall 1 the last one): the players of the fame ranking by their fame points,
        // the three first, in the asking player's fame; its comments as kept.
        On<FameHallRecordReq>((player, req) =>
        {
            long turn = FameHallTurn(req.HallNo);
            var records = Players.Values.OrderByDescending(p => p.Avatar.AvatarFame != null ? p.Avatar.AvatarFame.FamePoint : 0).ThenBy(p => p.AvatarId).Take(3)
                .Select((p, i) => new FameHallRecord { Rank = i + 1, AvatarId = p.AvatarId, Nickname = p.Nickname, LevelPoint = p.Avatar.AvatarLevel.Level,
                    Score = p.Avatar.AvatarFame != null ? p.Avatar.AvatarFame.FamePoint : 0, Gender = p.Gender, Outfit = p.Outfit }).ToList();
            return new FameHallRecordAck { Result = FameHallResult.Success,
                Hall = new QuavaRix.FameHall { TurnId = turn, FameRef = player.Avatar.AvatarFame.FameRef, RecordList = records, Comment = FameHallComments(turn, req.HallNo) } };
        });
        On<FameHallCommentReq>((player, req) => new FameHallCommentAck { Result = FameHallResult.Success, Comment = FameHallComments(req.TurnId, req.HallNo) });
        // A comment written in a hall: the oldest leaves once the hall holds the most it keeps (the Constant row).
        On<FameHallCommentAddReq>((player, req) =>
        {
            var comment = FameHallComments(req.TurnId, req.HallNo);
            if (comment.CommentList.Count >= ConstantOf(ConstantType.FameHallCommentMax))
                comment.CommentList.RemoveAt(0);
            comment.CommentList.Add(new FameHallCommentItem { WriterId = player.AvatarId, Text = req.Text });
            return new FameHallCommentAddAck { Result = FameHallResult.Success, Comment = comment };
        });

        // An ended turn's reward, collected once: its money to the player, its result marked collected.
        On<RankingRewardCollectReq>((player, req) =>
        {
            var result = RankingResultOf(player, req.Category, req.TurnId);
            if (result == null || result.RankingReward == null || !rankingRewardsCollected.Add((player.AvatarId, req.Category, req.TurnId)))
                return new RankingRewardCollectAck { Result = RankingResult.BadRewardCollectState };
            return new RankingRewardCollectAck { Result = RankingResult.Success, MoneyChangeList = Money(player, result.RankingReward.Coin, result.RankingReward.Crystal, result.RankingReward.Heart),
                RankingChangeList = new List<RankingChangeBase> { new RankingChangeBase { RankingChangeRewardCollectState = new RankingChangeRewardCollectState {
                    Period = req.Period, Category = req.Category, TurnId = req.TurnId, RewardCollectState = RankingRewardCollectState.Collected } } } };
        });

        // The rankings' past turns: the last ended turn of each category that the player scored in, its rank and reward.
        On<RankingResultRecordReq>((player, req) => new RankingResultRecordAck { Result = RankingResult.Success,
            ResultRecordList = Enum.GetValues(typeof(QuavaRix.Blueprint.RankingCategory)).Cast<QuavaRix.Blueprint.RankingCategory>()
                .Where(c => c != QuavaRix.Blueprint.RankingCategory.Undefined).Select(c => RankingResultOf(player, c, RankingTurn() - 1)).Where(r => r != null).ToList() });

        // A level's reward: the level table's coin; the reward level moves on to it (the client moves its own on, and a
        // level change in the ack would start the collecting again). The offer that the level opened comes with it.
        On<LevelRewardCollectReq>((player, req) =>
        {
            var row = Tables.UserLevel[req.Level];
            var offer = player.Avatar.AvatarLevelChanceShop;
            player.Avatar.AvatarLevel.RewardLevel = req.Level;
            return new LevelRewardCollectAck
            {
                Result = LevelRewardCollectResult.Success,
                MoneyChangeList = Money(player, row != null ? row.Coin : 0),
                LevelChanceShopChangeList = offer != null && offer.SaleItemRef == req.Level && offer.ExpireAt > Now
                    ? new List<LevelChanceShopChangeBase> { new LevelChanceShopChangeBase { LevelChanceShopChangeAdd = new LevelChanceShopChangeAdd { SaleItemRef = offer.SaleItemRef, ExpireAt = offer.ExpireAt } } } : null,
            };
        });

        // An achievement's reward: its row's money and exp; the group moves on to its next step, or is complete.
        On<AchievementRewardCollectReq>((player, req) =>
        {
            var table = Tables.Achievement;
            var row = table[req.AchievementRef];
            var mine = player.Avatar.AchievementList.Find(a => a.GroupRef == req.GroupRef && a.AchivementRef == req.AchievementRef);
            var next = table.Records.Values.FirstOrDefault(a => a.GroupID == req.GroupRef && a.Step == row.Step + 1);
            var change = new AchievementChangeBase();
            if (next != null)
            {
                mine.AchivementRef = next.ID;
                mine.State = mine.Value >= next.TargetCount ? AchievementState.Closed : mine.State;
                change.AchievementChangeStep = new AchievementChangeStep { GroupRef = req.GroupRef, AchivementRef = next.ID, State = mine.State };
            }
            else
            {
                mine.State = AchievementState.Complete;
                change.AchievementChangeState = new AchievementChangeState { GroupRef = req.GroupRef, State = AchievementState.Complete };
            }
            return new AchievementRewardCollectAck
            {
                Result = AchievementResult.Success,
                AchievementChangeList = new List<AchievementChangeBase> { change },
                MoneyChangeList = Money(player, row.Coin, row.Crystal, row.Heart),
                LevelChangeList = Exp(player, row.Exp),
            };
        });

        // A main quest closed: its row's coin and exp are paid; the next main quest (the one after it) is added.
        On<MainQuestCloseReq>((player, req) =>
        {
            var row = Tables.MainQuest[req.MainQuestRef];
            var next = Tables.MainQuest.Records.Values.Where(q => q.PreQuest != null && q.PreQuest.Contains(req.MainQuestRef)).Select(q => q.ID).FirstOrDefault();
            player.Avatar.MainQuest = next != 0 ? new QuavaRix.MainQuest { MainQuestRef = next, State = MainQuestState.Add } : null;
            return new MainQuestCloseAck
            {
                Result = MainQuestResult.OK,
                MoneyChangeList = Money(player, row.Coin),
                LevelChangeList = Exp(player, row.Exp),
                MainQuestChangeList = next != 0 ? new List<MainQuestChangeBase> { new MainQuestChangeBase { MainQuestChangeAdd = new MainQuestChangeAdd { MainQuestRef = next } } } : null,
            };
        });

        // The main quest added is accepted (opened); each step of the opened quest is done by its own request: the NPC of
        // a talk step talked to, the goods of an order step supplied (taken from the barn or the silo), a facility step's
        // action counted up to its target. Once every step of the row is done it waits for its close.
        On<MainQuestAcceptReq>((player, req) =>
        {
            var quest = player.Avatar.MainQuest;
            if (quest == null || quest.MainQuestRef != req.MainQuestRef)
                return new MainQuestAcceptAck { Result = MainQuestResult.BadMainQuestRef };
            if (quest.State != MainQuestState.Add)
                return new MainQuestAcceptAck { Result = MainQuestResult.BadMainQuestState };
            quest.State = MainQuestState.Opened;
            // The client counts a step's progress only from a change to a quest already opened: the opening first, then
            // the goods held counted.
            var changes = MainQuestChanged(quest);
            CountMainQuestGoods(player, quest);
            changes.AddRange(MainQuestChanged(quest));
            return new MainQuestAcceptAck { Result = MainQuestResult.OK, MainQuestChangeList = changes };
        });
        On<MainQuestNpcTalkReq>((player, req) =>
        {
            var quest = OpenedMainQuest(player, req.MainQuestRef);
            if (quest == null)
                return new MainQuestNpcTalkAck { Result = MainQuestResult.BadMainQuestState };
            int step = MainQuestStep(quest, MainQuestActionType.NpcTalk, i => MainQuestParam(quest, i, 3) == req.NpcRef);
            if (step == 0)
                return new MainQuestNpcTalkAck { Result = MainQuestResult.BadNpcRef };
            MainQuestDone(quest, step, MainQuestParam(quest, step, 2));
            return new MainQuestNpcTalkAck { Result = MainQuestResult.OK, MainQuestChangeList = MainQuestChanged(quest) };
        });
        On<MainQuestFixedNpcOrderSupplyReq>((player, req) =>
        {
            var quest = OpenedMainQuest(player, req.MainQuestRef);
            if (quest == null)
                return new MainQuestFixedNpcOrderSupplyAck { Result = MainQuestResult.BadMainQuestState };
            int step = MainQuestStep(quest, MainQuestActionType.FixedNpcOrderSupply, i => Tables.Stuff[MainQuestParam(quest, i, 1)] != null);
            if (step == 0)
                return new MainQuestFixedNpcOrderSupplyAck { Result = MainQuestResult.BadParam };
            int stuffRef = MainQuestParam(quest, step, 1), count = MainQuestParam(quest, step, 2);
            bool silo = Tables.Stuff[stuffRef].Type == StuffType.Silo;
            int held = silo ? player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == stuffRef).Sum(i => i.SiloItemCount)
                : player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == stuffRef).Sum(i => i.BarnItemCount);
            if (held < count)
                return new MainQuestFixedNpcOrderSupplyAck { Result = MainQuestResult.UnderflowMaterial };
            MainQuestDone(quest, step, count);
            return new MainQuestFixedNpcOrderSupplyAck
            {
                Result = MainQuestResult.OK,
                MainQuestChangeList = MainQuestChanged(quest),
                SiloChangeList = silo ? new List<SiloChangeBase> { Seed(player, stuffRef, -count) } : null,
                BarnChangeList = silo ? null : new List<BarnChangeBase> { Stuff(player, stuffRef, -count) },
            };
        });
        On<MainQuestFacilityActionReq>((player, req) =>
        {
            var quest = OpenedMainQuest(player, req.MainQuestRef);
            if (quest == null)
                return new MainQuestFacilityActionAck { Result = MainQuestResult.BadMainQuestState };
            int step = MainQuestStep(quest, MainQuestActionType.FacilityAction, i => true);
            if (step == 0)
                return new MainQuestFacilityActionAck { Result = MainQuestResult.BadParam };
            int value = (step == 1 ? quest.Value1 : step == 2 ? quest.Value2 : quest.Value3) + 1;
            if (value >= MainQuestParam(quest, step, 2))
                MainQuestDone(quest, step, value);
            else if (step == 1) quest.Value1 = value;
            else if (step == 2) quest.Value2 = value;
            else quest.Value3 = value;
            return new MainQuestFacilityActionAck { Result = MainQuestResult.OK, MainQuestChangeList = MainQuestChanged(quest) };
        });

        // The side quest added is accepted (opened); one waiting for its close is closed: its row's coin and exp are paid,
        // and the next side quest row for the player's level is added.
        On<SideQuestAcceptReq>((player, req) =>
        {
            var quest = player.Avatar.SideQuest;
            if (quest == null || quest.SideQuestRef != req.SideQuestRef)
                return new SideQuestAcceptAck { Result = SideQuestResult.BadSideQuestRef };
            if (quest.State != SideQuestState.Add)
                return new SideQuestAcceptAck { Result = SideQuestResult.BadSideQuestState };
            quest.State = SideQuestState.Opened;
            var reached = SideQuestReached(player);
            return new SideQuestAcceptAck { Result = SideQuestResult.OK, SideQuestChangeList = reached ?? new List<SideQuestChangeBase> { new SideQuestChangeBase {
                SideQuestChangeState = new SideQuestChangeState { SideQuestRef = quest.SideQuestRef, State = quest.State, Value1 = quest.Value1, Cond1 = quest.Cond1 } } } };
        });
        On<SideQuestCloseReq>((player, req) =>
        {
            var quest = player.Avatar.SideQuest;
            if (quest == null || quest.SideQuestRef != req.SideQuestRef)
                return new SideQuestCloseAck { Result = SideQuestResult.BadSideQuestRef };
            if (quest.State != SideQuestState.WaitForClose)
                return new SideQuestCloseAck { Result = SideQuestResult.BadSideQuestState };
            var row = Tables.SideQuest[req.SideQuestRef];
            int level = player.Avatar.AvatarLevel.Level;
            var next = Tables.SideQuest.Records.Values.Where(q => q.ID > row.ID && q.LevLimit <= level).OrderBy(q => q.ID).FirstOrDefault();
            player.Avatar.SideQuest = next != null ? new QuavaRix.SideQuest { SideQuestRef = next.ID, State = SideQuestState.Add, AddAt = Now } : null;
            return new SideQuestCloseAck
            {
                Result = SideQuestResult.OK,
                MoneyChangeList = Money(player, row.Coin),
                LevelChangeList = Exp(player, row.Exp),
                SideQuestChangeList = next != null ? new List<SideQuestChangeBase> { new SideQuestChangeBase { SideQuestChangeAdd = new SideQuestChangeAdd {
                    SideQuestRef = next.ID, AddAt = player.Avatar.SideQuest.AddAt } } } : null,
            };
        });

        // The order board opened: when it holds no order, two are added, one for each of the first goods the board
        // asks for (slot 1: two of the first, slot 2: three of the second).
        On<BoardOrderOpenReq>((player, req) =>
        {
            var changes = new List<BoardOrderChangeBase>();
            if (player.Avatar.BoardOrderItemList == null || player.Avatar.BoardOrderItemList.Count == 0)
            {
                var goods = Tables.Stuff.Records.Values.Where(st => st.BoardOrder).OrderBy(st => st.ID).Take(2).ToList();
                player.Avatar.BoardOrderItemList = goods.Select((st, i) => new BoardOrderItem { SlotNo = i + 1, State = BoardOrderItemState.Requested, CoolEndAt = DateTime.MinValue,
                    MaterialList = new List<MaterialItem> { new MaterialItem { ItemRef = st.ID, Count = (short)(i + 2) } } }).ToList();
                changes.Add(new BoardOrderChangeBase { BoardOrderChangeItemAdd = new BoardOrderChangeItemAdd { BoardOrderItemList = player.Avatar.BoardOrderItemList } });
            }
            return new BoardOrderOpenAck { Result = BoardOrderResult.Success, BoardOrderChangeList = changes };
        });

        // An order delivered: its goods leave the barn and the order waits for its reward.
        On<BoardOrderItemSupplyReq>((player, req) =>
        {
            var order = player.Avatar.BoardOrderItemList.Find(o => o.SlotNo == req.SlotNo);
            order.State = BoardOrderItemState.WaitForCollectReward;
            return new BoardOrderItemSupplyAck
            {
                Result = BoardOrderResult.Success,
                BarnChangeList = order.MaterialList.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(),
                BoardOrderChangeList = new List<BoardOrderChangeBase> { new BoardOrderChangeBase { BoardOrderChangeItemState = new BoardOrderChangeItemState { SlotNo = order.SlotNo, State = order.State, CoolEndAt = order.CoolEndAt } } },
            };
        });

        // An order refused: the slot takes a new order for the same goods once BoardOrderWaitMinutes are up, or at once for
        // the crystals of the time-cost rows (BoardOrderWaitingTime).
        On<BoardOrderItemRefuseReq>((player, req) =>
        {
            var order = player.Avatar.BoardOrderItemList?.Find(o => o.SlotNo == req.SlotNo);
            if (order == null || order.State != BoardOrderItemState.Requested || order.CoolEndAt > Now)
                return new BoardOrderItemRefuseAck { Result = (BoardOrderResult)2 };
            var next = new BoardOrderItem { SlotNo = order.SlotNo, State = BoardOrderItemState.Requested, CoolEndAt = Now.AddMinutes(BoardOrderWaitMinutes), MaterialList = order.MaterialList };
            player.Avatar.BoardOrderItemList[player.Avatar.BoardOrderItemList.IndexOf(order)] = next;
            return new BoardOrderItemRefuseAck { Result = BoardOrderResult.Success,
                BoardOrderChangeList = new List<BoardOrderChangeBase> { new BoardOrderChangeBase { BoardOrderChangeItemUpdate = new BoardOrderChangeItemUpdate { BoardOrderItemList = new List<BoardOrderItem> { next } } } } };
        });
        On<BoardOrderItemSkipCoolTimeReq>((player, req) =>
        {
            var order = player.Avatar.BoardOrderItemList?.Find(o => o.SlotNo == req.SlotNo);
            if (order == null || order.CoolEndAt <= Now)
                return new BoardOrderItemSkipCoolTimeAck { Result = (BoardOrderResult)2 };
            int cost = SkipCost(order.CoolEndAt, r => r.BoardOrderWaitingTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new BoardOrderItemSkipCoolTimeAck { Result = BoardOrderResult.UnderflowCrystal };
            order.CoolEndAt = Now;
            return new BoardOrderItemSkipCoolTimeAck { Result = BoardOrderResult.Success, MoneyChangeList = Money(player, 0, -cost),
                BoardOrderChangeList = new List<BoardOrderChangeBase> { new BoardOrderChangeBase { BoardOrderChangeItemState = new BoardOrderChangeItemState { SlotNo = order.SlotNo, State = order.State, CoolEndAt = order.CoolEndAt } } } };
        });

        // An order's reward: the goods' board coin and exp are paid; the slot takes a new order for the same goods.
        On<BoardOrderItemCollectReq>((player, req) =>
        {
            var order = player.Avatar.BoardOrderItemList.Find(o => o.SlotNo == req.SlotNo);
            var next = new BoardOrderItem { SlotNo = order.SlotNo, State = BoardOrderItemState.Requested, CoolEndAt = DateTime.MinValue, MaterialList = order.MaterialList };
            player.Avatar.BoardOrderItemList[player.Avatar.BoardOrderItemList.IndexOf(order)] = next;
            return new BoardOrderItemCollectAck
            {
                Result = BoardOrderResult.Success,
                BoardOrderChangeList = new List<BoardOrderChangeBase> { new BoardOrderChangeBase { BoardOrderChangeItemUpdate = new BoardOrderChangeItemUpdate { BoardOrderItemList = new List<BoardOrderItem> { next } } } },
                MoneyChangeList = Money(player, order.MaterialList.Sum(m => Tables.Stuff[m.ItemRef].BoardOrderCoin * m.Count)),
                LevelChangeList = Exp(player, order.MaterialList.Sum(m => Tables.Stuff[m.ItemRef].BoardOrderExp * m.Count)),
            };
        });
    }
}
