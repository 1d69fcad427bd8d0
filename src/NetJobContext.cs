/*
 * Carries how an acknowledgement is handled: the handler, whether it runs as a job, and an
 * optional UI context. Ack, Ack<T> and AckAsJob set the handler and the flag and return the same
 * instance, so they chain after construction.
 */
using Core;

public class NetJobContext
{
    public bool ackAsJob;
    public NetJobHandler ackHandler;
    public UIContextBase uiContext;

    public NetJobContext()
    {

    }

    public NetJobContext(bool ackAsJob, NetJobHandler ackHandler)
    {
        this.ackAsJob = ackAsJob;
        this.ackHandler = ackHandler;
    }

    public NetJobContext(bool ackAsJob, NetJobHandler ackHandler, UIContextBase uiContext)
        : this(ackAsJob, ackHandler)
    {
        this.uiContext = uiContext;
    }

    public NetJobContext Ack(NetJobHandler ackHandler)
    {
        this.ackAsJob = false;
        this.ackHandler = ackHandler;
        return this;
    }

    public NetJobContext Ack<T>(Core.Action<T, NetJobContext> ackHandler) where T : class
    {
        this.ackAsJob = false;
        // The payload is cast with as, so a payload of another type reaches the typed handler as
        // null.
        this.ackHandler = (payload, _) => ackHandler(payload as T, _);
        return this;
    }

    public NetJobContext AckAsJob(NetJobHandler ackHandler)
    {
        this.ackAsJob = true;
        this.ackHandler = ackHandler;
        return this;
    }
}
