// Stand-in for the game's servers: the delivery pot's boats (a boat is bought in GameServer.Orders.cs). A box supplied
// takes its goods from the storage and pays the goods' boat exp; the last box closed sends the boat off with the
// rewards of the BoatOrderReward table, back when its trading time (BoatTradingMinutes) is up, or at once for the
// time-cost rows' crystals; its rewards collected go to the barn and the boat comes back to the pier with new boxes. A box may ask for help: a visitor of the town fills it with the
// visitor's goods (paid the goods' boat help coin and exp), and the owner closes it.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;

public partial class GameServer
{
    static BoatChangeBase BoxChange(QuavaRix.Boat boat, BoatBox box)
    {
        return new BoatChangeBase { BoatChangeBoxState = new BoatChangeBoxState { BoatRef = boat.BoatRef, BoxNo = box.BoxNo, BoxState = box.BoxState, HelpState = box.HelpState, HelperId = box.HelperId } };
    }

    /// <summary>The boat's box closed: the box's change, and once every box is closed the boat off with its rewards.</summary>
    List<BoatChangeBase> Close(QuavaRix.Boat boat, BoatBox box)
    {
        box.BoxState = BoatBoxState.Closed;
        var changes = new List<BoatChangeBase> { BoxChange(boat, box) };
        if (boat.BoxList.All(b => b.BoxState == BoatBoxState.Closed))
        {
            boat.BoatState = BoatState.SupplyDone;
            boat.RewardAt = Now.AddMinutes(boat.RewardCoolTime);
            boat.RewardList = Tables.BoatOrderReward.Records.Values.Select(r => new RewardItem { ItemRef = r.RewardItemId, Count = 1 }).ToList();
            changes.Add(new BoatChangeBase { BoatChangeState = new BoatChangeState { BoatRef = boat.BoatRef, BoatState = boat.BoatState, RewardAt = boat.RewardAt, RewardList = boat.RewardList } });
        }
        return changes;
    }

    /// <summary>The minutes a boat sent off takes to come back with its rewards (the Boat table has no column for it).</summary>
    const int BoatTradingMinutes = 30;

    partial void RegisterBoats()
    {
        // A box filled by the town's owner.
        On<BoatBoxSupplyReq>((player, req) =>
        {
            var boat = player.Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            var box = boat.BoxList.Find(b => b.BoxNo == req.BoxNo);
            var stuff = Tables.Stuff[box.ItemRef];
            var ack = new BoatBoxSupplyAck
            {
                Result = BoatResult.Success,
                LevelChangeList = Exp(player, stuff.BoatExp * box.ItemCount),
                BoatChangeList = Close(boat, box),
            };
            if (stuff.Type == StuffType.Silo)
                ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, box.ItemRef, -box.ItemCount) };
            else
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, box.ItemRef, -box.ItemCount) };
            return ack;
        });

        // The rewards of a boat back collected: a new order of the boats' goods, two boxes, waits at the pier.
        On<BoatRewardCollectReq>((player, req) =>
        {
            var index = player.Town.BoatList.FindIndex(b => b.BoatRef == req.BoatRef);
            if (index < 0 || player.Town.BoatList[index].BoatState != BoatState.SupplyDone || player.Town.BoatList[index].RewardAt > Now)
                return new BoatRewardCollectAck { Result = (BoatResult)2 };
            var rewards = player.Town.BoatList[index].RewardList;
            var goods = Tables.Stuff.Records.Values.Where(st => st.BoatOrder).OrderBy(st => st.ID).Take(2).ToList();
            var boat = player.Town.BoatList[index] = new QuavaRix.Boat { BoatRef = req.BoatRef, BoatState = BoatState.Supplying, RewardAt = Now, RewardCoolTime = BoatTradingMinutes,
                BoxList = goods.Select((st, i) => new BoatBox { BoxNo = (short)(i + 1), BoxState = BoatBoxState.Opened, ItemRef = st.ID, ItemCount = (short)(i + 2), HelpState = BoatBoxHelpState.None }).ToList() };
            return new BoatRewardCollectAck
            {
                Result = BoatResult.Success,
                BarnChangeList = rewards.Select(r => Stuff(player, r.ItemRef, r.Count)).ToList(),
                BoatChangeList = new List<BoatChangeBase> { new BoatChangeBase { BoatChangeAdd = new BoatChangeAdd { NewBoat = boat } } },
            };
        });

        // A boat under way called back now: the time left is paid in the crystals of the time-cost rows.
        On<BoatRewardCoolTimeSkipReq>((player, req) =>
        {
            var boat = player.Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            if (boat == null || boat.BoatState != BoatState.SupplyDone || boat.RewardAt <= Now)
                return new BoatRewardCoolTimeSkipAck { Result = (BoatResult)2 };
            int cost = SkipCost(boat.RewardAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new BoatRewardCoolTimeSkipAck { Result = BoatResult.UnderflowMoney };
            boat.RewardAt = Now;
            return new BoatRewardCoolTimeSkipAck { Result = BoatResult.OK, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                BoatChangeList = new List<BoatChangeBase> { new BoatChangeBase { BoatChangeRewardAt = new BoatChangeRewardAt { BoatRef = boat.BoatRef, RewardAt = boat.RewardAt } } } };
        });

        // A box asks the town's visitors for help.
        On<BoatBoxNeedHelpReq>((player, req) =>
        {
            var boat = player.Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            var box = boat.BoxList.Find(b => b.BoxNo == req.BoxNo);
            box.HelpState = BoatBoxHelpState.NeedHelp;
            return new BoatBoxNeedHelpAck { Result = BoatResult.Success, BoatChangeList = new List<BoatChangeBase> { BoxChange(boat, box) } };
        });

        // A visitor fills a box of the town's boat that asks for help: the goods leave the visitor's storage, the
        // visitor is paid their boat help coin and boat exp, and the box holds the helper until its owner closes it.
        On<BoatBoxSupplyHelpReq>((player, req) =>
        {
            var boat = VisitedTown(player).Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            var box = boat.BoxList.Find(b => b.BoxNo == req.BoxNo);
            var stuff = Tables.Stuff[box.ItemRef];
            box.HelperId = player.AvatarId;
            var ack = new BoatBoxSupplyHelpAck
            {
                Result = BoatResult.Success,
                BoatChangeList = new List<BoatChangeBase> { BoxChange(boat, box) },
                MoneyChangeList = Money(player, stuff.BoatHelpCoin * box.ItemCount),
                LevelChangeList = Exp(player, stuff.BoatExp * box.ItemCount),
            };
            if (stuff.Type == StuffType.Silo)
                ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, box.ItemRef, -box.ItemCount) };
            else
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, box.ItemRef, -box.ItemCount) };
            return ack;
        });

        // The owner closes a box that a helper filled.
        On<BoatBoxHelpCloseReq>((player, req) =>
        {
            var boat = player.Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            return new BoatBoxHelpCloseAck { Result = BoatResult.Success, BoatChangeList = Close(boat, boat.BoxList.Find(b => b.BoxNo == req.BoxNo)) };
        });
    }
}
