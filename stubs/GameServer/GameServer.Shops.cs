// Stand-in for the game's servers: the answers of gacha, bingo and random boxes, the wardrobe and profile, the shops,
// ads and coupons. Each answer carries the change the request asks for, from the request, the rows that
// tools/blueprintdata/Seed.Shops.cs ships (their IDs and values are repeated here) and the player's state, which it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public partial class GameServer
{
    // Rows of Seed.Shops.cs.
    const int GachaTicketRef = 7001, RandomBoxTicketRef1 = 7101, RandomBoxTicketRef2 = 7102, ThemeTicketRef = 7201;
    /// <summary>GachaCost: the tickets of the n-th pick of a board.</summary>
    static int GachaCost(int pick) { return pick; }
    /// <summary>Artifact rows on sale: ref, coin price.</summary>
    static readonly Dictionary<int, int> ArtifactCoinPrice = new Dictionary<int, int> { { 9601, 100 }, { 9602, 200 } };
    /// <summary>ChanceShop rows: ref, (crystal price, ticket ref, count).</summary>
    static readonly Dictionary<int, (int Crystal, int TicketRef, int Count)> ChanceShopSale = new Dictionary<int, (int, int, int)> { { 8801, (5, GachaTicketRef, 3) }, { 8802, (10, RandomBoxTicketRef1, 2) } };
    /// <summary>TicketShopItem rows: ref, (crystal price, ticket ref, count).</summary>
    static readonly Dictionary<int, (int Crystal, int TicketRef, int Count)> TicketShopSale = new Dictionary<int, (int, int, int)> { { 8701, (3, GachaTicketRef, 1) }, { 8702, (8, GachaTicketRef, 3) } };
    /// <summary>RandomBox rows: the coin of a box's reward.</summary>
    static readonly Dictionary<int, int> RandomBoxCoin = new Dictionary<int, int> { { RandomBoxTicketRef1, 150 }, { RandomBoxTicketRef2, 300 } };
    /// <summary>Advert rows: the coin of the fail reward.</summary>
    static readonly Dictionary<int, int> AdvertFailCoin = new Dictionary<int, int> { { 8901, 30 }, { 8902, 60 } };

    partial void RegisterShops()
    {
        startingState.Add(p =>
        {
            p.Avatar.AvatarMoney.Coin = 1000;
            p.Avatar.AvatarMoney.Crystal = 50;
            p.Avatar.TicketList = new List<TicketItem>
            {
                new TicketItem { TicketRef = GachaTicketRef, Count = 3 },
                new TicketItem { TicketRef = RandomBoxTicketRef1, Count = 1 },
                new TicketItem { TicketRef = RandomBoxTicketRef2, Count = 1 },
            };
            // The store's packs (Money rows: two of coins, two of crystals) and the chance shop's two offers, open a day.
            p.Avatar.SaleItemList = new List<SaleItem>
            {
                new SaleItem { ID = 9501, Category = Blueprint.SaleItemCategory.Money, Payment = 9501 },
                new SaleItem { ID = 9502, Category = Blueprint.SaleItemCategory.Money, Payment = 9502 },
                new SaleItem { ID = 9503, Category = Blueprint.SaleItemCategory.Money, Payment = 9503 },
                new SaleItem { ID = 9504, Category = Blueprint.SaleItemCategory.Money, Payment = 9504 },
                new SaleItem { ID = 8801, Category = Blueprint.SaleItemCategory.ChanceShop, CostCrystal = ChanceShopSale[8801].Crystal },
                new SaleItem { ID = 8802, Category = Blueprint.SaleItemCategory.ChanceShop, Payment = 9505 },
            };
            p.Avatar.AvatarChanceShopList = new List<AvatarChanceShop>
            {
                new AvatarChanceShop { SaleItemRef = 8801, ExpireAt = DateTime.Now.AddDays(1) },
                new AvatarChanceShop { SaleItemRef = 8802, ExpireAt = DateTime.Now.AddDays(1) },
            };
        });

        // Gacha: a board of twelve closed boxes, coins and tickets by turns; a pick opens the next closed box.
        On<GachaRenewReq>((p, req) =>
        {
            var gacha = new Gacha { PickCount = 0, ExpireAt = DateTime.Now.AddDays(1), BoxList = new List<GachaBox>() };
            for (short no = 1; no <= 12; no++)
                gacha.BoxList.Add(no % 2 == 1
                    ? new GachaBox { BoxNo = no, BoxState = GachaBoxState.Closed, ItemType = Blueprint.GachaItemType.Coin, ItemCount = (short)(50 * no), DisplayGrade = 1 }
                    : new GachaBox { BoxNo = no, BoxState = GachaBoxState.Closed, ItemType = Blueprint.GachaItemType.Ticket, ItemRef = RandomBoxTicketRef1, ItemCount = 1, DisplayGrade = 2 });
            p.Avatar.Gacha = gacha;
            return new GachaRenewAck { Result = GachaResult.Success, GachaChangeList = new List<GachaChangeBase> { new GachaChangeBase { GachaChangeRenew = new GachaChangeRenew { NewGacha = gacha } } } };
        });
        On<GachaPickReq>((p, req) =>
        {
            var gacha = p.Avatar.Gacha;
            int cost = gacha == null ? 0 : GachaCost(gacha.PickCount + 1);
            if (gacha == null || TicketCount(p, GachaTicketRef) < cost)
                return new GachaPickAck { Result = GachaResult.BadGachaCostData };
            var box = gacha.BoxList.First(b => b.BoxState == GachaBoxState.Closed);
            box.BoxState = GachaBoxState.Opened;
            gacha.PickCount++;
            var ack = new GachaPickAck { Result = GachaResult.Success, BoxNo = box.BoxNo, BoxState = box.BoxState, PickCount = gacha.PickCount, TicketChangeList = new List<TicketChangeBase> { Ticket(p, GachaTicketRef, -cost) } };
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
            var bingo = new Bingo { ExpireAt = DateTime.Now.AddDays(1), BoxList = new List<BingoBox>(), LineList = new List<BingoLine>() };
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

        // Random box: opening takes the box's ticket and starts the box, ready at once; collecting pays its coin.
        On<RandomBoxOpenReq>((p, req) =>
        {
            if (p.Avatar.RandomBox != null && p.Avatar.RandomBox.State == RandomBoxState.Opened || TicketCount(p, req.RandomBoxRef) < 1)
                return new RandomBoxOpenAck { Result = RandomBoxResult.BadRandomBoxState };
            p.Avatar.RandomBox = new RandomBox { RandomBoxRef = req.RandomBoxRef, State = RandomBoxState.Opened, ExpireAt = DateTime.Now };
            return new RandomBoxOpenAck { Result = RandomBoxResult.Success, TicketChangeList = new List<TicketChangeBase> { Ticket(p, req.RandomBoxRef, -1) },
                RandomBoxChangeList = new List<RandomBoxChangeBase> { RandomBoxChange(p.Avatar.RandomBox) } };
        });
        On<RandomBoxRewardCollectReq>((p, req) =>
        {
            var box = p.Avatar.RandomBox;
            if (box == null || box.State != RandomBoxState.Opened)
                return new RandomBoxRewardCollectAck { Result = RandomBoxResult.BadRandomBoxState };
            box.State = RandomBoxState.Closed;
            int coin = RandomBoxCoin[box.RandomBoxRef];
            return new RandomBoxRewardCollectAck { Result = RandomBoxResult.Success, RandomBoxChangeList = new List<RandomBoxChangeBase> { RandomBoxChange(box) },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, coin) }, RandomBoxReward = new RandomBoxReward { Coin = new List<int> { coin } } };
        });

        // The shops: an artifact for its coins, a ticket pack or a chance shop offer for its crystals.
        On<ArtifactItemBuyReq>((p, req) =>
        {
            int price;
            if (!ArtifactCoinPrice.TryGetValue(req.ArtifactRef, out price) || p.Avatar.AvatarMoney.Coin < price)
                return new ArtifactItemBuyAck { Result = (Result)1 };
            return new ArtifactItemBuyAck { Result = Result.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, -price) },
                ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(p, req.ArtifactRef, 1) } };
        });
        On<TicketShopItemBuyReq>((p, req) =>
        {
            (int Crystal, int TicketRef, int Count) sale;
            if (!TicketShopSale.TryGetValue(req.ItemRef, out sale))
                return new TicketShopItemBuyAck { Result = TicketShopItemResult.BadShopItemRef };
            if (p.Avatar.AvatarMoney.Crystal < sale.Crystal)
                return new TicketShopItemBuyAck { Result = TicketShopItemResult.BadCost };
            return new TicketShopItemBuyAck { Result = TicketShopItemResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -sale.Crystal) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(p, sale.TicketRef, sale.Count) } };
        });
        On<ChanceShopBuyReq>((p, req) =>
        {
            (int Crystal, int TicketRef, int Count) sale;
            var open = p.Avatar.AvatarChanceShopList?.FirstOrDefault(c => c.SaleItemRef == req.SaleItemRef);
            if (!ChanceShopSale.TryGetValue(req.SaleItemRef, out sale) || open == null)
                return new ChanceShopBuyAck { Result = ChanceShopResult.AlreadyExpired };
            if (p.Avatar.AvatarMoney.Crystal < sale.Crystal)
                return new ChanceShopBuyAck { Result = ChanceShopResult.AlreadyBuyChanceShop };
            p.Avatar.AvatarChanceShopList.Remove(open);
            return new ChanceShopBuyAck { Result = ChanceShopResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(p, -sale.Crystal) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(p, sale.TicketRef, sale.Count) },
                ChanceShopChangeList = new List<ChanceShopChangeBase> { new ChanceShopChangeBase { ChanceShopChangeRemove = new ChanceShopChangeRemove { SaleItemRef = req.SaleItemRef } } } };
        });

        // Ads: with no ad shown, the advert's fail reward.
        On<AdvertFailRewardCollectReq>((p, req) =>
        {
            int coin;
            if (!AdvertFailCoin.TryGetValue(req.AdvertRef, out coin))
                return new AdvertFailRewardCollectAck { Result = (AdvertResult)1 };
            return new AdvertFailRewardCollectAck { Result = AdvertResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(p, coin) },
                AdvertChangeList = new List<AdvertChangeBase> { new AdvertChangeBase { AdvertChangeState = new AdvertChangeState { AdvertRef = req.AdvertRef, WillAdvertRewardAt = DateTime.Now } } } };
        });

        // A coupon's code: a mail holding its coins.
        On<CouponRewardCollectReq>((p, req) =>
        {
            if (string.IsNullOrEmpty(req.Code))
                return new CouponRewardCollectAck { Result = CouponResult.BadCode };
            var mail = new Mail { MailNo = ++nextMailNo, Message = req.Code, Coin = 100, ExpireAt = DateTime.Now.AddDays(7) };
            if (p.Avatar.MailList == null)
                p.Avatar.MailList = new List<Mail>();
            p.Avatar.MailList.Add(mail);
            return new CouponRewardCollectAck { Result = CouponResult.Success, MailChangeList = new List<MailChangeBase> { new MailChangeBase { MailChangeAdd = new MailChangeAdd { NewMail = mail } } } };
        });

        // The wardrobe: an item worn in its socket, a socket emptied, the avatar's origin (gender, hair, face, colours) replaced.
        On<OutfitAddReq>((p, req) =>
        {
            Blueprint.Socket socket;
            if (!EquipmentSocket.TryGetValue(req.EquipmentRef, out socket))
                return new OutfitAddAck { Result = (Result)1 };
            Wear(p.Avatar.Outfit, socket, req.EquipmentRef);
            return new OutfitAddAck { Result = Result.Success, OutfitChangeList = new List<OutfitChangeBase> { Basic(p.Avatar.Outfit) } };
        });
        On<OutfitRemoveReq>((p, req) =>
        {
            Wear(p.Avatar.Outfit, req.Socket, 0);
            return new OutfitRemoveAck { Result = Result.Success, OutfitChangeList = new List<OutfitChangeBase> { Basic(p.Avatar.Outfit) } };
        });
        On<OutfitOriginReplaceReq>((p, req) =>
        {
            var o = p.Avatar.Outfit;
            p.Gender = p.Avatar.Gender = p.Town.Resident.Gender = req.Gender;
            o.HairRef = req.HairRef; o.FaceRef = req.FaceRef; o.HairColorRef = req.HairColorRef; o.SkinColorRef = req.SkinColorRef;
            p.Avatar.OutfitOriginReplaced = true;
            return new OutfitOriginReplaceAck { Result = OutfitResult.Success, OutfitOriginReplaced = true, OutfitChangeList = new List<OutfitChangeBase> { new OutfitChangeBase {
                OutfitChangeOrigin = new OutfitChangeOrigin { Gender = req.Gender, HairRef = req.HairRef, FaceRef = req.FaceRef, HairColorRef = req.HairColorRef, SkinColorRef = req.SkinColorRef } } } };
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
    }

    /// <summary>Equipment rows of the wardrobe: ref, socket.</summary>
    static readonly Dictionary<int, Blueprint.Socket> EquipmentSocket = new Dictionary<int, Blueprint.Socket>
    {
        { 10101, Blueprint.Socket.Body }, { 10102, Blueprint.Socket.HeadAcc }, { 10103, Blueprint.Socket.BodyAcc },
        { 10111, Blueprint.Socket.Body }, { 10112, Blueprint.Socket.HeadAcc }, { 10113, Blueprint.Socket.BodyAcc },
    };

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

    static int TicketCount(Player p, int ticketRef)
    {
        var item = p.Avatar.TicketList?.FirstOrDefault(t => t.TicketRef == ticketRef);
        return item == null ? 0 : item.Count;
    }

    /// <summary>Adds delta tickets of a kind to the player's and tells the new count.</summary>
    static TicketChangeBase Ticket(Player p, int ticketRef, int delta)
    {
        if (p.Avatar.TicketList == null)
            p.Avatar.TicketList = new List<TicketItem>();
        var item = p.Avatar.TicketList.FirstOrDefault(t => t.TicketRef == ticketRef);
        if (item == null)
            p.Avatar.TicketList.Add(item = new TicketItem { TicketRef = ticketRef });
        item.Count += delta;
        return new TicketChangeBase { TicketItemChangeCount = new TicketItemChangeCount { TicketRef = ticketRef, DeltaCount = delta, NewCount = item.Count } };
    }

    static AvatarMoneyChangeBase Coin(Player p, int delta)
    {
        p.Avatar.AvatarMoney.Coin += delta;
        return new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = delta, NewCoin = p.Avatar.AvatarMoney.Coin } };
    }

    int nextMailNo = 1000;

    static ArtifactChangeBase Artifact(Player p, int artifactRef, int delta)
    {
        if (p.Avatar.Artifact == null)
            p.Avatar.Artifact = new ArtifactInfo();
        if (p.Avatar.Artifact.ArtifactItemList == null)
            p.Avatar.Artifact.ArtifactItemList = new List<ArtifactItem>();
        var item = p.Avatar.Artifact.ArtifactItemList.FirstOrDefault(a => a.ArtifactRef == artifactRef);
        if (item == null)
            p.Avatar.Artifact.ArtifactItemList.Add(item = new ArtifactItem { ArtifactRef = artifactRef });
        item.ItemCount += (short)delta;
        return new ArtifactChangeBase { ArtifactItemChangeCount = new ArtifactItemChangeCount { ArtifactRef = artifactRef, DeltaItemCount = delta, NewItemCount = item.ItemCount } };
    }

    static AvatarMoneyChangeBase Crystal(Player p, int delta)
    {
        p.Avatar.AvatarMoney.Crystal += delta;
        return new AvatarMoneyChangeBase { AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal { DeltaCrystal = delta, NewCrystal = p.Avatar.AvatarMoney.Crystal } };
    }

    static RandomBoxChangeBase RandomBoxChange(RandomBox box)
    {
        return new RandomBoxChangeBase { RandomBoxChangeState = new RandomBoxChangeState { RandomBoxRef = box.RandomBoxRef, ExpireAt = box.ExpireAt, State = box.State } };
    }
}
