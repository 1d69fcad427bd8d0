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

    List<FriendPaperItem> FriendsOf(long avatarId)
    {
        List<FriendPaperItem> list;
        if (!friends.TryGetValue(avatarId, out list))
            friends[avatarId] = list = new List<FriendPaperItem>();
        return list;
    }

    FriendPaperItem FriendItem(Player other)
    {
        return new FriendPaperItem { AvatarId = other.AvatarId, TownId = other.TownId, Nickname = other.Nickname, LevelPoint = 1, Relation = AvatarRelation.Friend, LoginAt = DateTime.Now };
    }

    partial void RegisterSocial()
    {
        On<AvatarPreferenceUpdateReq>((player, req) =>
        {
            foreach (var preference in req.AvatarPreferenceList)
                player.Avatar.AvatarPreferenceList.First(p => p.Type == preference.Type).Active = preference.Active;
            return new AvatarPreferenceUpdateAck { Result = AvatarPreferenceUpdateResult.Success };
        });
        On<FriendPaperReq>((player, req) => new FriendPaperAck { Result = FriendResult.Success,
            FriendPaper = new FriendPaper { PageNo = req.PageNo, ItemList = new List<FriendPaperItem>(FriendsOf(player.AvatarId)), ExpireAt = DateTime.Now.AddMinutes(5) } });
        On<FriendRecommendationListReq>((player, req) => new FriendRecommendationListAck { Result = FriendResult.Success,
            RecommendationList = Players.Values.Where(p => p != player).Select(p => new FriendRecommendation { AvatarId = p.AvatarId, Nickname = p.Nickname, LevelPoint = 1, LastLoginAt = DateTime.Now }).ToList() });
        On<FriendSearchReq>((player, req) =>
        {
            Player found;
            if (!Players.TryGetValue(req.AvatarId, out found))
                return new FriendSearchAck { Result = FriendResult.BadFriendId };
            return new FriendSearchAck { Result = FriendResult.Success, FindFriend = new FriendRecommendation { AvatarId = found.AvatarId, Nickname = found.Nickname, LevelPoint = 1, LastLoginAt = DateTime.Now } };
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
    }
}
