/*
 * A job that passes the stored payload and context to its handler on the first step and then
 * finishes at once.
 */
using System.Collections;

public class NetJob : IJob
{
    private NetJobHandler jobHandler;
    private object payload;
    private NetJobContext jobContext;

    private NetJob()
    {

    }

    public NetJob(NetJobHandler handler, object payload, NetJobContext jobContext)
    {
        this.jobHandler = handler;
        this.payload = payload;
        this.jobContext = jobContext;
    }

    public IEnumerator Do()
    {
        jobHandler(payload, jobContext);
        yield break;
    }
}
