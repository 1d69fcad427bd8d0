// Stand-in for the game's servers: friends, chat, one-to-one chat, letters, parcels, roses, mail, the tutorial's save.
// Each answer carries the change that the request asks for, kept in the players' state.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;

public partial class GameServer
{
    /// <summary>Each player's friends, by avatar id.</summary>
    readonly Dictionary<long, List<FriendPaperItem>> friends = new Dictionary<long, List<FriendPaperItem>>();

    /// <summary>A player's friends (by their ids: each is sent with the values kept for that friend).</summary>
    public List<FriendPaperItem> FriendsOf(long avatarId)
    {
        List<FriendPaperItem> list;
        if (!friends.TryGetValue(avatarId, out list))
            friends[avatarId] = list = new List<FriendPaperItem>();
        return list;
    }

    /// <summary>The rose tickets the rose shop sells and takes back (the client's RoseShopWidget and RoseExchangeWidget name them).</summary>
    const int RedRoseBud = 7001, RedRose = 7002;

    /// <summary>What each letter says, by letter number (the town's bag holds only where it lies).</summary>
    readonly Dictionary<int, LetterDetail> letters = new Dictionary<int, LetterDetail>();
    int nextLetterNo;

    /// <summary>What each parcel holds and says, and who gave each posy, by number (the town's bag holds only where it lies).</summary>
    readonly Dictionary<int, PackageDetail> packages = new Dictionary<int, PackageDetail>();
    readonly Dictionary<int, PosyDetail> posies = new Dictionary<int, PosyDetail>();
    int nextPackageNo, nextPosyNo;

    /// <summary>The town that the sender of the request is in.</summary>
    Player CurrentTown()
    {
        long townId;
        townOf.TryGetValue(current, out townId);
        return TownOf(townId);
    }

    /// <summary>One-to-one chats: the proposals waiting for an answer (proposer by target), the partners of each open chat.</summary>
    readonly Dictionary<long, long> proposals = new Dictionary<long, long>();
    readonly Dictionary<long, long> partners = new Dictionary<long, long>();

    static OneToOneChatChangeNoti OneToOne(OneToOneChatChangeBase change)
    {
        return new OneToOneChatChangeNoti { OneToOneChatChangeList = new List<OneToOneChatChangeBase> { change } };
    }

    /// <summary>A friend's row as kept for that player now: its level, name, fame and last login.</summary>
    FriendPaperItem FriendItem(Player other)
    {
        return new FriendPaperItem { AvatarId = other.AvatarId, TownId = other.TownId, Nickname = other.Nickname, LevelPoint = other.Avatar.AvatarLevel.Level, Relation = AvatarRelation.Friend,
            FameRef = other.Avatar.AvatarFame != null ? other.Avatar.AvatarFame.FameRef : 0, LoginAt = other.LoginAt };
    }

    FriendPaper Paper(short pageNo, IEnumerable<FriendPaperItem> items)
    {
        return new FriendPaper { PageNo = pageNo, ItemList = items.ToList(), ExpireAt = Now.AddMinutes(5) };
    }

    FriendRecommendation Recommendation(Player other)
    {
        return new FriendRecommendation { AvatarId = other.AvatarId, Nickname = other.Nickname, LevelPoint = other.Avatar.AvatarLevel.Level, LastLoginAt = other.LoginAt };
    }

