// Table records of the orders, quests and progress jobs: achievements, dwellers and their tickets, the raft's
// order, boats, the jobs' permits and the UI events.
using System;
using System.Text.RegularExpressions;
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedOrders(BlueprintTables t)
    {
        // Achievements: two groups of one step each; the first gives the exp of two levels (100 + 200, see the levels),
        // the second the exp of the levels from 3 to the last (300 + ... + 900).
        t.Achievement.Records[1001] = new Achievement { ID = 1001, GroupID = 1, Name = "Achieve_Harvest", Step = 1, TargetCount = 10, Coin = 100, Exp = 300 };
        t.Achievement.Records[2001] = new Achievement { ID = 2001, GroupID = 2, Name = "Achieve_Friend", Step = 1, TargetCount = 5, Coin = 50, Crystal = 5, Exp = 4200 };
        t.L10N.Achievement.Records[1001] = new L10N.Achievement { Title = "Harvester", Desc = "Harvest 10 crops." };
        t.L10N.Achievement.Records[2001] = new L10N.Achievement { Title = "Good neighbour", Desc = "Make 5 friends." };

        // Dwellers: two groups, each at grade B, invited with ten of its own ticket; the next grade of the first.
        t.Dweller.Records[3101] = new Dweller { ID = 3101, GroupID = 31, Grade = DwellerGradeType.B, TicketID = 501, TicketAmount = 10, BoostType = DwellerBoostType.BoardOrderCoin, BoostPml = 50, DwellerOrderSlotCount = 1,
            DwellerOrderStuff = new System.Collections.Generic.List<int> { 2303, 2302 } };
        t.Dweller.Records[3111] = new Dweller { ID = 3111, GroupID = 31, Grade = DwellerGradeType.A, TicketID = 501, TicketAmount = 30, BoostType = DwellerBoostType.BoardOrderCoin, BoostPml = 100, DwellerOrderSlotCount = 2,
            DwellerOrderStuff = new System.Collections.Generic.List<int> { 2303, 2302 } };
        t.Dweller.Records[3201] = new Dweller { ID = 3201, GroupID = 32, Grade = DwellerGradeType.B, TicketID = 502, TicketAmount = 10, BoostType = DwellerBoostType.BoardOrderExp, BoostPml = 50, DwellerOrderSlotCount = 1,
            DwellerOrderStuff = new System.Collections.Generic.List<int> { 2303, 2302 } };
        // Two missions of each grade B dweller (the Dweller Mission Widget's rows): each asks for the dwellers' goods; the
        // first gives a shoulder bag when closed.
        foreach (var (id, first, second) in new[] { (3101, 3301, 3302), (3201, 3311, 3312) })
        {
            t.Dweller.Records[id].MissionID1 = first;
            t.Dweller.Records[id].MissionID2 = second;
            t.DwellerMission.Records[first] = new DwellerMission { ID = first, Box1 = new QuavaRix.MaterialItem { ItemRef = 2303, Count = 2 }, EquipmentReward = 21101 };
            t.DwellerMission.Records[second] = new DwellerMission { ID = second, Box1 = new QuavaRix.MaterialItem { ItemRef = 2302, Count = 1 },
                Box2 = new QuavaRix.MaterialItem { ItemRef = 2303, Count = 3 } };
        }
        foreach (int id in new[] { 3101, 3111, 3201 })
            t.L10N.Dweller.Records[id] = new L10N.Dweller { ID = id, Constellation = "Aries", Hobby = "Fishing" };
        // Each dweller is also an NPC of the same ID (its face, name and look) and an agent of the town (NPCManager takes
        // the active rows, AgentManager.AddAgent those with a default state): it waits Inactive until the login's
        // SpawnActiveDwellers (or an action change) moves it to its indoor or outdoor state.
        foreach (var (id, name, gender, ext) in new[] { (3101, "NPC_Dweller31", Gender.Female, "Lily"), (3111, "NPC_Dweller31", Gender.Female, "Lily"), (3201, "NPC_Dweller32", Gender.Male, "Otto") })
        {
            t.Npc.Records[id] = new Npc { ID = id, Name = name, Gender = gender, Active = true, BoneName = "human",
                AnimSets = new System.Collections.Generic.List<string> { "human" }, DefaultAgentState = "Inactive" };
            t.L10N.Npc.Records[id] = new L10N.Npc { ID = id, ExtName = ext };
        }
        t.Ticket.Records[501] = new Ticket { ID = 501, Type = TicketType.Dweller, Name = "Ticket_Dweller31", Exchange = true, Grade = TicketGrade.B };
        t.Ticket.Records[502] = new Ticket { ID = 502, Type = TicketType.Dweller, Name = "Ticket_Dweller32", Exchange = true, Grade = TicketGrade.B };

        // The goods the dwellers' orders take (specialties, a record each: tea, which no maker makes, and the honey maker's
        // honey), and what an order pays: tickets of the first dweller (the rewards of grade B, group 1000), and parcels
        // (grade A, 1001).
        t.Stuff.Records[2303] = new Stuff { ID = 2303, Name = "Stuff_Specialty_Tea", Type = StuffType.Barn, Exp = 3, LevLimit = 1, Price = 60, CrystalCost = 5, Desc = "Tea", DwellerMissionExp = 4 };
        t.L10N.Stuff.Records[2303] = new L10N.Stuff { ID = 2303, ExtName = "Tea", Desc = "Tea" };
        foreach (int id in new[] { 2303, 2302 })
            t.DwellerOrder.Records[id] = new DwellerOrder { ID = id };
        t.DwellerOrderReward.Records[1] = new DwellerOrderReward { ID = 1, RewardItemType = DwellerOrderRewardType.Ticket, RewardItemId = 501, Qty = 2, RandomRatio = 100, RewardGroup = 1000 };
        t.DwellerOrderReward.Records[2] = new DwellerOrderReward { ID = 2, RewardItemType = DwellerOrderRewardType.Stuff, RewardItemId = 29101, Qty = 1, RandomRatio = 100, RewardGroup = 1001 };

        // The raft's order and two boats.
        t.RaftOrder.Records[1] = new RaftOrder { Line1CoinPml = 1000, Line1RaftPointPml = 1000, Line2CoinPml = 1000, Line2RaftPointPml = 1000, Line3RaftPointPml = 1000, HelperRewardHeart = 1,
            Line3RewardTicket = new QuavaRix.RewardItem { ItemRef = 501, Count = 1 } };
        t.Boat.Records[1] = new Boat { ID = 1, Lv = 1, PriceCoin = 0 };
        t.Boat.Records[2] = new Boat { ID = 2, Lv = 1, PriceCoin = 0 };

        // The goods that the orders ask for (time orders, boats, the raft, the board), with what a time order pays for each.
        t.Stuff.Records[29101] = new Stuff { ID = 29101, Name = "OrderParcel01", Type = StuffType.Barn, LevLimit = 1, Price = 20, TimeOrder = true, BoardOrder = true, BoatOrder = true, RaftOrder = true,
            TimeOrderCoin = 10, TimeOrderExp = 2, BoardOrderCoin = 10, BoardOrderExp = 2, BoatExp = 2, RaftCoin = 10, RaftExp = 2 };
        t.Stuff.Records[29102] = new Stuff { ID = 29102, Name = "OrderParcel02", Type = StuffType.Barn, LevLimit = 1, Price = 30, TimeOrder = true, BoardOrder = true, BoatOrder = true, RaftOrder = true,
            TimeOrderCoin = 15, TimeOrderExp = 3, BoardOrderCoin = 15, BoardOrderExp = 3, BoatExp = 3, RaftCoin = 15, RaftExp = 3 };
        t.L10N.Stuff.Records[29101] = new L10N.Stuff { ID = 29101, ExtName = "Small parcel", Desc = "A parcel for an order." };
        t.L10N.Stuff.Records[29102] = new L10N.Stuff { ID = 29102, ExtName = "Big parcel", Desc = "A parcel for an order." };

        // Time orders for every level, each of an NPC of the town (James, Pierre), with its talk.
        t.TimeOrder.Records[1] = new TimeOrder { ID = 1, MinLevel = 1, MaxLevel = 99, StringID = 1, NpcID = 1000, Fame = 5 };
        t.TimeOrder.Records[2] = new TimeOrder { ID = 2, MinLevel = 1, MaxLevel = 99, StringID = 2, NpcID = 1053, Fame = 5 };
        t.L10N.TimeOrder.Records[1] = new L10N.TimeOrder { ID = 1, Title = "Parcels for the market" };
        t.L10N.TimeOrder.Records[2] = new L10N.TimeOrder { ID = 2, Title = "Parcels for the station" };
        foreach (int id in new[] { 1, 2 })
            t.L10N.TimeOrderString.Records[id] = new L10N.TimeOrderString { ID = id, Open = "I need parcels before the day is out.", NotYet = "Not yet?",
                Action1 = "Have you got my parcels?", Action2 = "One more box to go.", Action3 = "Two more boxes to go.", Action4 = "Just a few boxes left.",
                Complete1 = "Thank you, that is the first.", Complete2 = "Thank you, that is the second.", Complete3 = "Thank you, that is the third.", Complete4 = "Thank you!" };

        // The target action menu's buttons, one a button id (a menu reads the row of each button it offers), labelled by
        // their names; an NPC's talk and its time order's talk (the column's tap offers the latter) come first.
        foreach (var id in Enum.GetNames(typeof(ActionButtonID)))
        {
            t.TargetAction.Records[id] = new TargetAction { ID = id, Name = id };
            t.L10N.TargetAction.Records[id] = new L10N.TargetAction { ID = id, Label = Regex.Replace(id, "(?<=[a-z])(?=[A-Z])", " ") };
        }
        foreach (var (id, priority, label) in new[] { ("Talk", (short)10, "Talk"), ("TimeTalk", (short)20, "Order") })
        {
            t.TargetAction.Records[id] = new TargetAction { ID = id, Name = id, Priority = priority };
            t.L10N.TargetAction.Records[id] = new L10N.TargetAction { ID = id, Label = label };
        }

        // The crystal price of the board's n-th order bought at once (skipping its cool time).
        t.BoardCost.Records[1] = new BoardOrderCost { Num = 1, PriceCrystal = 5 };
        t.BoardCost.Records[2] = new BoardOrderCost { Num = 2, PriceCrystal = 10 };
        foreach (var (key, text) in new (string, string)[] { ("OrderBoard_Number", "Order {0}"), ("FieldProp_OrderBoard", "Order Board"),
            ("OrderBoard_NoOrder_Desc", "A new order comes soon") })
            t.L10N.UIString.Records[key] = new L10N.UIString { Name = key, T = text };

        // Quests: two main quests in turn (the mayor's talk, then an order of parcels) and two side quests (a juicer, a grill), each with its
        // guide text; the main quests' shortcuts hold no movie.
        t.MainQuest.Records[101] = new MainQuest { ID = 101, LevLimit = 1, OpenNpcID = 2007, Action1 = MainQuestActionType.NpcTalk, Action1Param1 = 2007, Action1Param2 = 1, Action1Param3 = 2007, Exp = 10, Coin = 50 };
        t.MainQuest.Records[102] = new MainQuest { ID = 102, LevLimit = 1, PreQuest = new System.Collections.Generic.List<int> { 101 }, OpenNpcID = 2007,
            Action1 = MainQuestActionType.FixedNpcOrderSupply, Action1Param1 = 29101, Action1Param2 = 2, Action1Param3 = 2007, Exp = 20, Coin = 80 };
        t.SideQuest.Records[201] = new SideQuest { ID = 201, LevLimit = 1, OpenNpcID = 2007, Action1 = SideQuestActionType.FactoryCompletePossess, Action1Param1 = 1, Action1Param2 = 1, Exp = 5, Coin = 30 };
        t.SideQuest.Records[202] = new SideQuest { ID = 202, LevLimit = 1, OpenNpcID = 2007, Action1 = SideQuestActionType.FactoryCompletePossess, Action1Param1 = 2, Action1Param2 = 1, Exp = 5, Coin = 40 };
        // Two event quests of the mayor, each an order of goods that the server picks (the mayor's agent: Seed.Quests.cs).
        foreach (var (id, coin) in new[] { (301, (short)60), (302, (short)70) })
            t.EventQuest.Records[id] = new EventQuest { ID = id, MinLevel = 1, MaxLevel = 99, OpenNpcID = 2007, Action1 = EventQuestActionType.NpcOrderSupply, TimeLimit = 60, Exp = 5, Coin = coin };
        // What the quests' NPC says as a quest opens, at each step and as it is done.
        foreach (var (id, open, step, close) in new[] { (101, "Welcome to the town!", "Come and talk to me.", "Good to meet you."),
            (102, "Could you bring me two small parcels?", "Two small parcels, please.", "Thank you for the parcels!") })
            t.L10N.MainQuestString.Records[id] = new L10N.MainQuestString { ID = id, Open = open, Action1 = step, Action1Close = close, Action1Complete = close,
                Action2 = step, Action2Close = close, Action2Complete = close, Action3 = step, Action3Close = close, Action3Complete = close };
        foreach (var (id, open) in new[] { (201, "A juicer would help the town."), (202, "A grill would help the town.") })
            t.L10N.SideQuestString.Records[id] = new L10N.SideQuestString { ID = id, Open = open };
        foreach (int id in new[] { 101, 102 })
            t.QuestShortCut.Records[id] = new QuestShortCut { MovieName = string.Empty, NpcSetting = string.Empty };
        foreach (var (id, name, desc) in new[] { (101, "Meet the mayor", "Talk to the mayor."), (102, "Parcels for the mayor", "Bring the mayor two small parcels."),
            (201, "A workshop", "Build a juicer."), (202, "A grill", "Build a grill."),
            (301, "The mayor's order", "Bring the mayor {1} {0}."), (302, "The mayor's second order", "Bring the mayor {1} {0}.") })
        {
            t.QuestGuide.Records[id] = new QuestGuide { ID = id, IconName = "Quest", IconName2 = string.Empty, IconName3 = string.Empty };
            t.L10N.QuestGuide.Records[id] = new L10N.QuestGuide { ID = id, Name = name, Desc = desc };
        }

        // The jobs open from the first level.
        foreach (var action in new[] { PermitActionType.BoardOrder, PermitActionType.DwellerInvitation, PermitActionType.BoatOrder, PermitActionType.TimeOrder, PermitActionType.Ranking })
            t.ActionPermit.Records[(int)action] = new ActionPermit { No = (int)action, Action = action, Level = 1 };

        // The events that the event banner and the login event list: attendance and the banner events, each popping up
        // at login (ShowType POPUP).
        t.UIEvent.Records[1] = new UIEvent { Type = "Attendance", ShowType = 1, EventID = 0 };
        t.UIEvent.Records[2] = new UIEvent { Type = "CafeEvent", ShowType = 1, EventID = 0 };

        // The raft waits an hour to open and plays for eight.
        foreach (var (c, minutes) in new (ConstantType, string)[] { (ConstantType.RaftWaitingTimeMinute, "60"), (ConstantType.RaftPlayingTimeMinute, "480") })
            t.Constant.Records[c] = new Constant { ID = c, Value = minutes };
    }
}
