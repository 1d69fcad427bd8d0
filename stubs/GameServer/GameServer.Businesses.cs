// Stand-in for the game's servers: the businesses' answers (the road shop's trade, buying from another town's road
// shop, adverts; the beauty shop and its upgrade) and what a new player's town holds for them (a beauty shop).
// The road shop's plain selling is answered in GameServer.Fishing.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;

public partial class GameServer
{
    /// <summary>The owner of the town that the sender of the request being answered is in.</summary>
    Player VisitedTown(Player player)
    {
        long townId;
        return townOf.TryGetValue(current, out townId) ? TownOf(townId) ?? player : player;
    }

    partial void RegisterBusinesses()
    {
        // Another town's road shop item is bought: its price leaves the buyer's coins, its stuff goes to the buyer's
        // barn, and the slot is sold out to the buyer in the seller's town.
        On<RoadShopItemBuyReq>((player, req) =>
        {
            var owner = VisitedTown(player);
            var item = owner.Town.RoadShop == null ? null : owner.Town.RoadShop.RoadShopItemList.FirstOrDefault(i => i.SlotNo == req.SlotNo);
            if (owner == player || item == null || item.TraderId != 0)
                return new RoadShopItemBuyAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState != RoadShopItemState.Selling)
                return new RoadShopItemBuyAck { Result = RoadShopResult.AlreadySoldOut };
            if (player.Avatar.AvatarMoney.Coin < item.Price)
                return new RoadShopItemBuyAck { Result = RoadShopResult.UnderflowCoin };
            item.SellingState = RoadShopItemState.SoldOut;
            item.BuyerId = player.AvatarId;
            item.Nickname = player.Nickname;
            return new RoadShopItemBuyAck
            {
                Result = RoadShopResult.Ok,
                RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeItemSellingState = new RoadShopChangeItemSellingState { SlotNo = item.SlotNo, SellingState = item.SellingState, BuyerId = item.BuyerId, Nickname = item.Nickname } } },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -item.Price) },
                BarnChangeList = new List<BarnChangeBase> { Stuff(player, item.StuffRef, item.Count) },
            };
        });
    }
}
