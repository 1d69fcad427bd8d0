/*
 * Wraps a Core.Action as a job that calls it on the first MoveNext and ends without yielding, so
 * JobManager moves straight on.
 */
using System.Collections;

using Core;

public class LambdaJob : IJob
{
    private Core.Action jobHandler;

    public LambdaJob(Core.Action jobHandler)
    {
        this.jobHandler = jobHandler;
    }

    public IEnumerator Do()
    {
        jobHandler();
        yield break;
    }
}
