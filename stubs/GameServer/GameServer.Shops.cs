// Stand-in for the game's servers: the answers of gacha, bingo and random boxes, the wardrobe and profile, the shops,
// ads and coupons. Each answer carries the change the request asks for, from the request, the shipped tables (rows of
// tools/blueprintdata/Seed.Shops.cs) and the player's state, which it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public partial class GameServer
{
    /// <summary>The lowest-numbered ticket row of a type.</summary>
    int TicketOf(Blueprint.TicketType type)
    {
        return Tables.Ticket.Records.Values.Where(t => t.Type == type).Select(t => t.ID).DefaultIfEmpty().Min();
    }

    partial void RegisterShops()
    {
        startingState.Add(p =>
        {
            FillLists(p.Avatar);
            // The profile shows the specialty maker's hands.
            if (p.Avatar.HandInfo == null)
                p.Avatar.HandInfo = new AvatarSpecialtyMakerHandInfo { HandCount = 3, LastUpdateAt = Now };
            // Tickets of the gacha (three), of each random box (one) and of the theme shop (one).
            p.Avatar.TicketList.Add(new TicketItem { TicketRef = TicketOf(Blueprint.TicketType.Gacha), Count = 3 });
            foreach (var box in Tables.RandomBox.Records.Values)
                p.Avatar.TicketList.Add(new TicketItem { TicketRef = box.TicketID, Count = 1 });
            p.Avatar.TicketList.Add(new TicketItem { TicketRef = TicketOf(Blueprint.TicketType.ThemeShop), Count = 1 });
            // The store's packs (each Money row, bought through its Payment row) and the chance shop's offers, priced: the
            // first for crystals, the others through the store. An offer opens when the client asks (ChanceShopOpenReq).
            foreach (var money in Tables.Money.Records.Values)
                p.Avatar.SaleItemList.Add(new SaleItem { ID = money.ID, Category = Blueprint.SaleItemCategory.Money, Payment = money.ID });
            // The coupon is offered in both markets (the settings show its entry only where the market's option is on).
            if (p.Avatar.MarketOptionList == null)
                p.Avatar.MarketOptionList = new List<MarketOption>();
            foreach (var market in new[] { MarketType.GooglePlayStore, MarketType.AppleAppStore })
                p.Avatar.MarketOptionList.Add(new MarketOption { MarketType = market, OptionType = MarketOptionType.Coupon, Active = true });
            foreach (var chance in Tables.ChanceShop.Records.Values.OrderBy(c => c.ChanceShopID))
            {
                bool first = chance.ChanceShopID == Tables.ChanceShop.Records.Keys.Min();
                p.Avatar.SaleItemList.Add(new SaleItem { ID = chance.ChanceShopID, Category = Blueprint.SaleItemCategory.ChanceShop, CostCrystal = first ? 5 : 0, Payment = first ? 0 : chance.ChanceShopID });
            }
            // The level chance shop's offers (by their level), through the store.
            foreach (var level in Tables.LevelChanceShop.Records.Keys)
                p.Avatar.SaleItemList.Add(new SaleItem { ID = level, Category = Blueprint.SaleItemCategory.LevelChanceShop, Payment = level });
            // A name plate in the town (the first NamePlate artifact row).
            var plate = Tables.Artifact.Records.Values.Where(a => a.Type == Blueprint.ArtifactType.NamePlate).OrderBy(a => a.ID).FirstOrDefault();
            if (plate != null)
                p.Town.NamePlateList = new List<NamePlate> { new NamePlate { NamePlateNo = 1, ArtifactRef = plate.ID, Pos = new GrPos { X = 56, Y = 64 }, Direction = Blueprint.Direction.South, Text = "" } };
            // The wardrobe's clothes, in their bags.
            // The wardrobe's clothes (the Equipment rows 10100-10199 of the player's gender), in the bag of their socket (the
            // ClothBag row numbered as its type).
            foreach (Blueprint.ClothBagType type in new[] { Blueprint.ClothBagType.HeadAcc, Blueprint.ClothBagType.BodyAcc, Blueprint.ClothBagType.Body })
                if (Tables.ClothBag[(int)type] != null)
                    p.Avatar.ClothBagList.Add(new ClothBag { ClothBagRef = (int)type, ClothBagType = type, ItemList = Tables.Equipment.Records.Values
                        .Where(e => e.Socket == SocketOf(type) && e.ID >= 10100 && e.ID < 10200 && (e.Gender == p.Gender || e.Gender == Blueprint.Gender.Both))
                        .Select(e => new ClothBagItem { EquipmentRef = e.ID, ItemCount = 1 }).ToList() });
            // The clothes ever had (each kept in a bag), of which the cloth collections count the pieces. (No collection is
            // rewarded yet: the avatar's ClothCollection stays unset, as the client reads a sent one's list unchecked.)
            if (p.Avatar.ClothRecord == null)
                p.Avatar.ClothRecord = new ClothRecord { ClothList = new List<int>() };
            p.Avatar.ClothRecord.ClothList.AddRange(p.Avatar.ClothBagList.SelectMany(b => b.ItemList).Select(i => i.EquipmentRef));
        });

        // Gacha: a board of twelve closed boxes, coins and tickets by turns; a pick opens the next closed box.
        On<GachaRenewReq>((p, req) =>
        {
            var gacha = new Gacha { PickCount = 0, ExpireAt = Now.AddDays(1), BoxList = new List<GachaBox>() };
            for (short no = 1; no <= 12; no++)
                gacha.BoxList.Add(no % 2 == 1
                    ? new GachaBox { BoxNo = no, BoxState = GachaBoxState.Closed, ItemType = Blueprint.GachaItemType.Coin, ItemCount = (short)(50 * no), DisplayGrade = 1 }
                    : new GachaBox { BoxNo = no, BoxState = GachaBoxState.Closed, ItemType = Blueprint.GachaItemType.Ticket, ItemRef = TicketOf(Blueprint.TicketType.RandomBox), ItemCount = 1, DisplayGrade = 2 });
            p.Avatar.Gacha = gacha;
            return new GachaRenewAck { Result = GachaResult.Success, GachaChangeList = new List<GachaChangeBase> { new GachaChangeBase { GachaChangeRenew = new GachaChangeRenew { NewGacha = gacha } } } };
        });
        On<GachaPickReq>((p, req) =>
        {
            var gacha = p.Avatar.Gacha;
            var cost = gacha == null ? null : Tables.GachaCost[gacha.PickCount + 1];
            int gachaTicket = TicketOf(Blueprint.TicketType.Gacha);
            if (cost == null || TicketCount(p, gachaTicket) < cost.TicketCount)
                return new GachaPickAck { Result = GachaResult.BadGachaCostData };
            var box = gacha.BoxList.First(b => b.BoxState == GachaBoxState.Closed);
            box.BoxState = GachaBoxState.Opened;
            gacha.PickCount++;
            var ack = new GachaPickAck { Result = GachaResult.Success, BoxNo = box.BoxNo, BoxState = box.BoxState, PickCount = gacha.PickCount, TicketChangeList = new List<TicketChangeBase> { Ticket(p, gachaTicket, -cost.TicketCount) } };
            if (box.ItemType == Blueprint.GachaItemType.Coin)
                ack.MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, box.ItemCount) };
            else
                ack.TicketChangeList.Add(Ticket(p, box.ItemRef, box.ItemCount));
            return ack;
        });

        // Bingo: a board of nine boxes whose first row is done; a collected box pays its coin, a row of collected boxes
        // makes its line ready, a collected line pays its reward.
        On<BingoOpenReq>((p, req) =>
        {
            var bingo = new Bingo { ExpireAt = Now.AddDays(1), BoxList = new List<BingoBox>(), LineList = new List<BingoLine>() };
            for (short no = 1; no <= 9; no++)
                bingo.BoxList.Add(new BingoBox { BoxNo = no, Action = Blueprint.BingoAction.FarmCropCollect, GoalValue = 5, Value = no <= 3 ? 5 : 0, BoxState = no <= 3 ? BingoBoxState.Closed : BingoBoxState.Opened, RewardCoin = 10 * no, RewardExp = 5 });
            for (short line = 1; line <= 8; line++)
                bingo.LineList.Add(new BingoLine { LineNo = line, LineState = BingoBoxState.Opened, RewardType = Blueprint.BingoLineRewardType.Coin, RewardCountOrID = 100 * line });
            p.Avatar.Bingo = bingo;
            return new BingoOpenAck { Result = BingoResult.Success, BingoChangeList = new List<BingoChangeBase> { new BingoChangeBase { BingoChangeAdd = new BingoChangeAdd { NewBingo = bingo } } } };
        });
        On<BingoBoxCollectReq>((p, req) =>
        {
            var box = p.Avatar.Bingo?.BoxList.FirstOrDefault(b => b.BoxNo == req.BoxNo);
            if (box == null || box.BoxState != BingoBoxState.Closed)
                return new BingoBoxCollectAck { Result = (BingoResult)1 };
            box.BoxState = BingoBoxState.Rewarded;
            var changes = new List<BingoChangeBase> { new BingoChangeBase { BingoChangeBoxState = new BingoChangeBoxState { BoxNo = box.BoxNo, Value = box.Value, BoxState = box.BoxState } } };
            // Line 1 is the first row: ready once its three boxes are collected.
            var line = p.Avatar.Bingo.LineList.First(l => l.LineNo == 1);
            if (line.LineState == BingoBoxState.Opened && p.Avatar.Bingo.BoxList.Where(b => b.BoxNo <= 3).All(b => b.BoxState == BingoBoxState.Rewarded))
            {
                line.LineState = BingoBoxState.Closed;
                changes.Add(new BingoChangeBase { BingoChangeLineState = new BingoChangeLineState { LineNo = line.LineNo, LineState = line.LineState } });
            }
            return new BingoBoxCollectAck { Result = BingoResult.Success, BingoChangeList = changes, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, box.RewardCoin) } };
        });
        On<BingoLineCollectReq>((p, req) =>
        {
            var line = p.Avatar.Bingo?.LineList.FirstOrDefault(l => l.LineNo == req.LineNo);
            if (line == null || line.LineState != BingoBoxState.Closed)
                return new BingoLineCollectAck { Result = (BingoResult)1 };
            line.LineState = BingoBoxState.Rewarded;
            return new BingoLineCollectAck { Result = BingoResult.Success,
                BingoChangeList = new List<BingoChangeBase> { new BingoChangeBase { BingoChangeLineState = new BingoChangeLineState { LineNo = line.LineNo, LineState = line.LineState } } },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, line.RewardCountOrID) } };
        });

        // Random box: opening takes the box's ticket and starts the box, ready when its row's cool time (minutes) is up, or
        // at once for the crystals of the time-cost rows (RandomBoxTime); collecting pays its coin.
        On<RandomBoxOpenReq>((p, req) =>
        {
            var row = Tables.RandomBox[req.RandomBoxRef];
            if (p.Avatar.RandomBox != null && p.Avatar.RandomBox.State == RandomBoxState.Opened || row == null || TicketCount(p, row.TicketID) < 1)
                return new RandomBoxOpenAck { Result = RandomBoxResult.BadRandomBoxState };
            p.Avatar.RandomBox = new RandomBox { RandomBoxRef = req.RandomBoxRef, State = RandomBoxState.Opened, ExpireAt = Now.AddMinutes(row.CoolTime) };
            return new RandomBoxOpenAck { Result = RandomBoxResult.Success, TicketChangeList = new List<TicketChangeBase> { Ticket(p, row.TicketID, -1) },
                RandomBoxChangeList = new List<RandomBoxChangeBase> { RandomBoxChange(p.Avatar.RandomBox) } };
        });
        On<RandomBoxRewardCollectReq>((p, req) =>
        {
            var box = p.Avatar.RandomBox;
            if (box == null || box.State != RandomBoxState.Opened || box.ExpireAt > Now)
                return new RandomBoxRewardCollectAck { Result = RandomBoxResult.BadRandomBoxState };
            box.State = RandomBoxState.Closed;
            // The box pays coins as many as its cool time's minutes, ten each.
            int coin = Tables.RandomBox[box.RandomBoxRef].CoolTime * 10;
            return new RandomBoxRewardCollectAck { Result = RandomBoxResult.Success, RandomBoxChangeList = new List<RandomBoxChangeBase> { RandomBoxChange(box) },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, coin) }, RandomBoxReward = new RandomBoxReward { Coin = new List<int> { coin } } };
        });

        On<RandomBoxCoolTimeSkipReq>((p, req) =>
        {
            var box = p.Avatar.RandomBox;
            if (box == null || box.State != RandomBoxState.Opened || box.ExpireAt <= Now)
                return new RandomBoxCoolTimeSkipAck { Result = RandomBoxResult.BadRandomBoxState };
            int cost = SkipCost(box.ExpireAt, r => r.RandomBoxTime);
            if (cost > p.Avatar.AvatarMoney.Crystal)
                return new RandomBoxCoolTimeSkipAck { Result = RandomBoxResult.UnderflowCrystal };
            box.ExpireAt = Now;
            return new RandomBoxCoolTimeSkipAck { Result = RandomBoxResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -cost) },
                RandomBoxChangeList = new List<RandomBoxChangeBase> { RandomBoxChange(box) } };
        });

        // The shops: a ticket pack or a chance shop offer for its crystals (an artifact is answered with the places).
        On<TicketShopItemBuyReq>((p, req) =>
        {
            var item = Tables.TicketShopItem[req.ItemRef];
            if (item == null || item.Ticket == null)
                return new TicketShopItemBuyAck { Result = TicketShopItemResult.BadShopItemRef };
            if (p.Avatar.AvatarMoney.Crystal < item.CostCrystal)
                return new TicketShopItemBuyAck { Result = TicketShopItemResult.BadCost };
            return new TicketShopItemBuyAck { Result = TicketShopItemResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -item.CostCrystal) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(p, item.Ticket.ItemRef, item.Ticket.Count) } };
        });
        // The chance shop: an offer opened for a day (one at a time); bought, it gives its goods as its text tells (a barn
        // offer twenty barn spaces, the others a thousand coins) and ends (collected: its time set to now).
        On<ChanceShopOpenReq>((p, req) =>
        {
            if (Tables.ChanceShop[req.SaleItemRef] == null)
                return new ChanceShopOpenAck { Result = ChanceShopResult.AlreadyExpired };
            if (p.Avatar.AvatarChanceShopList.Any(c => c.ExpireAt > Now))
                return new ChanceShopOpenAck { Result = ChanceShopResult.AlreadyOpenOtherChanceShop };
            var open = new AvatarChanceShop { SaleItemRef = req.SaleItemRef, ExpireAt = Now.AddDays(1) };
            p.Avatar.AvatarChanceShopList.Add(open);
            return new ChanceShopOpenAck { Result = ChanceShopResult.Success, ChanceShopChangeList = new List<ChanceShopChangeBase> { new ChanceShopChangeBase {
                ChanceShopChangeAdd = new ChanceShopChangeAdd { SaleItemRef = open.SaleItemRef, ExpireAt = open.ExpireAt } } } };
        });
        On<ChanceShopBuyReq>((p, req) =>
        {
            // The offer's price is its sale item's.
            var open = p.Avatar.AvatarChanceShopList.FirstOrDefault(c => c.SaleItemRef == req.SaleItemRef);
            var sale = p.Avatar.SaleItemList.FirstOrDefault(c => c.ID == req.SaleItemRef && c.Category == Blueprint.SaleItemCategory.ChanceShop);
            var chance = Tables.ChanceShop[req.SaleItemRef];
            if (open == null || sale == null || chance == null)
                return new ChanceShopBuyAck { Result = ChanceShopResult.AlreadyExpired };
            if (sale.Payment > 0 || p.Avatar.AvatarMoney.Crystal < sale.CostCrystal)
                return new ChanceShopBuyAck { Result = ChanceShopResult.AlreadyBuyChanceShop };
            if (open.ExpireAt <= Now)
                return new ChanceShopBuyAck { Result = ChanceShopResult.AlreadyBuyChanceShop };
            open.ExpireAt = Now;
            var ack = new ChanceShopBuyAck { Result = ChanceShopResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -sale.CostCrystal) },
                ChanceShopChangeList = new List<ChanceShopChangeBase> { new ChanceShopChangeBase { ChanceShopChangeCollect = new ChanceShopChangeCollect { SaleItemRef = req.SaleItemRef, ExpireAt = open.ExpireAt } } } };
            if (chance.Action == Blueprint.ChanceShopAction.BarnCapacityIncrease)
            {
                p.Avatar.Barn.BarnCapacity += 20;
                ack.BarnChangeList = new List<BarnChangeBase> { new BarnChangeBase { BarnChangeCapacity = new BarnChangeCapacity { BarnCapacity = p.Avatar.Barn.BarnCapacity } } };
            }
            else
                ack.MoneyChangeList.Add(Coin(p, 1000));
            return ack;
        });

        // Ads: an ad watched gives the advert's crystals, none shown its fail reward (hearts), a letter thrown away nothing;
        // each keeps the advert's time (no cool time to wait out).
        On<AdvertRewardCollectReq>((p, req) =>
        {
            var advert = Tables.Advert[req.AdvertRef];
            if (advert == null)
                return new AdvertRewardCollectAck { Result = (AdvertResult)1 };
            return new AdvertRewardCollectAck { Result = AdvertResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, advert.Crystal) },
                AdvertChangeList = new List<AdvertChangeBase> { AdvertSeen(p, advert.ID) } };
        });
        On<AdvertFailRewardCollectReq>((p, req) =>
        {
            var advert = Tables.Advert[req.AdvertRef];
            if (advert == null)
                return new AdvertFailRewardCollectAck { Result = (AdvertResult)1 };
            return new AdvertFailRewardCollectAck { Result = AdvertResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Heart(p, advert.Heart) },
                AdvertChangeList = new List<AdvertChangeBase> { AdvertSeen(p, advert.ID) } };
        });
        On<AdvertAbandonReq>((p, req) =>
        {
            if (Tables.Advert[req.AdvertRef] == null)
                return new AdvertAbandonAck { Result = (AdvertResult)1 };
            return new AdvertAbandonAck { Result = AdvertResult.Success, AdvertChangeList = new List<AdvertChangeBase> { AdvertSeen(p, req.AdvertRef) } };
        });

        // A coupon's code: a mail holding its coins.
        On<CouponRewardCollectReq>((p, req) =>
        {
            if (string.IsNullOrEmpty(req.Code))
                return new CouponRewardCollectAck { Result = CouponResult.BadCode };
            var mail = new Mail { MailNo = ++nextMailNo, Message = req.Code, Coin = 100, ExpireAt = Now.AddDays(7) };
            if (p.Avatar.MailList == null)
                p.Avatar.MailList = new List<Mail>();
            p.Avatar.MailList.Add(mail);
            return new CouponRewardCollectAck { Result = CouponResult.Success, MailChangeList = new List<MailChangeBase> { new MailChangeBase { MailChangeAdd = new MailChangeAdd { NewMail = mail } } } };
        });

        // The wardrobe: an item worn in its socket, a socket emptied, the avatar's origin (gender, hair, face, colours) replaced.
        On<OutfitAddReq>((p, req) =>
        {
            var equipment = Tables.Equipment[req.EquipmentRef];
            if (equipment == null)
                return new OutfitAddAck { Result = (Result)1 };
            Wear(p.Avatar.Outfit, equipment.Socket, req.EquipmentRef);
            return new OutfitAddAck { Result = Result.Success, OutfitChangeList = new List<OutfitChangeBase> { Basic(p.Avatar.Outfit) } };
        });
        On<OutfitRemoveReq>((p, req) =>
        {
            Wear(p.Avatar.Outfit, req.Socket, 0);
            return new OutfitRemoveAck { Result = Result.Success, OutfitChangeList = new List<OutfitChangeBase> { Basic(p.Avatar.Outfit) } };
        });
        On<OutfitOriginReplaceReq>((p, req) => new OutfitOriginReplaceAck { Result = OutfitResult.Success, OutfitOriginReplaced = true,
            OutfitChangeList = ReplaceOrigin(p, req.Gender, req.HairRef, req.FaceRef, req.HairColorRef, req.SkinColorRef) });
        // Once replaced, the origin is replaced again for the crystals of the constant OutfitOriginReplaceCostCrystal.
        On<OutfitOriginReplaceReq2>((p, req) =>
        {
            int cost = int.Parse(Tables.Constant[Blueprint.ConstantType.OutfitOriginReplaceCostCrystal].Value);
            if (p.Avatar.AvatarMoney.Crystal < cost)
                return new OutfitOriginReplaceAck2 { Result = (OutfitResult)1 };
            return new OutfitOriginReplaceAck2 { Result = OutfitResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -cost) },
                OutfitChangeList = ReplaceOrigin(p, req.Gender, req.HairRef, req.FaceRef, req.HairColorRef, req.SkinColorRef) };
        });

        // A cloth collection whose pieces the player has all had pays its crystals, once.
        On<ClothCollectionRewardCollectReq>((p, req) =>
        {
            var row = Tables.ClothCollection[req.CollectionRef];
            var pieces = row == null ? null : new[] { row.Item1, row.Item2, row.Item3, row.Item4, row.Item5, row.Item6, row.Item7, row.Item8, row.Item9, row.Item10, row.Item11, row.Item12 };
            if (row == null || p.Avatar.ClothCollection?.RewardedList?.Contains(row.ID) == true || pieces.Any(e => e != 0 && !p.Avatar.ClothRecord.ClothList.Contains(e)))
                return new ClothCollectionRewardCollectAck { Result = (ClothCollectionRewardCollectResult)1 };
            p.Avatar.ClothCollection = p.Avatar.ClothCollection ?? new QuavaRix.ClothCollection();
            p.Avatar.ClothCollection.RewardedList = p.Avatar.ClothCollection.RewardedList ?? new List<int>();
            p.Avatar.ClothCollection.RewardedList.Add(row.ID);
            return new ClothCollectionRewardCollectAck { Result = ClothCollectionRewardCollectResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, row.RewardCrystal) },
                ClothCollectionChangeList = new List<ClothCollectionChangeBase> { new ClothCollectionChangeBase { ClothCollectionChangeRewarded = new ClothCollectionChangeRewarded { CollectionRef = row.ID } } } };
        });

        // The profile: nickname (a change counted), greeting, town name, a name plate's text.
        On<AvatarNicknameChangeReq>((p, req) =>
        {
            if (string.IsNullOrEmpty(req.NewNickname))
                return new AvatarNicknameChangeAck { Result = NicknameResult.BadNickname };
            p.Nickname = p.Avatar.Nickname = p.Town.Resident.Nickname = req.NewNickname;
            p.Avatar.NicknameChangeCount++;
            return new AvatarNicknameChangeAck { Result = NicknameResult.Success, NicknameChangeList = new List<AvatarNicknameChangeBase> { new AvatarNicknameChangeBase {
                AvatarNicknameChangeCount = new AvatarNicknameChangeCount { NewNicknameChangeCount = p.Avatar.NicknameChangeCount } } } };
        });
        On<AvatarGreetingChangeReq>((p, req) =>
        {
            p.Avatar.Greeting = p.Town.Resident.Greeting = req.NewGreeting;
            return new AvatarGreetingChangeAck { Result = AvatarGreetingChangeResult.Success };
        });
        On<TownNameChangeReq>((p, req) =>
        {
            if (string.IsNullOrEmpty(req.TownName))
                return new TownNameChangeAck { Result = (TownResult)1 };
            p.Town.TownName = req.TownName;
            return new TownNameChangeAck { Result = TownResult.Success };
        });
        On<NamePlateTextChangeReq>((p, req) =>
        {
            var plate = p.Town.NamePlateList?.FirstOrDefault(n => n.NamePlateNo == req.NamePlateNo);
            if (plate == null)
                return new NamePlateTextChangeAck { Result = (Result)1 };
            plate.Text = req.Text;
            return new NamePlateTextChangeAck { Result = Result.Success, NamePlateChangeList = new List<NamePlateChangeBase> { new NamePlateChangeBase {
                NamePlateChangeText = new NamePlateChangeText { NamePlateNo = plate.NamePlateNo, Text = plate.Text } } } };
        });

        // The theme shop's pick: one of the theme's two picks, for its tickets; it draws its RewardQty sets from the pick's
        // group (ExtraGroup's between its least and most), each by its Ratio, and gives each set's item, between its least
        // and most.
        On<ThemeShopBuyReq>((p, req) =>
        {
            var theme = Tables.ThemeShop[req.ThemeShopRef];
            var pick = Tables.ThemeShopPick[req.ThemeShopPickRef];
            if (theme == null || pick == null || (theme.Pick1 != pick.ID && theme.Pick2 != pick.ID))
                return new ThemeShopBuyAck { Result = ThemeShopResult.BadThemeShopPickRef };
            if (Tables.Ticket[pick.CostTicketID] == null)
                return new ThemeShopBuyAck { Result = ThemeShopResult.BadCostTicket };
            if (TicketCount(p, pick.CostTicketID) < pick.CostTicketQty)
                return new ThemeShopBuyAck { Result = ThemeShopResult.UnderflowTicket };
            int extra = pick.ExtraGroup != 0 ? themeRandom.Next(pick.ExtraGroupQtyMin, pick.ExtraGroupQtyMax + 1) : 0;
            var drawn = Draw(pick.Group, pick.RewardQty - extra).Concat(Draw(pick.ExtraGroup, extra)).ToList();
            if (drawn.Count == 0)
                return new ThemeShopBuyAck { Result = ThemeShopResult.BadReward };
            var ack = new ThemeShopBuyAck { Result = ThemeShopResult.Success, PickedSetItemRefList = drawn.Select(d => d.ID).ToList(),
                TicketChangeList = new List<TicketChangeBase> { Ticket(p, pick.CostTicketID, -pick.CostTicketQty) },
                ArtifactChangeList = new List<ArtifactChangeBase>(), SpecialtyChangeList = new List<SpecialtyChangeBase>() };
            foreach (var set in drawn)
            {
                int qty = themeRandom.Next(set.RewardQtyMin, Math.Max(set.RewardQtyMin, set.RewardQtyMax) + 1);
                if (set.RewardType == Blueprint.ThemeShopItemType.Artifact) ack.ArtifactChangeList.Add(Artifact(p, set.RewardID, qty));
                else if (set.RewardType == Blueprint.ThemeShopItemType.Specialty) ack.SpecialtyChangeList.Add(SpecialtyCount(p, set.RewardID, qty));
                else ack.TicketChangeList.Add(Ticket(p, set.RewardID, qty));
            }
            return ack;
        });
        // The exchange: the row's pieces (ItemQty unused of ItemID) become one of its RewardItemID, of the row's type.
        On<ThemeShopExchangeReq>((p, req) =>
        {
            var row = Tables.ThemeShopExchange[req.ThemeShopExchangeRef];
            if (row == null)
                return new ThemeShopExchangeAck { Result = ThemeShopResult.BadExchangeRef };
            bool artifact = row.Type == Blueprint.ThemeShopItemType.Artifact;
            if (!artifact && row.Type != Blueprint.ThemeShopItemType.Specialty)
                return new ThemeShopExchangeAck { Result = ThemeShopResult.BadItemRef };
            if (artifact ? Tables.Artifact[row.RewardItemID] == null : Tables.Specialty[row.RewardItemID] == null)
                return new ThemeShopExchangeAck { Result = ThemeShopResult.BadRewardRef };
            int held = artifact ? p.Avatar.Artifact.ArtifactItemList.Where(i => i.ArtifactRef == row.ItemID).Sum(i => i.ItemCount)
                : p.Avatar.SpecialtyItemList.Where(i => i.SpecialtyRef == row.ItemID).Sum(i => i.ItemCount);
            if (held < row.ItemQty)
                return new ThemeShopExchangeAck { Result = ThemeShopResult.UnderflowItem };
            if (artifact)
                return new ThemeShopExchangeAck { Result = ThemeShopResult.Success, ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(p, row.ItemID, -row.ItemQty), Artifact(p, row.RewardItemID, 1) } };
            return new ThemeShopExchangeAck { Result = ThemeShopResult.Success, SpecialtyChangeList = new List<SpecialtyChangeBase> { SpecialtyCount(p, row.ItemID, -row.ItemQty), SpecialtyCount(p, row.RewardItemID, 1) } };
        });

        // A furniture collection whose pieces were all had (the avatar's furniture record) is rewarded once, with its crystals.
        On<FurnitureCollectionRewardCollectReq>((p, req) =>
        {
            var row = Tables.FurnitureCollection[req.CollectionRef];
            if (row == null)
                return new FurnitureCollectionRewardCollectAck { Result = FurnitureCollectionResult.BadCollectionRef };
            var collection = p.Avatar.FurnitureCollection ?? (p.Avatar.FurnitureCollection = new FurnitureCollection());
            if (collection.RewardedList == null)
                collection.RewardedList = new List<int>();
            if (collection.RewardedList.Contains(row.ID))
                return new FurnitureCollectionRewardCollectAck { Result = FurnitureCollectionResult.AlreadyClosed };
            var had = p.Avatar.FurnitureRecord?.FurnitureList ?? new List<int>();
            var pieces = new[] { row.Item1, row.Item2, row.Item3, row.Item4, row.Item5, row.Item6, row.Item7, row.Item8, row.Item9, row.Item10, row.Item11, row.Item12 }.Where(i => i != 0);
            if (!pieces.All(had.Contains))
                return new FurnitureCollectionRewardCollectAck { Result = FurnitureCollectionResult.NotCollectedAll };
            collection.RewardedList.Add(row.ID);
            return new FurnitureCollectionRewardCollectAck { Result = FurnitureCollectionResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, row.RewardCrystal) },
                FurnitureCollectionChangeList = new List<FurnitureCollectionChangeBase> { new FurnitureCollectionChangeBase { FurnitureCollectionChangeRewarded = new FurnitureCollectionChangeRewarded { CollectionRef = row.ID } } } };
        });

        // A store purchase's collect: the stand-in can't verify a store's receipt, so every one is refused as unverified
        // (the client keeps the purchase unconsumed and says the payment failed).
        On<SaleItemPaymentCollectReq>((p, req) => new SaleItemPaymentCollectAck { Result = SaleItemPaymentResult.VerificationError });

        // The closet's cabinet: a piece of clothing put in from its bag, or taken back into its bag while the bag holds
        // fewer pieces than its ClothBag row's capacity.
        On<ClothCabinetItemAddReq>((p, req) =>
        {
            var bag = p.Avatar.ClothBagList.Find(b => b.ItemList != null && b.ItemList.Exists(i => i.EquipmentRef == req.EquipmentRef && i.ItemCount > 0));
            if (bag == null)
                return new ClothCabinetItemAddAck { Result = (ClothCabinetResult)1 };
            return new ClothCabinetItemAddAck { Result = ClothCabinetResult.Success, ClothBagChangeList = new List<ClothBagChangeBase> { BagItem(bag, req.EquipmentRef, -1) },
                ClothCabinetChangeList = new List<ClothCabinetChangeBase> { CabinetItem(p, req.EquipmentRef, 1) } };
        });
        On<ClothCabinetItemRemoveReq>((p, req) =>
        {
            var equipment = Tables.Equipment[req.EquipmentRef];
            var bag = equipment == null ? null : p.Avatar.ClothBagList.Find(b => SocketOf(b.ClothBagType) == equipment.Socket);
            bool kept = p.Avatar.ClothCabinetItemList?.Exists(i => i.EquipmentRef == req.EquipmentRef) ?? false;
            if (bag == null || !kept || (bag.ItemList?.Sum(i => i.ItemCount) ?? 0) >= Tables.ClothBag[bag.ClothBagRef].Capacity)
                return new ClothCabinetItemRemoveAck { Result = (ClothCabinetResult)1 };
            return new ClothCabinetItemRemoveAck { Result = ClothCabinetResult.Success, ClothBagChangeList = new List<ClothBagChangeBase> { BagItem(bag, req.EquipmentRef, 1) },
                ClothCabinetChangeList = new List<ClothCabinetChangeBase> { CabinetItem(p, req.EquipmentRef, -1) } };
        });
    }

    static ClothBagChangeBase BagItem(ClothBag bag, int equipmentRef, int delta)
    {
        bag.ItemList ??= new List<ClothBagItem>();
        var item = bag.ItemList.Find(i => i.EquipmentRef == equipmentRef);
        if (item == null)
            bag.ItemList.Add(item = new ClothBagItem { EquipmentRef = equipmentRef });
        item.ItemCount = (short)(item.ItemCount + delta);
        if (item.ItemCount == 0)
            bag.ItemList.Remove(item);
        return new ClothBagChangeBase { ClothBagChangeItemCount = new ClothBagChangeItemCount { ClothBagType = bag.ClothBagType, EquipmentRef = equipmentRef, NewItemCount = item.ItemCount } };
    }

    static ClothCabinetChangeBase CabinetItem(Player p, int equipmentRef, int delta)
    {
        var list = p.Avatar.ClothCabinetItemList ??= new List<ClothCabinetItem>();
        var item = list.Find(i => i.EquipmentRef == equipmentRef);
        if (item == null)
            list.Add(item = new ClothCabinetItem { EquipmentRef = equipmentRef });
        item.ItemCount = (short)(item.ItemCount + delta);
        if (item.ItemCount == 0)
            list.Remove(item);
        return new ClothCabinetChangeBase { ClothCabinetChangeItemCount = new ClothCabinetChangeItemCount { EquipmentRef = equipmentRef, NewItemCount = item.ItemCount } };
    }

    static List<OutfitChangeBase> ReplaceOrigin(Player p, Blueprint.Gender gender, int hairRef, int faceRef, int hairColorRef, int skinColorRef)
    {
        var o = p.Avatar.Outfit;
        p.Gender = p.Avatar.Gender = p.Town.Resident.Gender = gender;
        o.HairRef = hairRef; o.FaceRef = faceRef; o.HairColorRef = hairColorRef; o.SkinColorRef = skinColorRef;
        p.Avatar.OutfitOriginReplaced = true;
        return new List<OutfitChangeBase> { new OutfitChangeBase { OutfitChangeOrigin = new OutfitChangeOrigin {
            Gender = gender, HairRef = hairRef, FaceRef = faceRef, HairColorRef = hairColorRef, SkinColorRef = skinColorRef } } };
    }

    static void Wear(AvatarOutfit outfit, Blueprint.Socket socket, int equipmentRef)
    {
        if (socket == Blueprint.Socket.Body) outfit.BodyRef = equipmentRef;
        else if (socket == Blueprint.Socket.HeadAcc) outfit.HeadAccRef = equipmentRef;
        else if (socket == Blueprint.Socket.BodyAcc) outfit.BodyAccRef = equipmentRef;
    }

    static OutfitChangeBase Basic(AvatarOutfit outfit)
    {
        return new OutfitChangeBase { OutfitChangeBasic = new OutfitChangeBasic { BodyRef = outfit.BodyRef, HeadAccRef = outfit.HeadAccRef, BodyAccRef = outfit.BodyAccRef } };
    }

    /// <summary>The advert's time kept in the avatar's adverts (added the first time), as its change.</summary>
    AdvertChangeBase AdvertSeen(Player p, int advertRef)
    {
        var advert = p.Avatar.AdvertList.FirstOrDefault(a => a.AdvertRef == advertRef);
        if (advert == null)
            p.Avatar.AdvertList.Add(advert = new Advert { AdvertRef = advertRef });
        advert.WillAdvertRewardAt = Now;
        return new AdvertChangeBase { AdvertChangeState = new AdvertChangeState { AdvertRef = advertRef, WillAdvertRewardAt = advert.WillAdvertRewardAt } };
    }

    readonly Random themeRandom = new Random();

    /// <summary>Count sets of a theme pick's group, each drawn by its Ratio.</summary>
    List<Blueprint.ThemeShopPickSet> Draw(int group, int count)
    {
        var sets = Tables.ThemeShopPickSet.Records.Values.Where(s => s.Group == group && s.Ratio > 0).OrderBy(s => s.ID).ToList();
        var drawn = new List<Blueprint.ThemeShopPickSet>();
        for (int i = 0; i < count && sets.Count > 0; i++)
        {
            int roll = themeRandom.Next(sets.Sum(s => s.Ratio));
            drawn.Add(sets.First(s => (roll -= s.Ratio) < 0));
        }
        return drawn;
    }

    /// <summary>A specialty's unused count, by delta, as its change.</summary>
    static SpecialtyChangeBase SpecialtyCount(Player p, int specialtyRef, int delta)
    {
        var list = p.Avatar.SpecialtyItemList;
        var item = list.FirstOrDefault(i => i.SpecialtyRef == specialtyRef);
        if (item == null)
            list.Add(item = new SpecialtyItem { SpecialtyRef = specialtyRef });
        item.ItemCount = (short)Math.Max(0, item.ItemCount + delta);
        if (item.ItemCount == 0)
            list.Remove(item);
        return new SpecialtyChangeBase { SpecialtyItemChangeCount = new SpecialtyItemChangeCount { SpecialtyRef = specialtyRef, DeltaItemCount = (short)delta, NewItemCount = item.ItemCount } };
    }

    static int TicketCount(Player p, int ticketRef)
    {
        var item = p.Avatar.TicketList?.FirstOrDefault(t => t.TicketRef == ticketRef);
        return item == null ? 0 : item.Count;
    }

    int nextMailNo = 1000;

    static Blueprint.Socket SocketOf(Blueprint.ClothBagType type)
    {
        return type == Blueprint.ClothBagType.HeadAcc ? Blueprint.Socket.HeadAcc : type == Blueprint.ClothBagType.BodyAcc ? Blueprint.Socket.BodyAcc : Blueprint.Socket.Body;
    }

    static RandomBoxChangeBase RandomBoxChange(RandomBox box)
    {
        return new RandomBoxChangeBase { RandomBoxChangeState = new RandomBoxChangeState { RandomBoxRef = box.RandomBoxRef, ExpireAt = box.ExpireAt, State = box.State } };
    }
}
