// Stand-in for the game engine's (UnityEngine) player loop: the public entry that host/ drives frame by frame.
// A frame: advance Time (by no less than a frame of the engine's frame rate, the screen's 60 a second), take the input, load queued scenes, Start, the physics step (triggers), Update, Invoke, coroutines, the animations' events, LateUpdate, the render (what the camera
// sees: OnBecameVisible/OnBecameInvisible), end-of-frame coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> s_Registered = new HashSet<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> s_Destroys = new List<(Object, float)>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrameClock;
        static bool s_EndOfFrame;
        /// <summary>The engine runs on one thread at a time: frames and the registries lock this.</summary>
        internal static readonly object Gate = new object();

        class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

        /// <summary>Seconds a frame lasts when RunFrame is given no duration and frames run faster than real time; 0 = real elapsed time.</summary>
        public static float FixedFrameSeconds { get; set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        internal static float RealTime => (float)s_Clock.Elapsed.TotalSeconds;

        /// <summary>Runs one frame lasting the real time elapsed since the previous one, but no less than a frame of the rate
        /// the engine holds its frames to: Application.targetFrameRate, else the screen's refresh, 60 a second (or
        /// FixedFrameSeconds when set).</summary>
        public static void RunFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds, least = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            // Unlike the engine, this stub does not wait out the rest of a short frame: it reports
            // at least one frame of the target rate as game time, so 0.004 s of real time at the
            // default 60 a second gives a dt of about 0.0167 s.
            float dt = FixedFrameSeconds > 0f ? FixedFrameSeconds : (float)Math.Min(Math.Max(now - s_LastFrameClock, least), Time.maximumDeltaTime);
            RunFrame(dt);
        }

        /// <summary>Runs one frame lasting deltaSeconds of game time.</summary>
        public static void RunFrame(float deltaSeconds)
        {
            lock (Gate) Frame(deltaSeconds);
        }

        static void Frame(float deltaSeconds)
        {
            s_LastFrameClock = s_Clock.Elapsed.TotalSeconds;
            Time.Advance(deltaSeconds);
            Input.NextFrame();
            SceneManagement.SceneManager.ProcessLoads();
            RunStarts();
            // This stub calls no FixedUpdate and asks for one physics step each frame, whereas the
            // engine steps physics and FixedUpdate on a fixed timestep, zero or more times per
            // frame.
            Physics.Simulate();
            foreach (var mb in Snapshot()) if (Runs(mb)) mb.Call("Update");
            RunInvokes();
            StepRoutines(false);
            Animation.SendEvents();
            foreach (var mb in Snapshot()) if (Runs(mb)) mb.Call("LateUpdate");
            Renderer.Render();
            s_EndOfFrame = true;
            try { StepRoutines(true); } finally { s_EndOfFrame = false; }
            // Delayed destroys run here, after the render and the end-of-frame coroutines, whereas
            // the engine destroys objects after the Update loop but before rendering.
            RunDestroys();
        }

        /// <summary>Runs frames until the condition holds (true) or maxFrames frames ran (false); frameSeconds &lt;= 0 uses real time.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames, float frameSeconds = 0f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (frameSeconds > 0f) RunFrame(frameSeconds); else RunFrame();
            }
            return condition();
        }

        /// <summary>Runs frames in real time (sleeping frameMilliseconds between them) until the condition holds or the timeout passes.</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout, int frameMilliseconds = 10)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed > timeout) return false;
                RunFrame();
                if (frameMilliseconds > 0) System.Threading.Thread.Sleep(frameMilliseconds);
            }
            return true;
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
        public static void Pause(bool paused) { foreach (var mb in Snapshot()) if (mb.isActiveAndEnabled) mb.Call("OnApplicationPause", paused); }
        /// <summary>Sends OnApplicationFocus(focused) to every active behaviour.</summary>
        public static void Focus(bool focused) { foreach (var mb in Snapshot()) if (mb.isActiveAndEnabled) mb.Call("OnApplicationFocus", focused); }

        /// <summary>Ends the program's run: OnApplicationQuit, then every object destroyed, PlayerPrefs saved.</summary>
        public static void Quit()
        {
            lock (Gate) QuitLocked();
        }

        static void QuitLocked()
        {
            Application.isPlaying = false;
            foreach (var mb in Snapshot()) if (mb.isActiveAndEnabled) mb.Call("OnApplicationQuit");
            foreach (var go in GameObject.All())
                if (go.transform.parent == null) Object.DestroyNow(go);
            PlayerPrefs.Save();
        }

        // ---- behaviours ----
        internal static void Register(MonoBehaviour mb) { lock (Gate) if (s_Registered.Add(mb)) s_Behaviours.Add(mb); }
        internal static void QueueStart(MonoBehaviour mb) { lock (Gate) s_PendingStart.Add(mb); }
        static bool Runs(MonoBehaviour mb) => mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed;

        static MonoBehaviour[] Snapshot()
        {
            lock (Gate) return SnapshotLocked();
        }

        static MonoBehaviour[] SnapshotLocked()
        {
            s_Behaviours.RemoveAll(mb => { if (mb.m_Destroyed) { s_Registered.Remove(mb); return true; } return false; });
            return s_Behaviours.ToArray();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10 && s_PendingStart.Count > 0; round++)
            {
                var batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_Destroyed || mb.m_Started) continue;
                    if (!mb.m_EnableCalled) { s_PendingStart.Add(mb); continue; }
                    mb.m_Started = true;
                    if (mb.Call("Start") is IEnumerator routine && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                        mb.StartCoroutine(routine);
                }
                bool progress = false;
                foreach (var mb in s_PendingStart) if (mb.m_EnableCalled) progress = true;
                if (!progress) break;
            }
        }

        // ---- coroutines ----
        internal static void StartRoutine(Coroutine c)
        {
            lock (Gate)
            {
                s_Routines.Add(c);
                Advance(c);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            lock (Gate)
                foreach (var c in s_Routines.ToArray())
                    if (c.m_Owner == owner && !c.m_Done && match(c)) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            s_Routines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (c.m_StepFrame == Time.frameCount) return false;
            switch (w)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= c.m_ResumeAt;
                case Coroutine other: return other.m_Done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (var c in s_Routines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.m_StepFrame = Time.frameCount;
            while (!c.m_Done && c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                if (y is WaitForSeconds ws) c.m_ResumeAt = Time.time + ws.m_Seconds;
                if (y is WaitForEndOfFrame && !s_EndOfFrame) return;
                if (y is Coroutine other && other.m_Done) continue;
                return;
            }
            if (!c.m_Done) Finish(c);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            lock (Gate) s_Invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            lock (Gate) s_Invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            lock (Gate) return s_Invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.target.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.time < e.at || !s_Invokes.Contains(e)) continue;
                if (e.repeat > 0f) e.at += e.repeat; else s_Invokes.Remove(e);
                var m = MonoBehaviour.FindMethod(e.target.GetType(), e.method, null);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                try { m.Invoke(e.target, null); }
                catch (System.Reflection.TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object obj, float delay) { lock (Gate) s_Destroys.Add((obj, Time.time + delay)); }

        static void RunDestroys()
        {
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.at > Time.time) continue;
                s_Destroys.Remove(d);
                Object.DestroyNow(d.obj);
            }
        }
    }
}
