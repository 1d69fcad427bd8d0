// Stand-in for the game's servers: what they push. A notice (an XNoti, a NotiBase) goes to the TS clients of a
// player, of a town (the players in it, as its P2P group holds them) or of a chat channel, in the form of a user
// message as an ack goes. Players joining and leaving a town reach the others through the town's P2P group
// (GameServer.Login.cs). The groups' answers call these:
//   Push(avatarId, noti)                      to the player's clients
//   PushToTown(townId, noti, exceptAvatarId)  to everyone in the town but the sender
//   PushToChannel(channelRef, noti, exceptAvatarId)  to everyone logged in on the chat channel but the sender
//   InTown(townId)                            the avatar ids of the players in a town
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nettention.Proud;
using QuavaRix;

public partial class GameServer
{
    public void Push(long avatarId, NotiBase noti)
    {
        Send(HostsWhere(h => sessions[h] == avatarId), noti);
    }

    public void PushToTown(long townId, NotiBase noti, long exceptAvatarId = 0)
    {
        Send(HostsWhere(h => sessions[h] != exceptAvatarId && townOf.TryGetValue(h, out long t) && t == townId), noti);
    }

    public void PushToChannel(int channelRef, NotiBase noti, long exceptAvatarId = 0)
    {
        Send(HostsWhere(h => sessions[h] != exceptAvatarId && townOf.ContainsKey(h) && Players.TryGetValue(sessions[h], out var p) && p.ChatChannel == channelRef), noti);
    }

    public List<long> InTown(long townId)
    {
        lock (sync)
            return townOf.Where(t => t.Value == townId && sessions.ContainsKey(t.Key)).Select(t => sessions[t.Key]).Distinct().ToList();
    }

    List<HostID> HostsWhere(System.Func<HostID, bool> match)
    {
        lock (sync)
            return sessions.Keys.Where(match).ToList();
    }

    void Send(List<HostID> hosts, NotiBase noti)
    {
        var output = new MemoryStream();
        new BinaryWriter(output).Write(MessageHash.ToId(noti.GetType()));
        ProtocolSerializerFactory.Create().Serialize(output, noti);
        var bytes = output.ToArray();
        foreach (var host in hosts)
            ts.SendUserMessage(host, bytes);
    }
}
