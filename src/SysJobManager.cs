/*
 * Runs IJob coroutines one at a time inside a single Run loop started on a JobRunner object. Two
 * queues alternate roles: Enqueue writes into jobQueue[writeQueue] while Run drains
 * jobQueue[updateQueue], and the indices swap once the drained queue is empty. A job enqueued
 * during a drain therefore waits for the swap and the next pass. Lock makes Enqueue drop jobs
 * unless ignoreLock is set, and Pause stops new jobs from starting without interrupting the
 * current one.
 */
using UnityEngine;
using System.Collections;
using System;

using Core;
using System.Collections.Generic;

public class SysJobManager : LockableManagerBase<SysJobManager> {
    private const int MAX_MS_PER_FRAME = 20;

    private Queue<IJob>[] jobQueue = {
        new Queue<IJob>(),
        new Queue<IJob>()
    };

    /// <summary>
    /// Indices into jobQueue; they begin as 0 and 1 and are only ever swapped.
    /// </summary>
    private int writeQueue;
    private int updateQueue;

    private bool isPaused;

    /// <summary>
    /// While set, every Enqueue overload discards the job unless ignoreLock is true.
    /// </summary>
    private bool locked;

    private JobRunner runner;

    public SysJobManager() {
        writeQueue = 0;
        updateQueue = 1;
    }

    public override void Awake() {
        base.Awake();

        // The null check keeps a repeated Awake from starting a second Run loop.
        if (runner == null)
        {
            GameObject go = new GameObject("SysJob");
            GameManager.Scene.AttachRunner(go);
            runner = GOHelper.GetComponent<JobRunner>(go);
            runner.StartCoroutine(Run());
        }
    }

    public override void UnloadGame() {
        Clear();
        // Stopping all coroutines also ends a job in mid-run, and Run is then restarted with the
        // queues already emptied.
        runner.StopAllCoroutines();
        runner.StartCoroutine(Run());
    }

    public void Clear() {
        lock (syncRoot) {
            foreach (Queue<IJob> queue in jobQueue) {
                queue.Clear();
            }
        }
    }

    public void Enqueue(IJob job, bool ignoreLock) {
        lock (syncRoot) {
            if (ignoreLock || !locked) {
                jobQueue[writeQueue].Enqueue(job);
            }
        }
    }

    public void Enqueue(IJob job) {
        lock (syncRoot) {
            if (!locked) {
                jobQueue[writeQueue].Enqueue(job);
            }
        }
    }

    public void Enqueue(Core.Action jobHandler) {
        lock (syncRoot) {
            if (!locked) {
                // Wraps the action in a LambdaJob so it runs through the same queue.
                jobQueue[writeQueue].Enqueue(new LambdaJob(jobHandler));
            }
        }
    }

    public void Pause() {
        isPaused = true;
        LCon.Log("JobManager => Paused");
    }

    public void Resume() {
        isPaused = false;
        LCon.Log("JobManager => Resumed");
    }

    public void Lock() {
        locked = true;
        LCon.Log("JobManager => Locked");
    }

    public void Unlock() {
        locked = false;
        LCon.Log("JobManager => Unlocked");
    }

    private IEnumerator Run() {
        while (true)
        {
            Queue<IJob> jobs = jobQueue[updateQueue];
            while (jobs.Count > 0)
            {
                // Paused, the loop yields a frame per check and dequeues nothing; a job already
                // running still finishes.
                if (isPaused)
                {
                    yield return null;
                }
                else
                {
                    IJob job;
                    lock (syncRoot) {
                        job = jobs.Dequeue();
                    }

                    IEnumerator routine = job.Do();
                    // The job's yielded values are forwarded, so its frame waits and yield
                    // instructions apply to this runner.
                    while (routine.MoveNext())
                    {
                        yield return routine.Current;
                    }
                }
            }

            // Swapped under syncRoot so Enqueue never writes into a queue while it becomes the
            // drained one.
            lock (syncRoot) {
                int temp = updateQueue;
                updateQueue = writeQueue;
                writeQueue = temp;
            }

            yield return null;
        }
    }
}
