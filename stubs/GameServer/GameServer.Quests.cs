// Stand-in for the game's servers: the event quests. A new player holds the first event quest, taken (opened), with
// its NPC order, and the goods of the NPC orders (the first order's, and one piece of the second's). An order asks for
// two pieces of one of the goods that NPC orders take (the tables' Stuff rows with NpcOrder), the n-th row's quest
// the n-th goods. The answers: the town's sync adds the next event quest when none is open; accepting opens it;
// supplying takes its goods from the barn and it waits for its close; closing pays the goods' NpcOrderCoin and
// NpcOrderExp for each piece (as the client's EventQuestData shows them); a quest dropped is closed. The player's
// list keeps its closed quests (the client lists none of them). A request for a quest the player does not hold (or
// holds closed) is answered BadEventQuestRef.
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using Bp = QuavaRix.Blueprint;

public partial class GameServer
{
    /// <summary>The order of an event quest's row: two of the goods of its turn.</summary>
    Bp.NpcOrder EventQuestOrder(int questRef)
    {
        var goods = Tables.Stuff.Records.Values.Where(s => s.NpcOrder).OrderBy(s => s.ID).ToList();
        int turn = Tables.EventQuest.Records.Keys.OrderBy(k => k).ToList().IndexOf(questRef);
        return new Bp.NpcOrder { ID = goods[turn % goods.Count].ID, LowerCount = 2 };
    }

    static EventQuest HeldEventQuest(Player player, int questRef)
    {
        return player.Avatar.EventQuestList.LastOrDefault(q => q.EventQuestRef == questRef && q.State != EventQuestState.Closed);
    }

    static List<EventQuestChangeBase> EventQuestChanged(EventQuest quest)
    {
        return new List<EventQuestChangeBase> { new EventQuestChangeBase { EventQuestChangeState = new EventQuestChangeState {
            EventQuestRef = quest.EventQuestRef, State = quest.State, Cond1 = quest.Cond1, Cond2 = quest.Cond2, Value1 = quest.Value1, Value2 = quest.Value2 } } };
    }

    partial void RegisterQuests()
    {
        startingState.Add(player =>
        {
            var first = Tables.EventQuest.Records.Keys.Min();
            var order = EventQuestOrder(first);
            player.Avatar.EventQuestList = new List<EventQuest> { new EventQuest { EventQuestRef = first, State = EventQuestState.Opened, NpcOrder = order } };
            var goods = Tables.Stuff.Records.Values.Where(s => s.NpcOrder).OrderBy(s => s.ID).ToList();
            Stuff(player, order.ID, order.LowerCount + 1);
            Stuff(player, goods[1].ID, 1);
        });

        // The town's sync: when no event quest is open, the row after the last one held (the first after the last)
        // for the player's level is added with its order.
        On<EventQuestSyncReq>((player, req) =>
        {
            var changes = new List<EventQuestChangeBase>();
            var list = player.Avatar.EventQuestList;
            if (!list.Any(q => q.State != EventQuestState.Closed))
            {
                int level = player.Avatar.AvatarLevel.Level;
                var rows = Tables.EventQuest.Records.Values.Where(r => r.MinLevel <= level && level <= r.MaxLevel).OrderBy(r => r.ID).ToList();
                int last = list.Count > 0 ? list[list.Count - 1].EventQuestRef : 0;
                var row = rows.FirstOrDefault(r => r.ID > last) ?? rows.FirstOrDefault();
                if (row != null)
                {
                    var quest = new EventQuest { EventQuestRef = row.ID, State = EventQuestState.Add, NpcOrder = EventQuestOrder(row.ID) };
                    list.RemoveAll(q => q.EventQuestRef == row.ID);
                    list.Add(quest);
                    changes.Add(new EventQuestChangeBase { EventQuestChangeAdd = new EventQuestChangeAdd { EventQuestRef = quest.EventQuestRef, NpcOrder = quest.NpcOrder } });
                }
            }
            return new EventQuestSyncAck { Result = EventQuestResult.OK, EventQuestChangeList = changes };
        });

        On<EventQuestAcceptReq>((player, req) =>
        {
            var quest = HeldEventQuest(player, req.EventQuestRef);
            if (quest == null)
                return new EventQuestAcceptAck { Result = EventQuestResult.BadEventQuestRef };
            quest.State = EventQuestState.Opened;
            return new EventQuestAcceptAck { Result = EventQuestResult.OK,
                EventQuestChangeList = new List<EventQuestChangeBase> { new EventQuestChangeBase { EventQuestChangeAccept = new EventQuestChangeAccept { EventQuestRef = req.EventQuestRef } } } };
        });

        // The order supplied: its goods leave the barn (or the silo), its step is done and it waits for its close.
        On<EventQuestNpcOrderSupplyReq>((player, req) =>
        {
            var quest = HeldEventQuest(player, req.EventQuestRef);
            if (quest == null)
                return new EventQuestNpcOrderSupplyAck { Result = EventQuestResult.BadEventQuestRef };
            var order = quest.NpcOrder;
            quest.State = EventQuestState.WaitForClose;
            quest.Cond1 = true;
            quest.Value1 = order.LowerCount;
            bool silo = Tables.Stuff[order.ID].Type == Bp.StuffType.Silo;
            return new EventQuestNpcOrderSupplyAck
            {
                Result = EventQuestResult.OK,
                EventQuestChangeList = EventQuestChanged(quest),
                BarnChangeList = silo ? null : new List<BarnChangeBase> { Stuff(player, order.ID, -order.LowerCount) },
                SiloChangeList = silo ? new List<SiloChangeBase> { Seed(player, order.ID, -order.LowerCount) } : null,
            };
        });

        // The quest closed: the order's goods are paid by the piece, with the row's crystal and heart.
        On<EventQuestCloseReq>((player, req) =>
        {
            var quest = HeldEventQuest(player, req.EventQuestRef);
            if (quest == null)
                return new EventQuestCloseAck { Result = EventQuestResult.BadEventQuestRef };
            var row = Tables.EventQuest[req.EventQuestRef];
            var goods = Tables.Stuff[quest.NpcOrder.ID];
            quest.State = EventQuestState.Closed;
            return new EventQuestCloseAck
            {
                Result = EventQuestResult.OK,
                MoneyChangeList = Money(player, goods.NpcOrderCoin * quest.NpcOrder.LowerCount, row.Crystal, row.Heart),
                LevelChangeList = Exp(player, goods.NpcOrderExp * quest.NpcOrder.LowerCount),
            };
        });

        // The quest dropped: it is closed without its reward.
        On<EventQuestRemoveReq>((player, req) =>
        {
            var quest = HeldEventQuest(player, req.EventQuestRef);
            if (quest == null)
                return new EventQuestRemoveAck { Result = EventQuestResult.BadEventQuestRef };
            quest.State = EventQuestState.Closed;
            return new EventQuestRemoveAck { Result = EventQuestResult.OK,
                EventQuestChangeList = new List<EventQuestChangeBase> { new EventQuestChangeBase { EventQuestChangeRemove = new EventQuestChangeRemove { EventQuestRef = req.EventQuestRef } } } };
        });
    }
}
