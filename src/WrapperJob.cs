/*
 * Adapts a plain IEnumerator to IJob, passing each yielded value through to the caller.
 */
using System.Collections;

public class WrapperJob : IJob
{
    private IEnumerator routine;

    public WrapperJob(IEnumerator routine)
    {
        this.routine = routine;
    }

    public IEnumerator Do()
    {
        while (routine.MoveNext())
            yield return routine.Current;
    }
}
