// Stand-in for the server side of the Nettention.Proud library, used by the game-server stand-in
// (stubs/GameServer): accepts clients on TCP, gives each a HostID, delivers user messages, keeps P2P
// groups and relays RMI messages sent to a group to its members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud
{
    public class NetServer : IDisposable
    {
        /// <summary>A client that has joined; return null to accept it, or a reason to refuse it.</summary>
        public Func<HostID, string> ClientJoinHandler;
        public Action<HostID> ClientLeaveHandler;
        public Action<HostID, byte[]> ReceivedUserMessageHandler;

        readonly Dictionary<HostID, NetworkStream> clients = new Dictionary<HostID, NetworkStream>();
        readonly Dictionary<HostID, List<HostID>> groups = new Dictionary<HostID, List<HostID>>();
        TcpListener listener;
        int nextHost = (int)HostID.HostID_Last + 1;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Listens on 127.0.0.1; port 0 takes a free one.</summary>
        public void Start(int port)
        {
            // Only a loopback TCP listener is opened here, so only clients on the same machine can
            // join and all traffic goes over TCP, whereas ProudNet itself serves remote clients
            // and also uses UDP.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "ProudNet server" }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            var stream = client.GetStream();
            var host = (HostID)Interlocked.Increment(ref nextHost);
            try
            {
                FrameKind kind;
                if (Wire.Receive(stream, out kind) == null || kind != FrameKind.Hello)
                    return;
                string refusal = ClientJoinHandler?.Invoke(host);
                var error = refusal == null ? ErrorType.Ok : ErrorType.Unexpected;
                Wire.Send(stream, FrameKind.JoinReply, Wire.Body(w => { w.Write((int)host); w.Write((int)error); w.Write(refusal ?? ""); w.Write(0); }));
                if (refusal != null)
                    return;
                lock (clients)
                    clients[host] = stream;
                while (true)
                {
                    var body = Wire.Receive(stream, out kind);
                    if (body == null)
                        break;
                    var r = new BinaryReader(new MemoryStream(body));
                    if (kind == FrameKind.UserMessage)
                    {
                        r.ReadInt32();
                        ReceivedUserMessageHandler?.Invoke(host, r.ReadBytes(r.ReadInt32()));
                    }
                    else if (kind == FrameKind.Rmi)
                        Relay(host, r);
                }
            }
            catch (Exception) { }
            finally
            {
                client.Close();
                bool joined;
                lock (clients)
                    joined = clients.Remove(host);
                if (joined)
                {
                    foreach (var group in GroupsOf(host))
                        LeaveGroup(group, host);
                    ClientLeaveHandler?.Invoke(host);
                }
            }
        }

        /// <summary>
        /// In this stub every message sent to a group or peer goes through the server and is
        /// relayed from here, whereas ProudNet sends P2P messages directly between peers when it
        /// can and relays through the server only as a fallback.
        /// </summary>
        void Relay(HostID sender, BinaryReader r)
        {
            var remotes = new HostID[r.ReadInt32()];
            for (int i = 0; i < remotes.Length; i++)
                remotes[i] = (HostID)r.ReadInt32();
            bool loopback = r.ReadBoolean();
            var message = r.ReadBytes(r.ReadInt32());
            var targets = new HashSet<HostID>();
            lock (groups)
                foreach (var remote in remotes)
                {
                    List<HostID> members;
                    if (groups.TryGetValue(remote, out members))
                        targets.UnionWith(members);
                    else
                        targets.Add(remote);
                }
            if (!loopback)
                targets.Remove(sender);
            var body = Wire.Body(w => { w.Write((int)sender); w.Write(message.Length); w.Write(message); });
            foreach (var target in targets)
                SendFrame(target, FrameKind.Rmi, body);
        }

        bool SendFrame(HostID host, FrameKind kind, byte[] body)
        {
            NetworkStream stream;
            lock (clients)
                if (!clients.TryGetValue(host, out stream))
                    return false;
            try { Wire.Send(stream, kind, body); return true; }
            catch (Exception) { return false; }
        }

        public bool SendUserMessage(HostID remote, byte[] payload)
        {
            return SendFrame(remote, FrameKind.UserMessage, Wire.Body(w => { w.Write((int)HostID.HostID_Server); w.Write(payload.Length); w.Write(payload); }));
        }

        List<HostID> GroupsOf(HostID host)
        {
            lock (groups)
                return groups.Where(g => g.Value.Contains(host)).Select(g => g.Key).ToList();
        }

        /// <summary>Adds a member to a group (made on first use) and tells every member of the others.</summary>
        public void JoinGroup(HostID group, HostID member, byte[] customField)
        {
            List<HostID> members;
            lock (groups)
            {
                if (!groups.TryGetValue(group, out members))
                    groups[group] = members = new List<HostID>();
                if (members.Contains(member))
                    return;
                members.Add(member);
                members = members.ToList();
            }
            foreach (var other in members)
            {
                SendFrame(other, FrameKind.MemberJoin, Wire.Body(w => { w.Write((int)member); w.Write((int)group); w.Write(members.Count); w.Write(customField.Length); w.Write(customField); }));
                if (other != member)
                    SendFrame(member, FrameKind.MemberJoin, Wire.Body(w => { w.Write((int)other); w.Write((int)group); w.Write(members.Count); w.Write(customField.Length); w.Write(customField); }));
            }
        }

        public void LeaveGroup(HostID group, HostID member)
        {
            List<HostID> members;
            lock (groups)
            {
                if (!groups.TryGetValue(group, out members) || !members.Remove(member))
                    return;
                members = members.ToList();
            }
            foreach (var other in members.Append(member))
                SendFrame(other, FrameKind.MemberLeave, Wire.Body(w => { w.Write((int)member); w.Write((int)group); w.Write(members.Count); }));
        }

        public void Dispose()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var stream in clients.Values)
                    stream.Close();
                clients.Clear();
            }
        }
    }
}
