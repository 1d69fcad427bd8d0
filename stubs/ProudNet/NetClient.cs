// Stand-in for the Nettention.Proud client library: NetClient over TCP. Frames arrive on a reader thread
// and FrameMove delivers them to the handlers on the caller's thread, as the real library does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud
{
    public class NetClient : IRmiHost, IDisposable
    {
        public delegate void JoinServerCompleteDelegate(ErrorInfo info, ByteArray replyFromServer);
        public delegate void LeaveServerDelegate(ErrorInfo errorInfo);
        public delegate void ReceivedUserMessageDelegate(HostID sender, RmiContext rmiContext, ByteArray payload);
        public delegate void ChangeServerUdpStateDelegate(ErrorType reason);
        public delegate void ChangeP2PRelayStateDelegate(HostID remoteHostID, ErrorType reason);
        public delegate void P2PMemberJoinDelegate(HostID memberHostID, HostID groupHostID, int memberCount, ByteArray customField);
        public delegate void P2PMemberLeaveDelegate(HostID memberHostID, HostID groupHostID, int memberCount);
        public delegate void SynchronizeServerTimeDelegate();
        public delegate void ErrorInfoDelegate(ErrorInfo errorInfo);
        public delegate void ExceptionDelegate(HostID remoteID, Exception e);
        public delegate void RemoteOfflineDelegate(RemoteOfflineEventArgs args);
        public delegate void RemoteOnlineDelegate(RemoteOnlineEventArgs args);

        /// <summary>
        /// Of these handlers, the stub raises only JoinServerComplete, LeaveServer,
        /// ReceivedUserMessage, P2PMemberJoin, P2PMemberLeave and Warning; the UDP, relay,
        /// time-sync, online and offline, error, exception and information events that ProudNet
        /// raises never fire here.
        /// </summary>
        public JoinServerCompleteDelegate JoinServerCompleteHandler;
        public LeaveServerDelegate LeaveServerHandler;
        public ReceivedUserMessageDelegate ReceivedUserMessageHandler;
        public ChangeServerUdpStateDelegate ChangeServerUdpStateHandler;
        public ChangeP2PRelayStateDelegate ChangeP2PRelayStateHandler;
        public P2PMemberJoinDelegate P2PMemberJoinHandler;
        public P2PMemberLeaveDelegate P2PMemberLeaveHandler;
        public SynchronizeServerTimeDelegate SynchronizeServerTimeHandler;
        public ErrorInfoDelegate InformationHandler;
        public ErrorInfoDelegate WarningHandler;
        public ErrorInfoDelegate ErrorHandler;
        public ExceptionDelegate ExceptionHandler;
        public RemoteOfflineDelegate ServerOfflineHandler;
        public RemoteOnlineDelegate ServerOnlineHandler;
        public RemoteOfflineDelegate P2PMemberOfflineHandler;
        public RemoteOnlineDelegate P2PMemberOnlineHandler;

        readonly ConcurrentQueue<System.Action> inbox = new ConcurrentQueue<System.Action>();
        readonly List<RmiStub> stubs = new List<RmiStub>();
        readonly NetClientStats stats = new NetClientStats();
        TcpClient tcp;
        NetworkStream stream;
        int generation;

        public HostID LocalHostID { get; private set; }

        public HostID GetLocalHostID() { return LocalHostID; }

        public bool GetPublicAddress(ref IPEndPoint ipEndPoint)
        {
            var local = tcp != null && tcp.Connected ? tcp.Client.LocalEndPoint as IPEndPoint : null;
            if (local == null)
                return false;
            // This gives the socket's local endpoint, not the address at which the server sees the
            // client as ProudNet does, so behind NAT the two differ.
            ipEndPoint = local;
            return true;
        }

        public NetClientStats GetStats() { return stats; }

        public void AttachProxy(RmiProxy proxy) { proxy.core = this; }

        public void AttachStub(RmiStub stub)
        {
            stub.core = this;
            stubs.Add(stub);
        }

        /// <summary>Starts connecting; the outcome comes to JoinServerCompleteHandler from FrameMove.</summary>
        public bool Connect(NetConnectionParam param)
        {
            if (tcp != null || string.IsNullOrEmpty(param.serverIP))
                return false;
            int gen = ++generation;
            var client = new TcpClient();
            tcp = client;
            var thread = new Thread(() => Run(client, param, gen)) { IsBackground = true, Name = "ProudNet client" };
            thread.Start();
            return true;
        }

        void Run(TcpClient client, NetConnectionParam param, int gen)
        {
            NetworkStream s;
            try
            {
                client.Connect(param.serverIP, param.serverPort);
                s = client.GetStream();
                stream = s;
                Wire.Send(s, FrameKind.Hello, param.protocolVersion.Value.ToByteArray());
            }
            catch (Exception e)
            {
                Post(gen, () => { Drop(); JoinServerCompleteHandler?.Invoke(new ErrorInfo(ErrorType.TCPConnectFailure, e.Message), new ByteArray()); });
                return;
            }
            try
            {
                while (true)
                {
                    FrameKind kind;
                    var body = Wire.Receive(s, out kind);
                    if (body == null)
                        break;
                    Interlocked.Increment(ref stats.totalTcpReceiveCount);
                    Interlocked.Add(ref stats.totalTcpReceiveBytes, body.Length);
                    Post(gen, Dispatch(kind, new BinaryReader(new MemoryStream(body))));
                }
            }
            catch (Exception) { }
            Post(gen, () => { Drop(); LeaveServerHandler?.Invoke(new ErrorInfo(ErrorType.DisconnectFromRemote)); });
        }

        void Post(int gen, System.Action action)
        {
            inbox.Enqueue(() => { if (gen == generation) action(); });
        }

        System.Action Dispatch(FrameKind kind, BinaryReader r)
        {
            switch (kind)
            {
                case FrameKind.JoinReply:
                {
                    var host = (HostID)r.ReadInt32();
                    var error = (ErrorType)r.ReadInt32();
                    var comment = r.ReadString();
                    var reply = r.ReadBytes(r.ReadInt32());
                    return () =>
                    {
                        LocalHostID = error == ErrorType.Ok ? host : HostID.HostID_None;
                        if (error != ErrorType.Ok)
                            Drop();
                        JoinServerCompleteHandler?.Invoke(new ErrorInfo(error, comment), new ByteArray(reply, reply.Length));
                    };
                }
                case FrameKind.UserMessage:
                {
                    var sender = (HostID)r.ReadInt32();
                    var payload = r.ReadBytes(r.ReadInt32());
                    return () => ReceivedUserMessageHandler?.Invoke(sender, new RmiContext { sentFrom = sender }, new ByteArray(payload, payload.Length));
                }
                case FrameKind.Rmi:
                {
                    var sender = (HostID)r.ReadInt32();
                    var message = r.ReadBytes(r.ReadInt32());
                    return () =>
                    {
                        // Every RMI is marked as relayed and keeps default encryption and
                        // compression modes, whatever the sender used; ProudNet sets these from
                        // how the message actually arrived.
                        var pa = new ReceivedMessage { RemoteHostID = sender, IsRelayed = true, ReadOnlyMessage = new Message(message, message.Length) };
                        foreach (var stub in stubs)
                            if (stub.ProcessReceivedMessage(pa, null))
                                break;
                    };
                }
                case FrameKind.MemberJoin:
                {
                    var member = (HostID)r.ReadInt32();
                    var group = (HostID)r.ReadInt32();
                    var count = r.ReadInt32();
                    var custom = r.ReadBytes(r.ReadInt32());
                    return () => P2PMemberJoinHandler?.Invoke(member, group, count, new ByteArray(custom, custom.Length));
                }
                case FrameKind.MemberLeave:
                {
                    var member = (HostID)r.ReadInt32();
                    var group = (HostID)r.ReadInt32();
                    var count = r.ReadInt32();
                    return () => P2PMemberLeaveHandler?.Invoke(member, group, count);
                }
                default:
                    return () => WarningHandler?.Invoke(new ErrorInfo(ErrorType.InvalidPacketFormat, "frame " + kind));
            }
        }

        /// <summary>Delivers what has arrived since the last call, on this thread.</summary>
        public void FrameMove()
        {
            System.Action action;
            while (inbox.TryDequeue(out action))
                action();
        }

        bool Send(FrameKind kind, byte[] body)
        {
            var s = stream;
            if (s == null || LocalHostID == HostID.HostID_None)
                return false;
            try
            {
                Wire.Send(s, kind, body);
                stats.totalTcpSendCount++;
                stats.totalTcpSendBytes += body.Length;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SendUserMessage(HostID remote, RmiContext rmiContext, ByteArray payload)
        {
            // rmiContext is ignored entirely here.
            return Send(FrameKind.UserMessage, Wire.Body(w => { w.Write((int)remote); w.Write(payload.Count); w.Write(payload.data, 0, payload.Count); }));
        }

        bool IRmiHost.SendRmi(HostID[] remotes, RmiContext rmiContext, Message msg)
        {
            var bytes = msg.ToArray();
            // Only enableLoopback is taken from rmiContext: its reliability, encryption and
            // compression settings are ignored, and every call goes over the one TCP stream.
            return Send(FrameKind.Rmi, Wire.Body(w =>
            {
                w.Write(remotes.Length);
                foreach (var remote in remotes)
                    w.Write((int)remote);
                w.Write(rmiContext.enableLoopback);
                w.Write(bytes.Length);
                w.Write(bytes);
            }));
        }

        bool IRmiHost.IsSimplePacketMode() { return false; }

        void IRmiHost.PostCheckReadMessage(Message msg, string rmiName)
        {
            if (msg.ReadOffset != msg.Length)
                WarningHandler?.Invoke(new ErrorInfo(ErrorType.InvalidPacketFormat, rmiName + ": unread bytes"));
        }

        void IRmiHost.ShowNotImplementedRmiWarning(string rmiName)
        {
            WarningHandler?.Invoke(new ErrorInfo(ErrorType.Unexpected, rmiName + " is not implemented"));
        }

        void Drop()
        {
            generation++;
            try { tcp?.Close(); } catch (Exception) { }
            tcp = null;
            stream = null;
            LocalHostID = HostID.HostID_None;
        }

        public void Disconnect() { Drop(); }

        public void Dispose() { Drop(); }
    }
}
