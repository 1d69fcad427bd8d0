/*
 * Runs queued jobs one after another on a single coroutine hosted by a JobRunner GameObject. Two
 * queues form a double buffer: Enqueue always writes to jobQueue[writeQueue], while Run drains
 * jobQueue[updateQueue]. When the drained queue is empty, the two indexes swap under syncRoot and
 * a frame passes; for example, write 0 and update 1 become write 1 and update 0. A job pushed
 * while another runs therefore waits until the current batch ends. Values a job yields are passed
 * up to Unity, so a wait inside one job holds up every later job.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Core;

public class JobManager : LockableManagerBase<JobManager>
{
    private const int MAX_MS_PER_FRAME = 20;

    private int writeQueue;
    private int updateQueue;
    private bool isPaused;
    private bool locked;
    private JobRunner runner;
    private Queue<IJob>[] jobQueue = new Queue<IJob>[]
    {
        new Queue<IJob>(),
        new Queue<IJob>()
    };

    public JobManager() : base()
    {
        writeQueue = 0;
        updateQueue = 1;
    }

    /// <summary>
    /// The runner is created only once; later Awake calls keep the existing coroutine.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        if (runner == null)
        {
            GameObject obj = new GameObject("Job");
            GameManager.Scene.AttachRunner(obj);
            runner = GOHelper.GetComponent<JobRunner>(obj);
            runner.StartCoroutine(Run());
        }
    }

    /// <summary>
    /// Stopping the runner's coroutines also stops any job in progress, because jobs run inside
    /// Run. Run is then restarted on empty queues.
    /// </summary>
    public override void UnloadGame()
    {
        Clear();
        runner.StopAllCoroutines();
        runner.StartCoroutine(Run());
    }

    public void Clear()
    {
        lock (syncRoot)
        {
            for (int i = 0; i < jobQueue.Length; ++i)
            {
                jobQueue[i].Clear();
            }
        }
    }

    public void Enqueue(IJob job, bool ignoreLock)
    {
        lock (syncRoot)
        {
            if (ignoreLock || !locked)
                jobQueue[writeQueue].Enqueue(job);
        }
    }

    public void Enqueue(IJob job)
    {
        lock (syncRoot)
        {
            if (!locked)
                jobQueue[writeQueue].Enqueue(job);
        }
    }

    public void Enqueue(Core.Action jobHandler)
    {
        lock (syncRoot)
        {
            if (!locked)
                jobQueue[writeQueue].Enqueue(new LambdaJob(jobHandler));
        }
    }

    public void Pause()
    {
        isPaused = true;
        LCon.Log(this.GetType().Name + " => Paused");
    }

    public void Resume()
    {
        isPaused = false;
        LCon.Log(this.GetType().Name + " => Resumed");
    }

    public void Lock()
    {
        locked = true;
        LCon.Log(this.GetType().Name + " => Locked");
    }

    public void Unlock()
    {
        locked = false;
        LCon.Log(this.GetType().Name + " => Unlocked");
    }

    private IEnumerator Run()
    {
        while (true)
        {
            Queue<IJob> jobs = jobQueue[updateQueue];
            while (jobs.Count > 0)
            {
                // Pause is checked only before the next job is taken; while paused, nothing is
                // dequeued and a frame passes on each loop.
                if (isPaused)
                {
                    yield return null;
                    continue;
                }

                IJob job;
                lock (syncRoot)
                {
                    // Rechecked under the lock because the Count above is read without it.
                    if (jobs.Count == 0)
                        break;
                    job = jobs.Dequeue();
                }
                IEnumerator routine = job.Do();
                while (routine.MoveNext())
                    yield return routine.Current;
            }

            // Swap read/write pointer
            lock (syncRoot)
            {
                int temp = updateQueue;
                // The swap happens under syncRoot, so a job pushed from another thread lands
                // wholly before or after it.
                updateQueue = writeQueue;
                writeQueue = temp;
            }

            yield return null;
        }
    }
}
