// Stand-in for the game engine's (UnityEngine) MonoBehaviour: lifecycle messages found by name through
// reflection, coroutines and Invoke, all driven by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_EnableCalled, m_Started, m_StartQueued;

        public static void print(object message) => Debug.Log(message);

        // ---- messages ----
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_Messages = new ConcurrentDictionary<(Type, string), MethodInfo>();

        // A lifecycle message: the method of that name, without parameters (OnApplicationPause/Focus: one bool;
        // OnTriggerEnter/Exit: the other collider).
        internal static MethodInfo Message(Type type, string name) => s_Messages.GetOrAdd((type, name), key =>
        {
            int count = key.Item2 == "OnApplicationPause" || key.Item2 == "OnApplicationFocus" || key.Item2 == "OnTriggerEnter" || key.Item2 == "OnTriggerExit" ? 1 : 0;
            for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == key.Item2 && m.GetParameters().Length == count && !m.IsGenericMethodDefinition) return m;
            return null;
        });

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                        return m;
                }
            return null;
        }

        internal object Call(string message, object arg = null)
        {
            MethodInfo m = Message(GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
        internal bool HasMessage(string message) => Message(GetType(), message) != null;

        // Brings Awake/OnEnable/OnDisable in line with the object's state.
        internal void UpdateActivation()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                Call("Awake");
                if (m_Destroyed) return;
                active = m_GameObject.activeInHierarchy;
            }
            bool run = active && m_Enabled;
            if (run && !m_EnableCalled)
            {
                m_EnableCalled = true;
                if (!m_StartQueued) { m_StartQueued = true; PlayerLoop.QueueStart(this); }
                PlayerLoop.Register(this);
                Call("OnEnable");
            }
            else if (!run && m_EnableCalled)
            {
                m_EnableCalled = false;
                Call("OnDisable");
            }
            if (!active) StopAllCoroutines();
        }

        internal void Teardown()
        {
            if (m_EnableCalled) { m_EnableCalled = false; Call("OnDisable"); }
            StopAllCoroutines();
            CancelInvoke();
            if (m_Awoken) Call("OnDestroy");
            m_Destroyed = true;
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return new Coroutine(this, null, null) { m_Done = true };
            }
            var c = new Coroutine(this, routine, null);
            PlayerLoop.StartRoutine(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            c.m_MethodName = methodName;
            return c;
        }
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopRoutines(this, c => c.m_Root == routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) PlayerLoop.StopRoutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) => PlayerLoop.StopRoutines(this, c => c.m_MethodName == methodName);
        public void StopAllCoroutines() => PlayerLoop.StopRoutines(this, c => true);

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => PlayerLoop.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvokes(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);
    }
}
