// Stand-in for the game's servers: the orders, quests and progress jobs. A new player holds the achievements of the
// tables, the dwellers' tickets, goods for the orders, a raft, an empty boat list, this month's attendance, two
// banner events, a main quest done and a side quest opened; the answers (level and achievement rewards, time orders, dwellers and tickets, attendance, the raft,
// boats, the fame ranking and the rankings' results) carry the changes of a request (rewards from the tables' rows, levels from the level table)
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
    /// <summary>Coin, crystal and heart added to the player's money (those not zero), as the change list of an ack.</summary>
    /// <summary>The minutes a refused board order's slot waits for its next order (no table has a column for it).</summary>
    const int BoardOrderWaitMinutes = 10;

    /// <summary>A raft's waiting or playing minutes: the constant's row.</summary>
    int RaftMinutes(QuavaRix.Blueprint.ConstantType type)
    {
        return int.Parse(Tables.Constant[type].Value);
    }

    /// <summary>The waiting raft opened: it plays until its playing time is up.</summary>
    List<RaftChangeBase> OpenRaft(QuavaRix.Raft raft)
    {
        raft.State = QuavaRix.RaftState.Playing;
        raft.WillOpenAt = Now;
        raft.WillCloseAt = Now.AddMinutes(RaftMinutes(QuavaRix.Blueprint.ConstantType.RaftPlayingTimeMinute));
        return new List<RaftChangeBase> { new RaftChangeBase { RaftChangeState = new RaftChangeState { RaftState = raft.State, WillOpenAt = raft.WillOpenAt, WillCloseAt = raft.WillCloseAt } } };
    }

    List<AvatarMoneyChangeBase> Money(Player player, int coin, int crystal = 0, int heart = 0)
    {
        var changes = new List<AvatarMoneyChangeBase>();
        if (coin != 0) changes.Add(Coin(player, coin));
        if (crystal != 0) changes.Add(Crystal(player, crystal));
        if (heart != 0) changes.Add(Heart(player, heart));
        return changes;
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
            player.Town.Raft = new QuavaRix.Raft { RaftOrderRef = Tables.RaftOrder.Records.Keys.Min(), State = QuavaRix.RaftState.Waiting, WillOpenAt = Now.AddMinutes(RaftMinutes(QuavaRix.Blueprint.ConstantType.RaftWaitingTimeMinute)),
                Columns = new List<RaftColumn>(), Boxes = new List<RaftBox>() };
            player.Town.BoatList = new List<QuavaRix.Boat>();

            // This month's attendance (the server's own event, no table): two days, the first one to attend.
            player.Avatar.AttendanceBasic = new AttendanceBasic { Month = (short)Now.Month, EventCategory = 1, EventSort = 1,
                DayList = new List<AttendanceDay> { new AttendanceDay { DayNo = 1, Coin = 100 }, new AttendanceDay { DayNo = 2, Crystal = 5 } } };
            player.Avatar.AvatarAttendanceBasic = new AvatarAttendanceBasic { LastAttendDayNo = 0, CanAttendDayNo = 1 };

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
            player.Town.Raft = new QuavaRix.Raft { RaftOrderRef = next, State = QuavaRix.RaftState.Waiting, WillOpenAt = Now.AddMinutes(RaftMinutes(QuavaRix.Blueprint.ConstantType.RaftWaitingTimeMinute)) };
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

        // The rankings' past turns: none ended yet, so no result waits for its reward.
        On<RankingResultRecordReq>((player, req) => new RankingResultRecordAck { Result = RankingResult.Success, ResultRecordList = new List<RankingResultRecord>() });

        // A level's reward: the level table's coin; the reward level moves on to it (the client moves its own on, and a
        // level change in the ack would start the collecting again).
        On<LevelRewardCollectReq>((player, req) =>
        {
            var row = Tables.UserLevel[req.Level];
            player.Avatar.AvatarLevel.RewardLevel = req.Level;
            return new LevelRewardCollectAck
            {
                Result = LevelRewardCollectResult.Success,
                MoneyChangeList = Money(player, row != null ? row.Coin : 0),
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
