/*
 * Runs UI jobs one at a time on a coroutine, waiting for a free UI state before each job. New jobs
 * go into a write queue while the coroutine drains the other queue. After each drain the two
 * queues swap, so jobs added during a pass run on the next pass. Awake must run first to create
 * the runner object and start the loop.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

public class UIJobManager : LockableManagerBase<UIJobManager>
{
    /// <summary>
    /// Two queues used as a double buffer; writeQueue and updateQueue always hold different
    /// indexes, 0 or 1.
    /// </summary>
    private readonly Queue<IJob>[] jobQueue = new[] {new Queue<IJob>(), new Queue<IJob>()};

    private int writeQueue;
    private int updateQueue;
    private bool isPaused;

    private JobRunner runner;

    public UIJobManager()
    {
        writeQueue = 0;
        updateQueue = 1;
    }

    public override void Awake()
    {
        base.Awake();

        if (runner == null)
        {
            var dummy = new GameObject("UI");
            GameManager.Scene.AttachRunner(dummy);
            runner = GOHelper.GetComponent<JobRunner>(dummy);
            runner.StartCoroutine(Run());
        }
    }

    /// <summary>
    /// Stopping all coroutines drops any job in progress; the loop is then restarted with empty
    /// queues.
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
            foreach (var jobs in jobQueue)
            {
                jobs.Clear();
            }
        }
    }

    public void Enqueue(IJob job)
    {
        lock (syncRoot)
        {
            jobQueue[writeQueue].Enqueue(job);
        }
    }

    public void Enqueue(Core.Action jobHandler)
    {
        lock (syncRoot)
        {
            jobQueue[writeQueue].Enqueue(new LambdaJob(jobHandler));
        }
    }

    private bool busy;

    public bool IsBusy()
    {
        return busy;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        isPaused = false;
    }

    private IEnumerator Run()
    {
        busy = false;
        while (true)
        {
            var jobs = jobQueue[updateQueue];
            // The count is checked again under the lock, since Clear may have emptied the queue
            // while the loop waited for a free UI state.
            while (jobs.Count > 0)
            {
                busy = true;
                while (!ManagerBase<UIManager>.Instance.IsFreeUIState())
                {
                    yield return null;
                }

                IJob job;
                lock (syncRoot)
                {
                    if (jobs.Count == 0)
                        break;
                    job = jobs.Dequeue();
                }
                var routine = job.Do();

                // The job's enumerator is stepped here, passing each yielded value on to Unity;
                // Pause holds it between steps, not before it starts.
                while (routine.MoveNext())
                {
                    yield return routine.Current;
                    while (isPaused)
                        yield return null;
                }
            }

            busy = false;
            // Swap edit & update queue
            lock (syncRoot)
            {
                var temp = updateQueue;
                updateQueue = writeQueue;
                writeQueue = temp;
            }

            yield return null;
        }
    }
}
