// Stand-in for the Nettention.Proud client library: the base classes of generated RMI proxies and stubs.
using System;

namespace Nettention.Proud
{
    /// <summary>What a proxy or stub is attached to.</summary>
    public interface IRmiHost
    {
        bool IsSimplePacketMode();
        bool SendRmi(HostID[] remotes, RmiContext rmiContext, Message msg);
        void PostCheckReadMessage(Message msg, string rmiName);
        void ShowNotImplementedRmiWarning(string rmiName);
    }

    public abstract class RmiProxy
    {
        protected internal IRmiHost core;

        public abstract RmiID[] GetRmiIDList();

        protected bool RmiSend(HostID[] remotes, RmiContext rmiContext, Message msg, string rmiName, RmiID rmiID)
        {
            return core != null && core.SendRmi(remotes, rmiContext, msg);
        }
    }

    public abstract class RmiStub
    {
        protected internal IRmiHost core;
        public bool enableNotifyCallFromStub;
        public bool enableStubProfiling;

        public abstract RmiID[] GetRmiIDList { get; }

        public abstract bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag);

        protected void ShowUnknownHostIDWarning(HostID remote)
        {
            Console.WriteLine("[ProudNet] message from an unknown host " + remote);
        }

        protected void NotifyCallFromStub(RmiID rmiID, string rmiName, string args)
        {
            Console.WriteLine("[ProudNet] " + rmiName + "(" + args + ")");
        }
    }
}
