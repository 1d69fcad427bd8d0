// Stand-in for the game's servers: the delivery pot's boats (a boat is bought in GameServer.Orders.cs). A box supplied
// takes its goods from the storage and pays the goods' boat exp; the last box sends the boat off with the rewards of
// the BoatOrderReward table, back at once (no time to wait out); its rewards collected go to the barn and the boat
// comes back to the pier with new boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;

public partial class GameServer
{
    partial void RegisterBoats()
    {
        On<BoatBoxSupplyReq>((player, req) =>
        {
            var boat = player.Town.BoatList.Find(b => b.BoatRef == req.BoatRef);
            var box = boat.BoxList.Find(b => b.BoxNo == req.BoxNo);
            var stuff = Tables.Stuff[box.ItemRef];
            box.BoxState = BoatBoxState.Closed;
            var ack = new BoatBoxSupplyAck
            {
                Result = BoatResult.Success,
                LevelChangeList = Exp(player, stuff.BoatExp * box.ItemCount),
                BoatChangeList = new List<BoatChangeBase> { new BoatChangeBase { BoatChangeBoxState = new BoatChangeBoxState { BoatRef = boat.BoatRef, BoxNo = box.BoxNo, BoxState = box.BoxState, HelpState = box.HelpState, HelperId = box.HelperId } } },
            };
            if (stuff.Type == StuffType.Silo)
                ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, box.ItemRef, -box.ItemCount) };
            else
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, box.ItemRef, -box.ItemCount) };
            if (boat.BoxList.All(b => b.BoxState == BoatBoxState.Closed))
            {
                boat.BoatState = BoatState.SupplyDone;
                boat.RewardAt = DateTime.Now;
                boat.RewardList = Tables.BoatOrderReward.Records.Values.Select(r => new RewardItem { ItemRef = r.RewardItemId, Count = 1 }).ToList();
                ack.BoatChangeList.Add(new BoatChangeBase { BoatChangeState = new BoatChangeState { BoatRef = boat.BoatRef, BoatState = boat.BoatState, RewardAt = boat.RewardAt, RewardList = boat.RewardList } });
            }
            return ack;
        });

        On<BoatRewardCollectReq>((player, req) =>
        {
            var index = player.Town.BoatList.FindIndex(b => b.BoatRef == req.BoatRef);
            var rewards = player.Town.BoatList[index].RewardList;
            var goods = Tables.Stuff.Records.Values.Where(st => st.BoatOrder).OrderBy(st => st.ID).Take(2).ToList();
            var boat = player.Town.BoatList[index] = new QuavaRix.Boat { BoatRef = req.BoatRef, BoatState = BoatState.Supplying, RewardAt = DateTime.Now,
                BoxList = goods.Select((st, i) => new BoatBox { BoxNo = (short)(i + 1), BoxState = BoatBoxState.Opened, ItemRef = st.ID, ItemCount = (short)(i + 2), HelpState = BoatBoxHelpState.None }).ToList() };
            return new BoatRewardCollectAck
            {
                Result = BoatResult.Success,
                BarnChangeList = rewards.Select(r => Stuff(player, r.ItemRef, r.Count)).ToList(),
                BoatChangeList = new List<BoatChangeBase> { new BoatChangeBase { BoatChangeAdd = new BoatChangeAdd { NewBoat = boat } } },
            };
        });
    }
}