    partial void RegisterSocial()
    {
        // A town message reaches everyone in the sender's town, the sender too; a channel message everyone on its channel.
        On<ChatGroupSendReq>((player, req) =>
        {
            long townId;
            townOf.TryGetValue(current, out townId);
            PushToTown(townId, new ChatChangeNoti { ChatChangeList = new List<ChatChangeBase> { new ChatChangeBase { ChatChangeGroupMessage = new ChatChangeGroupMessage {
                SenderId = player.AvatarId, Nickname = player.Nickname, LevelPoint = player.Avatar.AvatarLevel.Level, Message = req.Message } } } });
            return new ChatGroupSendAck { Result = ChatResult.Success };
        });
        On<ChatChannelSendReq>((player, req) =>
        {
            PushToChannel(player.ChatChannel, new ChatChangeNoti { ChatChangeList = new List<ChatChangeBase> { new ChatChangeBase { ChatChangeChannelMessage = new ChatChangeChannelMessage {
                ChannelRef = player.ChatChannel, SenderId = player.AvatarId, Nickname = player.Nickname, LevelPoint = player.Avatar.AvatarLevel.Level, Message = req.Message } } } });
            return new ChatChannelSendAck { Result = ChatResult.Success, CanSendAt = Now.AddSeconds(int.Parse(Tables.Constant[QuavaRix.Blueprint.ConstantType.ChatChannelSendCoolTimeSec].Value)) };
        });
        // The chat channel switched (channel messages reach the player there from now on); the town's chat group opened or
        // closed to visitors (and its visitors told); a megaphone message reaches everyone logged in, for a megaphone ticket
        // (a special one for the constant's count of them, with the sender's look).
        On<ChatChannelSwitchReq>((player, req) =>
        {
            if (Tables.ChatChannel[req.ChannelRef] == null)
                return new ChatChannelSwitchAck { Result = (ChatResult)1 };
            player.ChatChannel = (short)req.ChannelRef;
            return new ChatChannelSwitchAck { Result = ChatResult.Success };
        });
        On<ChatGroupUpdateReq>((player, req) =>
        {
            player.Town.ChatGroupState = req.ChatGroupState;
            PushToTown(player.TownId, new ChatChangeNoti { ChatChangeList = new List<ChatChangeBase> { new ChatChangeBase { ChatChangeGroupState = new ChatChangeGroupState { ChatGroupState = req.ChatGroupState } } } }, player.AvatarId);
            return new ChatGroupUpdateAck { Result = ChatResult.Success };
        });
        On<ChatMegaphoneSendReq>((player, req) =>
        {
            var ticket = player.Avatar.TicketList.FirstOrDefault(t => t.Count > 0 && Tables.Ticket[t.TicketRef]?.Type == QuavaRix.Blueprint.TicketType.Megaphone);
            if (ticket == null || string.IsNullOrEmpty(req.Message))
                return new ChatMegaphoneSendAck { Result = (ChatResult)1 };
            var change = new ChatChangeBase { ChatChangeMegaphoneMessage = new ChatChangeMegaphoneMessage { SenderId = player.AvatarId, LevelPoint = player.Avatar.AvatarLevel.Level,
                Nickname = player.Nickname, Message = req.Message, ChannelRef = player.ChatChannel } };
            foreach (var id in Players.Keys.ToList())
                Push(id, new ChatChangeNoti { ChatChangeList = new List<ChatChangeBase> { change } });
            return new ChatMegaphoneSendAck { Result = ChatResult.Success, TicketChangeList = new List<TicketChangeBase> { Ticket(player, ticket.TicketRef, -1) } };
        });
        On<ChatSpecialMegaphoneSendReq>((player, req) =>
        {
            int cost = int.Parse(Tables.Constant[QuavaRix.Blueprint.ConstantType.ChatSpecialMegaphoneCostTicketCount].Value);
            var ticket = player.Avatar.TicketList.FirstOrDefault(t => t.Count >= cost && Tables.Ticket[t.TicketRef]?.Type == QuavaRix.Blueprint.TicketType.Megaphone);
            if (ticket == null || string.IsNullOrEmpty(req.Message))
                return new ChatSpecialMegaphoneSendAck { Result = (ChatResult)1 };
            var o = player.Outfit;
            var change = new ChatChangeBase { ChatChangeSpecialMegaphoneMessage = new ChatChangeSpecialMegaphoneMessage { SenderId = player.AvatarId, LevelPoint = player.Avatar.AvatarLevel.Level,
                Nickname = player.Nickname, Message = req.Message, ChannelRef = player.ChatChannel, HairRef = o.HairRef, FaceRef = o.FaceRef, BodyRef = o.BodyRef,
                HeadAccRef = o.HeadAccRef, BodyAccRef = o.BodyAccRef, HairColorRef = o.HairColorRef, SkinColorRef = o.SkinColorRef } };
            foreach (var id in Players.Keys.ToList())
                Push(id, new ChatChangeNoti { ChatChangeList = new List<ChatChangeBase> { change } });
            return new ChatSpecialMegaphoneSendAck { Result = ChatResult.Success, TicketChangeList = new List<TicketChangeBase> { Ticket(player, ticket.TicketRef, -cost) } };
        });
        // The owner throws a letter of the town away.
        On<LetterRemoveReq>((player, req) =>
        {
            var letter = player.Town.LetterList.FirstOrDefault(l => l.LetterNo == req.LetterNo);
            if (letter == null)
                return new LetterRemoveAck { Result = LetterResult.BadLetterNo };
            player.Town.LetterList.Remove(letter);
            return new LetterRemoveAck { Result = LetterResult.Success, LetterChangeList = new List<LetterChangeBase> { new LetterChangeBase { LetterChangeRemove = new LetterChangeRemove { LetterNo = letter.LetterNo } } } };
        });
        // Two mails in a new player's mailbox: one with coins, one with two kinds of items (the multi view).
        startingState.Add(p =>
        {
            if (p.Avatar.MailList == null)
                p.Avatar.MailList = new List<Mail>();
            p.Avatar.MailList.Add(new Mail { MailNo = 1, Message = "Welcome", Coin = 200, ExpireAt = Now.AddDays(7) });
            p.Avatar.MailList.Add(new Mail { MailNo = 2, Message = "Welcome", ExpireAt = Now.AddDays(7),
                Stuff = new List<RewardItem> { new RewardItem { ItemRef = 29101, Count = 2 }, new RewardItem { ItemRef = 29102, Count = 1 } } });
        });
        // Two parcel stamps and two pink roses to give.
        startingState.Add(p =>
        {
            Ticket(p, 6000, 2);
            Ticket(p, 7000, 2);
        });
        On<MailReadReq>((player, req) =>
        {
            var ack = new MailReadAck { Result = MailResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase>(), BarnChangeList = new List<BarnChangeBase>(),
                SiloChangeList = new List<SiloChangeBase>(), TicketChangeList = new List<TicketChangeBase>() };
            var mails = player.Avatar.MailList.Where(m => req.MailNoList.Contains(m.MailNo)).ToList();
            if (mails.Count != req.MailNoList.Count)
                return new MailReadAck { Result = MailResult.BadMailNo };
            foreach (var mail in mails)
            {
                if (mail.Coin != 0) ack.MoneyChangeList.Add(Coin(player, mail.Coin));
                if (mail.Crystal != 0) ack.MoneyChangeList.Add(Crystal(player, mail.Crystal));
                if (mail.Heart != 0) ack.MoneyChangeList.Add(Heart(player, mail.Heart));
                foreach (var item in mail.Stuff ?? new List<RewardItem>())
                    if (Tables.Stuff[item.ItemRef].Type == QuavaRix.Blueprint.StuffType.Silo) ack.SiloChangeList.Add(Seed(player, item.ItemRef, item.Count));
                    else ack.BarnChangeList.Add(Stuff(player, item.ItemRef, item.Count));
                foreach (var item in mail.Ticket ?? new List<RewardItem>())
                    ack.TicketChangeList.Add(Ticket(player, item.ItemRef, item.Count));
                player.Avatar.MailList.Remove(mail);
            }
            ack.MailChangeList = new List<MailChangeBase> { new MailChangeBase { MailChangeRemove = new MailChangeRemove { RemovedMailNoList = new List<int>(req.MailNoList) } } };
            return ack;
        });
        On<AvatarPreferenceUpdateReq>((player, req) =>
        {
            foreach (var preference in req.AvatarPreferenceList)
                player.Avatar.AvatarPreferenceList.First(p => p.Type == preference.Type).Active = preference.Active;
            return new AvatarPreferenceUpdateAck { Result = AvatarPreferenceUpdateResult.Success };
        });
        // The tutorial's save: the step and its state are kept as the avatar's tutorial.
        On<TutorialSaveReq>((player, req) =>
        {
            player.Avatar.Tutorial = new Tutorial { TutorialRef = req.TutorialRef, State = req.State };
            return new TutorialSaveAck { Result = TutorialResult.Success };
        });
        // A letter is left where the writer stands in the town visited, for its owner, on one of the writer's papers.
        On<LetterAddReq>((player, req) =>
        {
            var owner = CurrentTown();
            if (owner == null || owner == player)
                return new LetterAddAck { Result = LetterResult.BadTownId };
            if (string.IsNullOrEmpty(req.Text))
                return new LetterAddAck { Result = LetterResult.BadText };
            var letter = new Letter { LetterNo = ++nextLetterNo, Pos = req.Pos, State = LetterState.Unread, WillRemoveAt = Now.AddDays(3) };
            letters[letter.LetterNo] = new LetterDetail { SenderId = player.AvatarId, TownId = player.TownId, Nickname = player.Nickname, SendAt = Now, Text = req.Text };
            owner.Town.LetterList.Add(letter);
            player.Avatar.LetterPaperInfo.LetterPaperCount--;
            var add = new List<LetterChangeBase> { new LetterChangeBase { LetterChangeAdd = new LetterChangeAdd { NewLetter = letter } } };
            PushToTown(owner.TownId, new LetterChangeNoti { LetterChangeList = add }, player.AvatarId);
            return new LetterAddAck { Result = LetterResult.Success, LetterChangeList = add, LetterPaperInfo = player.Avatar.LetterPaperInfo };
        });
        // The letter papers back to their maximum now, for the crystals of the time-cost rows (LetterTime) of the next
        // paper's time left.
        On<LetterPaperAddNowReq>((player, req) =>
        {
            var paper = player.Avatar.LetterPaperInfo;
            var (count, at) = Recharge(paper.LetterPaperCount, paper.LetterPaperLastUpdateAt, QuavaRix.Blueprint.ConstantType.LetterPaperCountMax,
                TimeSpan.FromMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.LetterPaperCoolTime)));
            if (count >= ConstantOf(QuavaRix.Blueprint.ConstantType.LetterPaperCountMax))
                return new LetterPaperAddNowAck { Result = (LetterResult)1 };
            int cost = SkipCost(at + TimeSpan.FromMinutes(ConstantOf(QuavaRix.Blueprint.ConstantType.LetterPaperCoolTime)), r => r.LetterTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new LetterPaperAddNowAck { Result = LetterResult.UnderflowCrystal };
            paper.LetterPaperCount = ConstantOf(QuavaRix.Blueprint.ConstantType.LetterPaperCountMax);
            paper.LetterPaperLastUpdateAt = Now;
            return new LetterPaperAddNowAck { Result = LetterResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                LetterPaperInfo = new LetterPaperInfo { LetterPaperCount = paper.LetterPaperCount, LetterPaperLastUpdateAt = paper.LetterPaperLastUpdateAt } };
        });
        // The owner reads a letter of the town: it is read, and its text comes with the answer.
        On<LetterReadReq>((player, req) =>
        {
            var letter = player.Town.LetterList.FirstOrDefault(l => l.LetterNo == req.LetterNo);
            if (letter == null)
                return new LetterReadAck { Result = LetterResult.BadLetterNo };
            letter.State = LetterState.Read;
            return new LetterReadAck { Result = LetterResult.Success, LetterDetail = letters[letter.LetterNo], LetterChangeList = new List<LetterChangeBase> {
                new LetterChangeBase { LetterChangeState = new LetterChangeState { LetterNo = letter.LetterNo, State = letter.State, WillRemoveAt = letter.WillRemoveAt } } } };
        });
        // A parcel is left where the sender stands in the town visited, for its owner: its items leave the sender's storage,
        // and a stamp ticket is spent.
        On<PackageAddReq>((player, req) =>
        {
            var owner = CurrentTown();
            if (owner == null || owner == player)
                return new PackageAddAck { Result = PackageResult.BadTownId };
            var stuff = Tables.Stuff[req.ItemRef];
            bool silo = stuff != null && stuff.Type == QuavaRix.Blueprint.StuffType.Silo;
            int held = stuff == null ? 0 : silo ? player.Avatar.Silo.SiloItemList.Where(i => i.SiloItemRef == req.ItemRef).Sum(i => i.SiloItemCount)
                : player.Avatar.Barn.BarnItemList.Where(i => i.BarnItemRef == req.ItemRef).Sum(i => i.BarnItemCount);
            if (req.ItemCount <= 0 || held < req.ItemCount)
                return new PackageAddAck { Result = PackageResult.UnderflowMaterial };
            var stamp = player.Avatar.TicketList.FirstOrDefault(t => t.Count > 0 && Tables.Ticket[t.TicketRef]?.Type == QuavaRix.Blueprint.TicketType.PackageStamp);
            if (stamp == null)
                return new PackageAddAck { Result = PackageResult.UnderflowTicket };
            var package = new Package { PackageNo = ++nextPackageNo, Pos = req.Pos, State = PackageState.Unread, ItemState = PackageItemState.Uncollected, WillRemoveAt = Now.AddDays(3) };
            packages[package.PackageNo] = new PackageDetail { SenderId = player.AvatarId, Nickname = player.Nickname, LevelPoint = player.Avatar.AvatarLevel.Level, TownId = player.TownId,
                SendAt = Now, ItemRef = req.ItemRef, ItemCount = req.ItemCount, Text = req.Text ?? string.Empty };
            owner.Town.PackageList.Add(package);
            var add = new List<PackageChangeBase> { new PackageChangeBase { PackageChangeAdd = new PackageChangeAdd { NewPackage = package } } };
            PushToTown(owner.TownId, new PackageChangeNoti { PackageChangeList = add }, player.AvatarId);
            var ack = new PackageAddAck { Result = PackageResult.Success, PackageChangeList = add, TicketChangeList = new List<TicketChangeBase> { Ticket(player, stamp.TicketRef, -1) } };
            if (silo) ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, req.ItemRef, -req.ItemCount) };
            else ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, req.ItemRef, -req.ItemCount) };
            return ack;
        });
        // The owner reads a parcel of the town: it is read, and what it holds and says comes with the answer.
        On<PackageReadReq>((player, req) =>
        {
            var package = player.Town.PackageList.FirstOrDefault(p => p.PackageNo == req.PackageNo);
            if (package == null)
                return new PackageReadAck { Result = PackageResult.BadPackageNo };
            package.State = PackageState.Read;
            return new PackageReadAck { Result = PackageResult.Success, PackageDetail = packages[package.PackageNo], PackageChangeList = new List<PackageChangeBase> {
                new PackageChangeBase { PackageChangeState = new PackageChangeState { PackageNo = package.PackageNo, State = package.State, WillRemoveAt = package.WillRemoveAt } } } };
        });
        // The owner collects a parcel's items once: they go to the owner's storage.
        On<PackageItemCollectReq>((player, req) =>
        {
            var package = player.Town.PackageList.FirstOrDefault(p => p.PackageNo == req.PackageNo);
            if (package == null)
                return new PackageItemCollectAck { Result = PackageResult.BadPackageNo };
            if (package.ItemState == PackageItemState.Collected)
                return new PackageItemCollectAck { Result = PackageResult.BadItemState };
            package.ItemState = PackageItemState.Collected;
            var detail = packages[package.PackageNo];
            var ack = new PackageItemCollectAck { Result = PackageResult.Success, PackageChangeList = new List<PackageChangeBase> {
                new PackageChangeBase { PackageChangeItemState = new PackageChangeItemState { PackageNo = package.PackageNo, ItemState = package.ItemState } } } };
            if (Tables.Stuff[detail.ItemRef].Type == QuavaRix.Blueprint.StuffType.Silo) ack.SiloChangeList = new List<SiloChangeBase> { Seed(player, detail.ItemRef, detail.ItemCount) };
            else ack.BarnChangeList = new List<BarnChangeBase> { Stuff(player, detail.ItemRef, detail.ItemCount) };
            return ack;
        });
        // Roses are left where the giver stands in the town visited, for its owner: the rose tickets are spent; the posy's
        // model is the rose's (PosyController: 1000 pink, 1003 red bud).
        On<PosyAddReq>((player, req) =>
        {
            var owner = CurrentTown();
            if (owner == null || owner == player)
                return new PosyAddAck { Result = PosyResult.BadTownId };
            if (Tables.Ticket[req.TicketRef]?.Type != QuavaRix.Blueprint.TicketType.Rose)
                return new PosyAddAck { Result = PosyResult.BadTicketRef };
            if (req.TicketCount <= 0 || (player.Avatar.TicketList.FirstOrDefault(t => t.TicketRef == req.TicketRef)?.Count ?? 0) < req.TicketCount)
                return new PosyAddAck { Result = PosyResult.BadTicketCount };
            var posy = new Posy { PosyNo = ++nextPosyNo, PosyRef = req.TicketRef == RedRoseBud ? 1003 : 1000, Pos = req.Pos };
            posies[posy.PosyNo] = new PosyDetail { SenderId = player.AvatarId, Nickname = player.Nickname, TicketRef = req.TicketRef, TicketCount = req.TicketCount, TownId = player.TownId };
            owner.Town.PosyList.Add(posy);
            var add = new List<PosyChangeBase> { new PosyChangeBase { PosyChangeAdd = new PosyChangeAdd { PosyNo = posy.PosyNo, PosyRef = posy.PosyRef, Pos = posy.Pos } } };
            PushToTown(owner.TownId, new PosyChangeNoti { PosyChangeList = add }, player.AvatarId);
            return new PosyAddAck { Result = PosyResult.OK, PosyChangeList = add, TicketChangeList = new List<TicketChangeBase> { Ticket(player, req.TicketRef, -req.TicketCount) } };
        });
        // The owner reads a posy of the town: who gave how many roses.
        On<PosyReadReq>((player, req) =>
        {
            var posy = player.Town.PosyList.FirstOrDefault(p => p.PosyNo == req.PosyNo);
            if (posy == null)
                return new PosyReadAck { Result = PosyResult.BadPosyNo };
            return new PosyReadAck { Result = PosyResult.OK, PosyDetail = posies[posy.PosyNo] };
        });
        // The owner collects a posy: its roses become the owner's rose tickets, and it leaves the town.
        On<PosyItemCollectReq>((player, req) =>
        {
            var posy = player.Town.PosyList.FirstOrDefault(p => p.PosyNo == req.PosyNo);
            if (posy == null)
                return new PosyItemCollectAck { Result = PosyResult.BadPosyNo };
            player.Town.PosyList.Remove(posy);
            var detail = posies[posy.PosyNo];
            return new PosyItemCollectAck { Result = PosyResult.OK,
                PosyChangeList = new List<PosyChangeBase> { new PosyChangeBase { PosyChangeRemove = new PosyChangeRemove { PosyNo = posy.PosyNo } } },
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, detail.TicketRef, detail.TicketCount) } };
        });
        // The rose shop: red rose buds bought for a row's crystals (as many as its TicketAmount); red roses exchanged for
        // crystals, the TicketToCrystal row's crystals for each whole TicketAmount.
        On<RoseTicketBuyReq>((player, req) =>
        {
            var row = Tables.RoseShop[req.RoseTicketShopRef];
            if (row == null || row.Exchange != QuavaRix.Blueprint.RoseShopExchangeType.CrystalToTicket)
                return new RoseTicketBuyAck { Result = PosyResult.BadRoseTicketShopRef };
            if (player.Avatar.AvatarMoney.Crystal < row.Crystal)
                return new RoseTicketBuyAck { Result = PosyResult.UnderflowCrystal };
            return new RoseTicketBuyAck { Result = PosyResult.OK, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -row.Crystal) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, RedRoseBud, row.TicketAmount) } };
        });
        On<RoseTicketSellReq>((player, req) =>
        {
            var row = Tables.RoseShop.Records.Values.FirstOrDefault(r => r.Exchange == QuavaRix.Blueprint.RoseShopExchangeType.TicketToCrystal);
            if (row == null || row.TicketAmount <= 0)
                return new RoseTicketSellAck { Result = PosyResult.BadRoseShopData };
            if (req.TicketRef != RedRose)
                return new RoseTicketSellAck { Result = PosyResult.BadTicketRef };
            if (req.TicketCount <= 0 || req.TicketCount % row.TicketAmount != 0 || (player.Avatar.TicketList.FirstOrDefault(t => t.TicketRef == req.TicketRef)?.Count ?? 0) < req.TicketCount)
                return new RoseTicketSellAck { Result = PosyResult.BadTicketCount };
            return new RoseTicketSellAck { Result = PosyResult.OK, TicketChangeList = new List<TicketChangeBase> { Ticket(player, req.TicketRef, -req.TicketCount) },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, req.TicketCount / row.TicketAmount * row.Crystal) } };
        });
        // One-to-one chat: a proposal reaches the other player (unless it takes none), whose answer reaches the proposer;
        // an accepted chat relays each message to the partner, and its close tells the partner.
        On<OneToOneChatProposeReq>((player, req) =>
        {
            Player target;
            if (!Players.TryGetValue(req.TargetAvatarId, out target) || target == player)
                return new OneToOneChatProposeAck { Result = OneToOneChatResult.BadTargetAvatarId };
            if (!target.Avatar.AvatarPreferenceList.First(p => p.Type == QuavaRix.Blueprint.AvatarPreferenceType.OneToOneChatPropose).Active)
                return new OneToOneChatProposeAck { Result = OneToOneChatResult.TargetPreferenceNotActive };
            var expireAt = Now.AddMinutes(1);
            proposals[target.AvatarId] = player.AvatarId;
            Push(target.AvatarId, OneToOne(new OneToOneChatChangeBase { OneToOneChatChangePropose = new OneToOneChatChangePropose {
                Nickname = player.Nickname, ProposeExpireAt = expireAt, ProposerId = player.AvatarId } }));
            return new OneToOneChatProposeAck { Result = OneToOneChatResult.Success, ProposeExpireAt = expireAt };
        });
        On<OneToOneChatProposeReplyReq>((player, req) =>
        {
            long proposer;
            if (!proposals.TryGetValue(player.AvatarId, out proposer) || proposer != req.ProposerId)
                return new OneToOneChatProposeReplyAck { Result = OneToOneChatResult.NotProposeState };
            proposals.Remove(player.AvatarId);
            if (req.Type == OneToOneChatReplyType.Accept)
            {
                partners[player.AvatarId] = proposer;
                partners[proposer] = player.AvatarId;
            }
            Push(proposer, OneToOne(new OneToOneChatChangeBase { OneToOneChatChangeProposeReply = new OneToOneChatChangeProposeReply { Type = req.Type } }));
            return new OneToOneChatProposeReplyAck { Result = OneToOneChatResult.Success };
        });
        On<OneToOneChatSendReq>((player, req) =>
        {
            long partner;
            if (!partners.TryGetValue(player.AvatarId, out partner))
                return new OneToOneChatSendAck { Result = OneToOneChatResult.CannotSendMessage };
            Push(partner, OneToOne(new OneToOneChatChangeBase { OneToOneChatChangeMessage = new OneToOneChatChangeMessage {
                NewOneToOneChatMessage = new OneToOneChatMessage { SenderId = player.AvatarId, SendMessage = req.SendMessage } } }));
            return new OneToOneChatSendAck { Result = OneToOneChatResult.Success };
        });
        On<OneToOneChatCloseReq>((player, req) =>
        {
            long partner;
            if (partners.TryGetValue(player.AvatarId, out partner))
            {
                partners.Remove(player.AvatarId);
                partners.Remove(partner);
                Push(partner, OneToOne(new OneToOneChatChangeBase { OneToOneChatChangeClose = new OneToOneChatChangeClose { AvatarId = player.AvatarId } }));
            }
            return new OneToOneChatCloseAck { Result = OneToOneChatResult.Success };
        });
        On<FriendPaperReq>((player, req) => new FriendPaperAck { Result = FriendResult.Success,
            FriendPaper = new FriendPaper { PageNo = req.PageNo, ItemList = FriendsOf(player.AvatarId).Select(f => FriendItem(Players[f.AvatarId])).ToList(), ExpireAt = Now.AddMinutes(5) } });
        // The friend widget's other tabs, one page each of the players as kept now: the followers (who hold the player as a
        // friend), the helpers (who supplied a box of the player's raft), the friends whose raft asks for help with a box,
        // and those whose specialty makers are making with no hand yet.
        On<FriendFollowerPaperReq>((player, req) => new FriendFollowerPaperAck { Result = FriendResult.Success, FollowerLastPageNo = 1,
            FollowerPaper = Paper(req.PageNo, Players.Values.Where(p => FriendsOf(p.AvatarId).Any(f => f.AvatarId == player.AvatarId)).Select(p =>
            {
                var item = FriendItem(p);
                item.Relation = FriendsOf(player.AvatarId).Any(f => f.AvatarId == p.AvatarId) ? AvatarRelation.Friend | AvatarRelation.Follower : AvatarRelation.Follower;
                return item;
            })) });
        On<FriendHelperPaperReq>((player, req) => new FriendHelperPaperAck { Result = FriendResult.Success,
            HelperPaper = Paper(req.PageNo, (player.Town.Raft?.Boxes ?? new List<RaftBox>()).Where(b => b.HelperId != 0).Select(b => b.HelperId).Distinct()
                .Where(Players.ContainsKey).Select(id => FriendItem(Players[id]))) });
        On<FriendSupplyHelpNeederPaperReq>((player, req) => new FriendSupplyHelpNeederPaperAck { Result = FriendResult.Success,
            SupplyHelpNeederPaper = Paper(req.PageNo, FriendsOf(player.AvatarId).Select(f => Players[f.AvatarId])
                .Where(p => p.Town.Raft?.Boxes != null && p.Town.Raft.Boxes.Any(b => b.HelpState == RaftBoxHelpState.NeedHelp)).Select(p =>
                {
                    var item = FriendItem(p);
                    item.State = FriendState.RaftHelp;
                    return item;
                })) });
        On<FriendHandHelpNeederPaperReq>((player, req) => new FriendHandHelpNeederPaperAck { Result = FriendResult.Success,
            HandHelpNeederPaper = Paper(req.PageNo, FriendsOf(player.AvatarId).Select(f => Players[f.AvatarId])
                .Where(p => p.Town.SpecialtyMakerList != null && p.Town.SpecialtyMakerList.Any(m => m.FinishAt > Now && m.HanderId == 0)).Select(p =>
                {
                    var item = FriendItem(p);
                    item.State = FriendState.SpecialtyMakerHand;
                    return item;
                })) });
        On<FriendRecommendationListReq>((player, req) => new FriendRecommendationListAck { Result = FriendResult.Success,
            RecommendationList = Players.Values.Where(p => p != player).Select(Recommendation).ToList() });
        On<FriendSearchReq>((player, req) =>
        {
            Player found;
            if (!Players.TryGetValue(req.AvatarId, out found))
                return new FriendSearchAck { Result = FriendResult.BadFriendId };
            return new FriendSearchAck { Result = FriendResult.Success, FindFriend = Recommendation(found) };
        });
        On<FriendAddReq>((player, req) =>
        {
            Player other;
            var list = FriendsOf(player.AvatarId);
            if (!Players.TryGetValue(req.AvatarId, out other))
                return new FriendAddAck { Result = FriendResult.BadFriendId };
            if (list.Any(f => f.AvatarId == req.AvatarId))
                return new FriendAddAck { Result = FriendResult.DuplicatedFriend };
            var item = FriendItem(other);
            list.Add(item);
            player.Avatar.GameFriendCount = (short)list.Count;
            return new FriendAddAck { Result = FriendResult.Success, FriendChangeList = new List<FriendChangeBase> {
                new FriendChangeBase { FriendChangeAdd = new FriendChangeAdd { NewFriendPaperItem = item, GameFriendCount = player.Avatar.GameFriendCount } } } };
        });
        On<FriendRemoveReq>((player, req) =>
        {
            var list = FriendsOf(player.AvatarId);
            if (list.RemoveAll(f => f.AvatarId == req.AvatarId) == 0)
                return new FriendRemoveAck { Result = FriendResult.BadFriendId };
            player.Avatar.GameFriendCount = (short)list.Count;
            return new FriendRemoveAck { Result = FriendResult.Success, FriendChangeList = new List<FriendChangeBase> {
                new FriendChangeBase { FriendChangeRemove = new FriendChangeRemove { GameFriendCount = player.Avatar.GameFriendCount } } } };
        });
        // Another avatar's profile: its look, level, greeting, counts and its relation to the asker (a friend of the
        // asker's, a follower when the asker is its friend).
        On<AvatarPreviewReq>((player, req) =>
        {
            Player other;
            if (!Players.TryGetValue(req.AvatarId, out other))
                return new AvatarPreviewAck { Result = PreviewResult.BadAvatarId };
            var relation = AvatarRelation.None;
            if (FriendsOf(player.AvatarId).Any(f => f.AvatarId == other.AvatarId))
                relation |= AvatarRelation.Friend;
            if (FriendsOf(other.AvatarId).Any(f => f.AvatarId == player.AvatarId))
                relation |= AvatarRelation.Follower;
            return new AvatarPreviewAck { Result = PreviewResult.Success, Preview = new AvatarPreview {
                LevelPoint = other.Avatar.AvatarLevel.Level, Nickname = other.Nickname, Gender = other.Gender, Outfit = other.Outfit,
                Greeting = other.Avatar.Greeting ?? "", TownId = other.TownId, GameFriendCount = other.Avatar.GameFriendCount,
                FollowerCount = (short)Players.Keys.Count(id => FriendsOf(id).Any(f => f.AvatarId == other.AvatarId)), Relation = relation,
                FameRef = other.Avatar.AvatarFame != null ? other.Avatar.AvatarFame.FameRef : 0 } };
        });
    }
}
