// Stand-in for the game's servers: the businesses' answers (the road shop's trade, buying from another town's road
// shop, adverts; the beauty shop, its upgrade and its makeover) and what a new player's town holds for them (a beauty shop,
// the display shops and a broken one).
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

    bool IsSilo(int stuffRef)
    {
        return Tables.Stuff[stuffRef]?.Type == QuavaRix.Blueprint.StuffType.Silo;
    }

    static RoadShopItem OwnRoadShopItem(Player player, short slotNo)
    {
        return player.Town.RoadShop == null ? null : player.Town.RoadShop.RoadShopItemList.FirstOrDefault(i => i.SlotNo == slotNo);
    }

    /// <summary>The item leaves its slot of the player's road shop, as the change the ack carries.</summary>
    static List<RoadShopChangeBase> RoadShopItemRemoved(Player player, RoadShopItem item)
    {
        player.Town.RoadShop.RoadShopItemList.Remove(item);
        return new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeItemRemove = new RoadShopChangeItemRemove { SlotNo = item.SlotNo } } };
    }

    static List<BeautyShopChangeBase> StateChange(BeautyShop shop)
    {
        return new List<BeautyShopChangeBase> { new BeautyShopChangeBase { BeautyShopChangeState = new BeautyShopChangeState { BeautyShopRef = shop.BeautyShopRef, State = shop.State, BuildAt = shop.BuildAt } } };
    }

    partial void RegisterBusinesses()
    {
        // The town's beauty shop: the lowest row of the table (the broken one, that is opened into the next grade).
        startingState.Add(p =>
        {
            var shop = Tables.BeautyShop.Records.Values.OrderBy(b => b.ID).FirstOrDefault();
            if (shop != null)
                p.Town.BeautyShop = new BeautyShop { BeautyShopRef = shop.ID, Pos = new GrPos { X = 50, Y = 76 }, Direction = QuavaRix.Blueprint.Direction.South, State = BeautyShopState.Normal, BuildAt = Now };
        });

        // The town's display shops: the furniture shop (the lowest furniture shop row), its stands showing the display pieces of
        // the furniture table (wallpapers and floors are for its material slots, that this shop has not).
        startingState.Add(p =>
        {
            var shop = Tables.Shop.Records.Values.Where(s => s.ShopType == QuavaRix.Blueprint.ShopType.FurnitureShop).OrderBy(s => s.ID).FirstOrDefault();
            if (shop == null)
                return;
            var pieces = Tables.Furniture.Records.Values.Where(f => f.Type == QuavaRix.Blueprint.FurnitureType.Furniture && (f.DisplayShopCoin > 0 || f.DisplayShopCrystal > 0)).OrderBy(f => f.ID).Take(shop.StandCount).ToList();
            p.Town.ShopList = new List<Shop> { new Shop { ShopNo = 1, ShopRef = shop.ID, Pos = new GrPos { X = 40, Y = 76 }, Direction = QuavaRix.Blueprint.Direction.South, ItemExpireAt = Now.AddDays(1),
                ItemList = pieces.Select((f, i) => new ShopItem { ShopNo = 1, SlotNo = i + 1, ItemRef = f.ID, State = ShopItemState.Selling }).ToList() } };
            // The equipment display shop (the lowest equipment shop row), its mannequins showing the equipment sold on display
            // (not the hairs and faces of the beauty shop, that are priced in the same columns).
            var clothes = Tables.Shop.Records.Values.Where(s => s.ShopType == QuavaRix.Blueprint.ShopType.EquipmentShop).OrderBy(s => s.ID).FirstOrDefault();
            if (clothes == null)
                return;
            var worn = Tables.Equipment.Records.Values.Where(e => (e.DisplayShopCrystal > 0 || e.DisplayShopHeart > 0) && e.BeautyShop == 0).OrderBy(e => e.ID).Take(clothes.StandCount).ToList();
            p.Town.ShopList.Add(new Shop { ShopNo = 2, ShopRef = clothes.ID, Pos = new GrPos { X = 30, Y = 76 }, Direction = QuavaRix.Blueprint.Direction.South, ItemExpireAt = Now.AddDays(1),
                ItemList = worn.Select((e, i) => new ShopItem { ShopNo = 2, SlotNo = i + 1, ItemRef = e.ID, State = ShopItemState.Selling }).ToList() });
            // A broken display shop (the lowest Dummy row), nothing on display, that is opened into its next grade.
            var broken = Tables.Shop.Records.Values.Where(s => s.Dummy).OrderBy(s => s.ID).FirstOrDefault();
            if (broken != null)
                p.Town.ShopList.Add(new Shop { ShopNo = 3, ShopRef = broken.ID, Pos = new GrPos { X = 20, Y = 76 }, Direction = QuavaRix.Blueprint.Direction.South, ItemExpireAt = Now.AddDays(1), ItemList = new List<ShopItem>() });
        });

        // A piece on display is bought: its price leaves the coins (or crystals), the piece goes to the storage and the
        // stand is sold out to its buyer.
        On<ShopItemBuyReq>((player, req) =>
        {
            var shop = VisitedTown(player).Town.ShopList.FirstOrDefault(s => s.ShopNo == req.ShopNo);
            var item = shop == null ? null : shop.ItemList.FirstOrDefault(i => i.SlotNo == req.SlotNo && i.ItemRef == req.ItemRef);
            var furniture = Tables.Furniture[req.ItemRef];
            if (item == null || furniture == null)
                return new ShopItemBuyAck { Result = ShopResult.BadShopItemRef };
            if (item.State == ShopItemState.SoldOut)
                return new ShopItemBuyAck { Result = ShopResult.AlreadySoldOut };
            var money = furniture.DisplayShopCoin > 0 ? Coin(player, -furniture.DisplayShopCoin) : Crystal(player, -furniture.DisplayShopCrystal);
            item.State = ShopItemState.SoldOut;
            item.BuyerId = player.AvatarId;
            return new ShopItemBuyAck
            {
                Result = ShopResult.Success,
                MoneyChangeList = new List<AvatarMoneyChangeBase> { money },
                FurnitureChangeList = new List<FurnitureChangeBase> { Furniture(player, req.ItemRef, 1) },
                ShopChangeList = new List<ShopChangeBase> { new ShopChangeBase { ShopChangeItemState = new ShopChangeItemState { ShopNo = shop.ShopNo, SlotNo = item.SlotNo, State = item.State, BuyerId = item.BuyerId } } },
            };
        });

        // The owner collects a sold stand's income: the piece's price, paid as its buyer paid it; the buyer is cleared.
        On<ShopItemRewardCollectReq>((player, req) =>
        {
            var shop = player.Town.ShopList.FirstOrDefault(s => s.ShopNo == req.ShopNo);
            var item = shop == null ? null : shop.ItemList.FirstOrDefault(i => i.SlotNo == req.SlotNo);
            if (item == null)
                return new ShopItemRewardCollectAck { Result = ShopResult.BadSlotNo };
            var furniture = Tables.Furniture[item.ItemRef];
            if (item.State != ShopItemState.SoldOut || item.BuyerId == 0 || furniture == null)
                return new ShopItemRewardCollectAck { Result = ShopResult.BadItemState };
            item.BuyerId = 0;
            var money = furniture.DisplayShopCoin > 0 ? Coin(player, furniture.DisplayShopCoin) : Crystal(player, furniture.DisplayShopCrystal);
            return new ShopItemRewardCollectAck { Result = ShopResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { money },
                ShopChangeList = new List<ShopChangeBase> { new ShopChangeBase { ShopChangeItemRewardCollect = new ShopChangeItemRewardCollect { ShopNo = shop.ShopNo, SlotNo = item.SlotNo } } } };
        });

        // The beauty shop goes up to the next grade of its group: built at once, it waits for the tap that completes it.
        On<BeautyShopUpgradeReq>((player, req) =>
        {
            var shop = player.Town.BeautyShop;
            var current = shop == null ? null : Tables.BeautyShop[shop.BeautyShopRef];
            var next = current == null ? null : Tables.BeautyShop.Records.Values.FirstOrDefault(b => b.GroupID == current.GroupID && b.Grade == current.Grade + 1);
            if (next == null || next.LevLimit > player.Avatar.AvatarLevel.Level || shop.State != BeautyShopState.Normal)
                return new BeautyShopUpgradeAck { Result = (BeautyShopResult)1 };
            shop.BeautyShopRef = next.ID;
            shop.State = BeautyShopState.WAIT_FOR_BUILD;
            shop.BuildAt = Now;
            return new BeautyShopUpgradeAck { Result = BeautyShopResult.Success, BeautyShopChangeList = StateChange(shop) };
        });

        // A shop raised to the next grade of its group, for that grade's coin and materials from the barn.
        On<ShopUpgradeReq>((player, req) =>
        {
            var shop = player.Town.ShopList?.FirstOrDefault(x => x.ShopNo == req.ShopNo);
            var current = shop == null ? null : Tables.Shop[shop.ShopRef];
            var next = current == null ? null : Tables.Shop.Records.Values.FirstOrDefault(x => x.GroupID == current.GroupID && x.ShopType == current.ShopType && x.Grade == current.Grade + 1);
            var materials = next == null ? new List<MaterialItem>() : new[] { next.Material1, next.Material2, next.Material3 }.Where(m => m != null && m.ItemRef != 0).ToList();
            if (next == null || next.LevLimit > player.Avatar.AvatarLevel.Level || next.Price > player.Avatar.AvatarMoney.Coin
                || materials.Any(m => (player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == m.ItemRef)?.BarnItemCount ?? 0) < m.Count))
                return new ShopUpgradeAck { Result = (ShopResult)1 };
            shop.ShopRef = next.ID;
            return new ShopUpgradeAck { Result = ShopResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -next.Price) },
                BarnChangeList = materials.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(),
                ShopChangeList = new List<ShopChangeBase> { new ShopChangeBase { ShopChangeState = new ShopChangeState { ShopNo = shop.ShopNo, ShopRef = next.ID } } } };
        });

        // The tap on a built beauty shop completes it.
        On<BeautyShopCompleteReq>((player, req) =>
        {
            var shop = player.Town.BeautyShop;
            if (shop == null || shop.State != BeautyShopState.WAIT_FOR_BUILD || shop.BuildAt > Now)
                return new BeautyShopCompleteAck { Result = (BeautyShopResult)1 };
            shop.State = BeautyShopState.Normal;
            return new BeautyShopCompleteAck { Result = BeautyShopResult.Success, BeautyShopChangeList = StateChange(shop) };
        });

        // The makeover: the hair, hair colour, face and skin colour asked for go on the avatar. A hair or face not worn
        // and not bought before is paid for (its display price) and kept as bought; a colour changed is paid for (its price).
        On<OutfitBeautyReplaceReq>((player, req) =>
        {
            var outfit = player.Avatar.Outfit;
            var bought = player.Avatar.OutfitBeautyBoughtList ?? (player.Avatar.OutfitBeautyBoughtList = new List<int>());
            var hair = Tables.Equipment[req.HairRef];
            var face = Tables.Equipment[req.FaceRef];
            var hairColor = Tables.HairColor[req.HairColorRef];
            var skinColor = Tables.SkinColor[req.SkinColorRef];
            if (hair == null || hair.Socket != QuavaRix.Blueprint.Socket.Hair || face == null || face.Socket != QuavaRix.Blueprint.Socket.Face || hairColor == null || skinColor == null)
                return new OutfitBeautyReplaceAck { Result = (OutfitBeautyReplaceResult)1 };
            var newBought = new[] { (hair, outfit.HairRef), (face, outfit.FaceRef) }.Where(e => e.Item1.ID != e.Item2 && !bought.Contains(e.Item1.ID)).Select(e => e.Item1).ToList();
            int heart = newBought.Sum(e => e.DisplayShopHeart), crystal = newBought.Sum(e => e.DisplayShopCrystal);
            if (hairColor.ID != outfit.HairColorRef) { heart += hairColor.PriceHeart; crystal += hairColor.PriceCrystal; }
            if (skinColor.ID != outfit.SkinColorRef) { heart += skinColor.PriceHeart; crystal += skinColor.PriceCrystal; }
            if (player.Avatar.AvatarMoney.Heart < heart || player.Avatar.AvatarMoney.Crystal < crystal)
                return new OutfitBeautyReplaceAck { Result = (OutfitBeautyReplaceResult)2 };
            outfit.HairRef = hair.ID;
            outfit.HairColorRef = hairColor.ID;
            outfit.FaceRef = face.ID;
            outfit.SkinColorRef = skinColor.ID;
            bought.AddRange(newBought.Select(e => e.ID));
            var money = new List<AvatarMoneyChangeBase>();
            if (heart > 0)
                money.Add(Heart(player, -heart));
            if (crystal > 0)
                money.Add(Crystal(player, -crystal));
            return new OutfitBeautyReplaceAck
            {
                Result = OutfitBeautyReplaceResult.Success,
                OutfitChangeList = new List<OutfitChangeBase> { new OutfitChangeBase { OutfitChangeBeauty = new OutfitChangeBeauty { HairRef = hair.ID, HairColorRef = hairColor.ID, FaceRef = face.ID, SkinColorRef = skinColor.ID } } },
                NewBoughtList = newBought.Select(e => e.ID).ToList(),
                MoneyChangeList = money,
            };
        });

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

        // A trade offered to a visitor: an item of the storage goes to a road shop slot, for that trader alone, at the
        // price of the trade item asked.
        On<RoadShopItemTradeSellReq>((player, req) =>
        {
            var shop = player.Town.RoadShop;
            var stuff = Tables.Stuff[req.StuffItemRef];
            var trader = PlayerOf(req.TraderId);
            if (shop == null || req.SlotNo < 1 || req.SlotNo > shop.Capacity || shop.RoadShopItemList.Any(i => i.SlotNo == req.SlotNo))
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.BadSlotNo };
            if (trader == null || trader == player)
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.BadTraderId };
            if (stuff == null)
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.BadStuffRef };
            if (Tables.Stuff[req.TradeItemRef] == null)
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.BadTradeItemRef };
            if (req.TradeItemCount <= 0)
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.BadTradeItemCount };
            bool silo = stuff.Type == QuavaRix.Blueprint.StuffType.Silo;
            int held = silo ? player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == req.StuffItemRef).Sum(i => i.SiloItemCount)
                : player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == req.StuffItemRef).Sum(i => i.BarnItemCount);
            if (req.Count <= 0 || held < req.Count)
                return new RoadShopItemTradeSellAck { Result = RoadShopResult.UnderflowStuff };
            var item = new RoadShopItem { SlotNo = req.SlotNo, StuffRef = req.StuffItemRef, Count = req.Count, TraderId = req.TraderId, TradeItemRef = req.TradeItemRef, TradeItemCount = req.TradeItemCount,
                SellingState = RoadShopItemState.Selling, AdvertState = RoadShopItemAdvertState.None, Nickname = trader.Nickname };
            shop.RoadShopItemList.Add(item);
            var ack = new RoadShopItemTradeSellAck
            {
                Result = RoadShopResult.Success,
                RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeItemAdd = new RoadShopChangeItemAdd { NewItem = item } } },
            };
            if (silo)
                ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, req.StuffItemRef, -req.Count) };
            else
                ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, req.StuffItemRef, -req.Count) };
            return ack;
        });

        // An item on sale is advertised, once the advert's cool time (ten minutes, as an advertised sale) is over.
        On<RoadShopItemAdvertReq>((player, req) =>
        {
            var shop = player.Town.RoadShop;
            var item = shop == null ? null : shop.RoadShopItemList.FirstOrDefault(i => i.SlotNo == req.SlotNo);
            if (item == null)
                return new RoadShopItemAdvertAck { Result = RoadShopResult.BadSlotNo };
            if (item.TraderId != 0)
                return new RoadShopItemAdvertAck { Result = RoadShopResult.CannotAdvertByTraderId };
            if (item.AdvertState == RoadShopItemAdvertState.Advert)
                return new RoadShopItemAdvertAck { Result = RoadShopResult.AlreadyAdvert };
            if (shop.CanAdvertAt > Now)
                return new RoadShopItemAdvertAck { Result = RoadShopResult.BadAdvertCoolTime };
            item.AdvertState = RoadShopItemAdvertState.Advert;
            shop.CanAdvertAt = Now.AddMinutes(10);
            return new RoadShopItemAdvertAck { Result = RoadShopResult.Ok, CanAdvertAt = shop.CanAdvertAt, AdvertState = item.AdvertState };
        });

        // The advert's cool time is skipped for the crystals of the tables.
        On<RoadShopAdvertCoolTimeSkipReq>((player, req) =>
        {
            int cost = int.Parse(Tables.Constant[QuavaRix.Blueprint.ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal].Value);
            if (player.Avatar.AvatarMoney.Crystal < cost)
                return new RoadShopAdvertCoolTimeSkipAck { Result = RoadShopResult.UnderflowCrystal };
            player.Town.RoadShop.CanAdvertAt = Now;
            return new RoadShopAdvertCoolTimeSkipAck { Result = RoadShopResult.Ok, CanAdvertAt = Now, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) } };
        });

        // The road shop's own jobs: a slot more for its crystals (the first price, then a step more for each slot above the
        // default), an item on sale taken back (its goods back to the storage, for the delete's crystals; a trade's for
        // nothing), a sold item's income or a trade's goods collected (the slot emptied), the notice changed.
        On<RoadShopCapacityIncreaseReq>((player, req) =>
        {
            var shop = player.Town.RoadShop;
            if (shop == null)
                return new RoadShopCapacityIncreaseAck { Result = RoadShopResult.BadTownId };
            if (shop.Capacity >= ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopCapacityMax))
                return new RoadShopCapacityIncreaseAck { Result = RoadShopResult.OverflowCapacityMax };
            int cost = ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopCapacityIncrementFirstCostCrystal)
                + (shop.Capacity - ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopCapacityDefault)) * ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopCapacityIncrementCostCrystal);
            if (player.Avatar.AvatarMoney.Crystal < cost)
                return new RoadShopCapacityIncreaseAck { Result = RoadShopResult.UnderflowCrystal };
            shop.Capacity++;
            return new RoadShopCapacityIncreaseAck { Result = RoadShopResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeCapacity = new RoadShopChangeCapacity { Capacity = shop.Capacity } } } };
        });
        On<RoadShopItemRemoveReq>((player, req) =>
        {
            var item = OwnRoadShopItem(player, req.SlotNo);
            if (item == null || item.TraderId != 0)
                return new RoadShopItemRemoveAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState == RoadShopItemState.SoldOut)
                return new RoadShopItemRemoveAck { Result = RoadShopResult.AlreadySoldOut };
            int cost = ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopItemDeleteCostCrystal);
            if (player.Avatar.AvatarMoney.Crystal < cost)
                return new RoadShopItemRemoveAck { Result = RoadShopResult.UnderflowCrystal };
            var ack = new RoadShopItemRemoveAck { Result = RoadShopResult.Ok, RoadShopChangeList = RoadShopItemRemoved(player, item),
                MoneyChangeList = cost > 0 ? new List<AvatarMoneyChangeBase> { Crystal(player, -cost) } : null };
            if (IsSilo(item.StuffRef)) ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, item.StuffRef, item.Count) };
            else ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, item.StuffRef, item.Count) };
            return ack;
        });
        On<RoadShopItemTradeRemoveReq>((player, req) =>
        {
            var item = OwnRoadShopItem(player, req.SlotNo);
            if (item == null || item.TraderId == 0)
                return new RoadShopItemTradeRemoveAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState == RoadShopItemState.SoldOut)
                return new RoadShopItemTradeRemoveAck { Result = RoadShopResult.AlreadySoldOut };
            var ack = new RoadShopItemTradeRemoveAck { Result = RoadShopResult.Ok, RoadShopChangeList = RoadShopItemRemoved(player, item) };
            if (IsSilo(item.StuffRef)) ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, item.StuffRef, item.Count) };
            else ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, item.StuffRef, item.Count) };
            return ack;
        });
        On<RoadShopItemIncomeCollectReq>((player, req) =>
        {
            var item = OwnRoadShopItem(player, req.SlotNo);
            if (item == null || item.TraderId != 0)
                return new RoadShopItemIncomeCollectAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState != RoadShopItemState.SoldOut)
                return new RoadShopItemIncomeCollectAck { Result = RoadShopResult.NotYetSoldOut };
            return new RoadShopItemIncomeCollectAck { Result = RoadShopResult.Ok, RoadShopChangeList = RoadShopItemRemoved(player, item),
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, item.Price) } };
        });
        On<RoadShopItemTradeCollectReq>((player, req) =>
        {
            var item = OwnRoadShopItem(player, req.SlotNo);
            if (item == null || item.TraderId == 0)
                return new RoadShopItemTradeCollectAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState != RoadShopItemState.SoldOut)
                return new RoadShopItemTradeCollectAck { Result = RoadShopResult.NotYetSoldOut };
            var ack = new RoadShopItemTradeCollectAck { Result = RoadShopResult.Ok, RoadShopChangeList = RoadShopItemRemoved(player, item) };
            if (IsSilo(item.TradeItemRef)) ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, item.TradeItemRef, item.TradeItemCount) };
            else ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, item.TradeItemRef, item.TradeItemCount) };
            return ack;
        });
        // The trader buys the trade offered to it in the town visited: its trade goods leave its storage for the offered
        // goods, and the slot is sold out to it.
        On<RoadShopItemTradeBuyReq>((player, req) =>
        {
            var owner = VisitedTown(player);
            var item = owner.Town.RoadShop == null ? null : owner.Town.RoadShop.RoadShopItemList.FirstOrDefault(i => i.SlotNo == req.SlotNo);
            if (owner == player || item == null || item.TraderId != player.AvatarId)
                return new RoadShopItemTradeBuyAck { Result = RoadShopResult.BadSlotNo };
            if (item.SellingState != RoadShopItemState.Selling)
                return new RoadShopItemTradeBuyAck { Result = RoadShopResult.AlreadySoldOut };
            bool paySilo = IsSilo(item.TradeItemRef);
            int held = paySilo ? player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == item.TradeItemRef).Sum(i => i.SiloItemCount)
                : player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == item.TradeItemRef).Sum(i => i.BarnItemCount);
            if (held < item.TradeItemCount)
                return new RoadShopItemTradeBuyAck { Result = RoadShopResult.UnderflowStuff };
            item.SellingState = RoadShopItemState.SoldOut;
            item.BuyerId = player.AvatarId;
            item.Nickname = player.Nickname;
            var silo = new List<SiloChangeBase>();
            var barn = new List<BarnChangeBase>();
            if (paySilo) silo.Add(Seed(player, item.TradeItemRef, -item.TradeItemCount)); else barn.Add(Stuff(player, item.TradeItemRef, -item.TradeItemCount));
            if (IsSilo(item.StuffRef)) silo.Add(Seed(player, item.StuffRef, item.Count)); else barn.Add(Stuff(player, item.StuffRef, item.Count));
            return new RoadShopItemTradeBuyAck
            {
                Result = RoadShopResult.Ok,
                RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeItemSellingState = new RoadShopChangeItemSellingState { SlotNo = item.SlotNo, SellingState = item.SellingState, BuyerId = item.BuyerId, Nickname = item.Nickname } } },
                SiloChangeList = silo,
                BarnChangeList = barn,
            };
        });
        On<RoadShopNoticeModifyReq>((player, req) =>
        {
            var shop = player.Town.RoadShop;
            if (shop == null)
                return new RoadShopNoticeModifyAck { Result = RoadShopResult.BadTownId };
            if (req.Notice == null || req.Notice.Length > ConstantOf(QuavaRix.Blueprint.ConstantType.RoadShopNoticeLengthMax))
                return new RoadShopNoticeModifyAck { Result = RoadShopResult.BadUnicodeLength };
            shop.Notice = req.Notice;
            return new RoadShopNoticeModifyAck { Result = RoadShopResult.Ok, RoadShopChangeList = new List<RoadShopChangeBase> { new RoadShopChangeBase { RoadShopChangeNotice = new RoadShopChangeNotice { Notice = shop.Notice } } } };
        });

        // The advert paper: the advertised items on sale in the other players' road shops.
        On<RoadShopAdvertPaperReq>((player, req) => new RoadShopAdvertPaperAck
        {
            Result = RoadShopResult.Ok,
            AdvertPaper = new RoadShopAdvertPaper
            {
                ExpireAt = Now.AddMinutes(10),
                ItemList = Players.Values.Where(p => p != player && p.Town.RoadShop != null)
                    .SelectMany(p => p.Town.RoadShop.RoadShopItemList.Where(i => i.AdvertState == RoadShopItemAdvertState.Advert && i.SellingState == RoadShopItemState.Selling)
                        .Select(i => new RoadShopAdvertPaperItem { TownId = p.TownId, SellerId = p.AvatarId, Nickname = p.Nickname, StuffRef = i.StuffRef, Count = i.Count, Price = i.Price }))
                    .ToList(),
            },
        });
    }
}
