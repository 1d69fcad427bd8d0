/*
 * Static shortcuts over the JobManager and UIJobManager singletons. Push variants queue work on
 * JobManager, which runs it later on its coroutine; while the manager is locked, pushed work is
 * dropped unless ignoreLock is passed. Run variants execute immediately on the caller's stack. The
 * If variants do nothing when the flag is false or the object is null. The Town variants check
 * GameManager.IsTownJobReady when the job is reached, not when it is pushed.
 */
using System.Collections;

using Core;

public class JobHelper
{
    /// <summary>
    /// Empties both JobManager queues; a job that is already running keeps going.
    /// </summary>
    public static void Clear()
    {
        LockableManagerBase<JobManager>.Instance.Clear();
    }

    /// <summary>
    /// Stops JobManager from starting further jobs until Resume. The current job still runs to its
    /// end, and pushes are still accepted.
    /// </summary>
    public static void Pause()
    {
        LockableManagerBase<JobManager>.Instance.Pause();
    }

    public static void Resume()
    {
        LockableManagerBase<JobManager>.Instance.Resume();
    }

    /// <summary>
    /// While locked, every push without ignoreLock is dropped silently, but jobs already queued
    /// still run.
    /// </summary>
    public static void Lock()
    {
        LockableManagerBase<JobManager>.Instance.Lock();
    }

    public static void Unlock()
    {
        LockableManagerBase<JobManager>.Instance.Unlock();
    }

    /// <summary>
    /// Passing true for ignoreLock queues the job even while JobManager is locked.
    /// </summary>
    public static void Push(IJob job, bool ignoreLock)
    {
        LockableManagerBase<JobManager>.Instance.Enqueue(job, ignoreLock);
    }

    public static void Push(IEnumerator routine, bool ignoreLock)
    {
        LockableManagerBase<JobManager>.Instance.Enqueue(new WrapperJob(routine), ignoreLock);
    }

    public static void Push(IJob job)
    {
        LockableManagerBase<JobManager>.Instance.Enqueue(job);
    }

    public static void Push(IEnumerator routine)
    {
        LockableManagerBase<JobManager>.Instance.Enqueue(new WrapperJob(routine));
    }

    public static void PushIf(bool canEnqueue, IEnumerator routine)
    {
        if (canEnqueue)
            LockableManagerBase<JobManager>.Instance.Enqueue(new WrapperJob(routine));
    }

    public static void PushIf(object paramIfNotNull, IEnumerator routine)
    {
        if (paramIfNotNull != null)
            LockableManagerBase<JobManager>.Instance.Enqueue(new WrapperJob(routine));
    }

    /// <summary>
    /// A null handler is ignored; any other handler is queued as a LambdaJob.
    /// </summary>
    public static void Push(Core.Action jobHandler)
    {
        if (jobHandler != null)
            LockableManagerBase<JobManager>.Instance.Enqueue(jobHandler);
    }

    /// <summary>
    /// The GOAction is captured, and its Do is called only when the queued job is reached.
    /// </summary>
    public static void Push(GOAction jobHandler)
    {
        if (jobHandler != null)
            LockableManagerBase<JobManager>.Instance.Enqueue(() => jobHandler.Do());
    }

    public static void PushIf(object paramIfNotNull, Core.Action jobHandler)
    {
        if (paramIfNotNull != null && jobHandler != null)
            LockableManagerBase<JobManager>.Instance.Enqueue(jobHandler);
    }

    /// <summary>
    /// Town readiness is checked when the queued job is reached. If the town is not ready then, the
    /// routine is dropped, not retried.
    /// </summary>
    public static void PushTown(IEnumerator routine)
    {        
        Push(() =>
        {
            if (GameManager.IsTownJobReady())
                JobHelper.Run(routine);
        });
    }

    public static void PushTown(Core.Action routine)
    {
        Push(() =>
        {
            if (GameManager.IsTownJobReady())
                JobHelper.Run(routine);
        });
    }

    public static void PushTownIf(object paramIfNotNull, IEnumerator routine)
    {
        if (paramIfNotNull != null)
        {
            Push(() =>
            {
                if (GameManager.IsTownJobReady())
                    JobHelper.Run(routine);
            });
        }
    }

    public static void PushTownIf(object paramIfNotNull, Core.Action routine)
    {
        if (paramIfNotNull != null)
        {
            Push(() =>
            {
                if (GameManager.IsTownJobReady())
                    JobHelper.Run(routine);
            });
        }
    }

    /// <summary>
    /// Drains the routine synchronously and discards every yielded value, frame waits included, so
    /// the call returns only when the routine ends.
    /// </summary>
    public static void Run(IEnumerator routine)
    {
        while (routine.MoveNext()) ;
    }

    public static void RunIf(object paramIfNotNull, IEnumerator routine)
    {
        if (paramIfNotNull != null)
            while (routine.MoveNext()) ;
    }

    /// <summary>
    /// Runs immediately, not through the queue, when canEnqueue is true.
    /// </summary>
    public static void RunIf(bool canEnqueue, IEnumerator routine)
    {
        if (canEnqueue)
            while (routine.MoveNext()) ;
    }

    public static void Run(Core.Action jobHandler)
    {
        if (jobHandler != null)
            jobHandler();
    }

    public static void RunIf(object paramIfNotNull, Core.Action jobHandler)
    {
        if (paramIfNotNull != null && jobHandler != null)
            jobHandler();
    }

    public static void RunIf(bool canEnqueue, Core.Action jobHandler)
    {
        if (canEnqueue && jobHandler != null)
            jobHandler();
    }

    /// <summary>
    /// With viaJob, the UIJobManager enqueue is itself a JobManager job: it waits its turn in the
    /// main queue and is lost if JobManager is locked at push time. Without viaJob, the enqueue
    /// happens now.
    /// </summary>
    public static void PushUI(bool viaJob, IJob job)
    {
        if (viaJob)
            Push(() => LockableManagerBase<UIJobManager>.Instance.Enqueue(job));
        else
            LockableManagerBase<UIJobManager>.Instance.Enqueue(job);
    }

    public static void PushUI(bool viaJob, IEnumerator routine)
    {
        if (viaJob)
            Push(() => LockableManagerBase<UIJobManager>.Instance.Enqueue(new WrapperJob(routine)));
        else
            LockableManagerBase<UIJobManager>.Instance.Enqueue(new WrapperJob(routine));
    }

    /// <summary>
    /// A null handler is ignored on both paths.
    /// </summary>
    public static void PushUI(bool viaJob, Core.Action jobHandler)
    {
        if (jobHandler != null)
        {
            if (viaJob)
                Push(() => LockableManagerBase<UIJobManager>.Instance.Enqueue(jobHandler));
            else
                LockableManagerBase<UIJobManager>.Instance.Enqueue(jobHandler);
        }
    }
}
