// Stand-in for the game's servers: the login chain. The entry point hands out the DS address and the avatar id,
// the DS authenticates and books the town server, the TS authenticates, registers new avatars and sends the
// bags of a town visit: the visitor's own avatar and the visited town's bag (another player's town with its relation).
// Players are kept in memory; the TS clients in a town share that town's P2P group, so routes relay among them.
using System;
using System.Collections.Generic;
using Nettention.Proud;
using QuavaRix;

public partial class GameServer
{
    /// <summary>The P2P groups of the towns start here, above the host ids that the NetServer hands out to clients.</summary>
    public const HostID TownGroup = (HostID)1000000;

    /// <summary>The P2P group of a town.</summary>
    public static HostID GroupOf(long townId) { return TownGroup + (int)(townId % 1000000); }

    /// <summary>The town that each TS client is in.</summary>
    readonly Dictionary<HostID, long> townOf = new Dictionary<HostID, long>();

    /// <summary>The HTTP port that the settings' entry meta URL names.</summary>
    public static int DefaultPort { get { return new Uri(GameConfig.GetEntryMetaUrl()).Port; } }

    /// <summary>A registered player with a town, whom the chain takes straight into the town.</summary>
    public Player AddPlayer(long avatarId, string nickname)
    {
        lock (sync)
            return Players[avatarId] = NewPlayer(new Player { AvatarId = avatarId, TownId = avatarId, Nickname = nickname, Outfit = new AvatarOutfit(), TutorialsDone = true });
    }

    /// <summary>A new player's avatar and town: the base that the login reads, then what each group of jobs gives.</summary>
    Player NewPlayer(Player player)
    {
        DressFromTables(player);
        var avatar = new AvatarBag { Nickname = player.Nickname, Gender = player.Gender, Outfit = player.Outfit, AvatarLevel = new AvatarLevel { Level = 1 }, AvatarMoney = new AvatarMoney(), AvatarPreferenceList = new System.Collections.Generic.List<AvatarPreference>() };
        if (player.TutorialsDone)
            avatar.Tutorial = new Tutorial { TutorialRef = int.MaxValue, State = TutorialState.Closed };
        // Every preference is sent, each on (an empty list is not written on the wire).
        foreach (QuavaRix.Blueprint.AvatarPreferenceType type in Enum.GetValues(typeof(QuavaRix.Blueprint.AvatarPreferenceType)))
            if (type != QuavaRix.Blueprint.AvatarPreferenceType.Undefined)
                avatar.AvatarPreferenceList.Add(new AvatarPreference { Type = type, Active = true });
        player.Avatar = avatar;
        player.Town = new TownBag { GroupId = (int)GroupOf(player.TownId), Relation = TownRelation.MyTown, TownName = player.Nickname, TownCreatedAt = Now,
            Resident = new Resident { AvatarId = player.AvatarId, Gender = player.Gender, Nickname = player.Nickname, LevelPoint = 1, Outfit = player.Outfit } };
        BaseState(player);
        foreach (var start in startingState)
            start(player);
        FillLists(player.Avatar);
        FillLists(player.Town);
        return player;
    }

    ESEntryPointAck EntryPoint(ESEntryPointReq req)
    {
        long avatarId;
        lock (sync)
            avatarId = req.AvatarId != 0 ? req.AvatarId : ++nextAvatarId;
        string root = "http://127.0.0.1:" + HttpPort;
        return new ESEntryPointAck
        {
            Result = ESEntryPointResult.OK,
            DispatchServerIp = "127.0.0.1",
            DispatchServerPort = DsPort,
            AvatarId = avatarId,
            ImageServerUrl = root + "/image",
            ImageDownloadUrl = root + "/image",
        };
    }

    /// <summary>The acks of the login chain; null leaves the request to the default ack.</summary>
    AckBase Handle(HostID host, ReqBase req)
    {
        Player player;
        if (req is DSAccountAuthReq)
        {
            var auth = (DSAccountAuthReq)req;
            Players.TryGetValue(auth.AvatarId, out player);
            return new DSAccountAuthAck { Result = DSAccountAuthResult.Succeed, MyTownId = player != null ? player.TownId : 0, LevelPoint = player != null ? player.Avatar.AvatarLevel.Level : (short)1 };
        }
        if (req is DSTownBookingReq)
            return new DSTownBookingAck { Result = DSTownBookingResult.Succeed, TownServerIp = "127.0.0.1", TownServerPort = TsPort, RoomId = ((DSTownBookingReq)req).TownId };
        if (req is TSAccountAuthReq)
        {
            sessions[host] = ((TSAccountAuthReq)req).AvatarId;
            return new TSAccountAuthAck { Result = TSAccountAuthResult.Succeed, SessionId = (long)host, ServerTime = Now };
        }
        long avatarId;
        sessions.TryGetValue(host, out avatarId);
        if (req is AvatarRegisterReq)
        {
            var register = (AvatarRegisterReq)req;
            Players[avatarId] = NewPlayer(new Player { AvatarId = avatarId, TownId = avatarId, Nickname = "Player" + avatarId, Gender = register.Gender, Outfit = register.Outfit });
            return new AvatarRegisterAck { Result = AvatarRegisterResult.Succeed, AvatarId = avatarId };
        }
        if (req is AvatarTownLoginVisitReq && Players.TryGetValue(avatarId, out player))
        {
            var visit = (AvatarTownLoginVisitReq)req;
            var owner = visit.TownId == 0 || visit.TownId == player.TownId ? player : TownOf(visit.TownId);
            if (owner == null)
                return new AvatarTownLoginVisitAck { Result = AvatarTownLoginVisitResult.BadTownId };
            player.ChatChannel = visit.ChatChannelRef;
            long previous;
            if (townOf.TryGetValue(host, out previous))
                ts.LeaveGroup(GroupOf(previous), host);
            townOf[host] = owner.TownId;
            ts.JoinGroup(GroupOf(owner.TownId), host, BitConverter.GetBytes(avatarId));
            var town = owner.Town;
            if (owner != player)
            {
                // Another player's town: a copy of its bag, as a visitor sees it.
                town = Copy(town);
                town.Relation = TownRelation.OtherTown;
                town.AvatarRelation = AvatarRelation.None;
            }
            return new AvatarTownLoginVisitAck { Result = AvatarTownLoginVisitResult.Succeed, AvatarBag = player.Avatar, TownBag = town };
        }
        Func<Player, ReqBase, AckBase> handler;
        if (handlers.TryGetValue(req.GetType(), out handler))
        {
            Players.TryGetValue(avatarId, out player);
            return handler(player, req);
        }
        return null;
    }
}
