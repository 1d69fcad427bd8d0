// Stand-in for the Nettention.Proud client library: the value types, ids and callbacks that the game uses.
using System;

namespace Nettention.Proud
{
    public enum HostID { HostID_None = 0, HostID_Server = 1, HostID_Last = 2 }

    public enum RmiID { RmiID_None = 0, RmiID_Last = 65535 }

    public enum ErrorType { Ok = 0, Unexpected, TCPConnectFailure, DisconnectFromRemote, ProtocolVersionMismatch, InvalidPacketFormat }

    public enum DetailType { None = 0 }

    public enum EncryptMode { EM_None = 0, EM_Secure, EM_Fast }

    public enum CompressMode { CM_None = 0 }

    public enum MessagePriority { Medium = 0 }

    public enum MessageReliability { Reliable = 0, Unreliable }

    public class ErrorInfo
    {
        public ErrorType errorType;
        public DetailType detailType;
        public HostID remote;
        public string comment = "";

        public ErrorInfo(ErrorType type, string comment = "")
        {
            errorType = type;
            this.comment = comment;
        }

        public override string ToString() { return errorType + ": " + comment; }
    }

    /// <summary>Bytes of a message; Count may be less than the buffer's length.</summary>
    public class ByteArray
    {
        public byte[] data;
        public int Count;

        public ByteArray() : this(new byte[0], 0) { }

        public ByteArray(byte[] data, int count)
        {
            this.data = data;
            Count = count;
        }

        public override string ToString() { return "ByteArray(" + Count + ")"; }
    }

    public class RmiContext
    {
        public static readonly RmiContext ReliableSend = new RmiContext(MessageReliability.Reliable);
        public static readonly RmiContext UnreliableSend = new RmiContext(MessageReliability.Unreliable);

        public MessageReliability reliability;
        public HostID sentFrom;
        public bool relayed;
        public object hostTag;
        public EncryptMode encryptMode;
        public CompressMode compressMode;
        public long uniqueID;
        public bool enableLoopback = true;

        public RmiContext() { }

        public RmiContext(MessageReliability reliability) { this.reliability = reliability; }
    }

    public class ProtocolVersion
    {
        public Guid Value;

        public void Set(Guid value) { Value = value; }
    }

    public class NetConnectionParam
    {
        public ProtocolVersion protocolVersion = new ProtocolVersion();
        public string serverIP;
        public ushort serverPort;
        public bool enableAutoConnectionRecovery;
    }

    public class NetClientStats
    {
        public bool serverUdpEnabled;
        public int directP2PEnabledPeerCount;
        public int remotePeerCount;
        public long totalTcpSendBytes;
        public long totalTcpReceiveBytes;
        public long totalTcpSendCount;
        public long totalTcpReceiveCount;
        public long totalUdpSendBytes;
        public long totalUdpReceiveBytes;
        public long totalUdpSendCount;
        public long totalUdpReceiveCount;
    }

    public class RemoteOfflineEventArgs
    {
        public HostID remoteHostID;
        public ErrorInfo errorInfo;
    }

    public class RemoteOnlineEventArgs
    {
        public HostID remoteHostID;
    }

    public class BeforeRmiSummary
    {
        public RmiID rmiID;
        public string rmiName;
        public HostID hostID;
        public object hostTag;
    }

    public class AfterRmiSummary
    {
        public RmiID rmiID;
        public string rmiName;
        public HostID hostID;
        public object hostTag;
        public long elapsedTime;
    }

    public delegate void BeforeRmiInvocationDelegate(BeforeRmiSummary summary);
    public delegate void AfterRmiInvocationDelegate(AfterRmiSummary summary);

    public static class PreciseCurrentTime
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static long GetTimeMs() { return clock.ElapsedMilliseconds; }
    }
}
