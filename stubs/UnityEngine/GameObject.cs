// Stand-in for the game engine's (UnityEngine) GameObject: active state, name, tag, layer, components, messages, Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal int m_SceneHandle;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        // An asset (a prefab from Resources or a bundle) is in no scene: never active, never found.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            m_IsAsset = asset;
            m_SceneHandle = asset ? 0 : SceneManagement.SceneManager.CurrentHandle;
            if (!asset) lock (PlayerLoop.Gate) s_All.Add(this);
        }
        internal readonly bool m_IsAsset;

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is taken as a tag here, while Unity rejects a tag that is not defined in its
        /// tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer here, while Unity reports an error for a layer outside 0
        /// to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf || t.gameObject.m_IsAsset) return false;
                return !m_Destroyed;
            }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            m_ActiveSelf = value;
            ActivateTree();
        }
        public bool CompareTag(string tag) => this.tag == tag;

        // Runs Awake/OnEnable/OnDisable of every behaviour below whose active state changed.
        internal void ActivateTree()
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.UpdateActivation();
            Renderer.Changed(this);
            foreach (var child in m_Transform.m_Children.ToArray())
                child.gameObject.ActivateTree();
        }

        internal void DestroyTree(bool detach)
        {
            if (m_Destroyed) return;
            foreach (var child in m_Transform.m_Children.ToArray())
                child.gameObject.DestroyTree(false);
            Renderer.Destroying(this);
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.Teardown();
            foreach (var c in m_Components) c.m_Destroyed = true;
            m_Destroyed = true;
            if (detach && m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.RemoveAll(x => ReferenceEquals(x, m_Transform));
            lock (PlayerLoop.Gate) s_All.RemoveAll(x => ReferenceEquals(x, this));
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            foreach (var attr in componentType.GetCustomAttributes<RequireComponent>(true))
                if (attr.m_Type != null && GetComponent(attr.m_Type) == null && !attr.m_Type.IsAbstract) AddComponent(attr.m_Type);
            if (c is MonoBehaviour mb) mb.UpdateActivation();
            else if (c is Renderer) Renderer.Changed(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() => GetComponentsIn<T>(false, false, false).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponentsIn<T>(false, false, false)); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var l = GetComponentsIn<T>(true, false, includeInactive, null, true);
            return l.Count > 0 ? l[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsIn<T>(true, false, false).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsIn<T>(true, false, includeInactive).ToArray();

        public T GetComponentInParent<T>()
        {
            var l = GetComponentsIn<T>(false, true, false, null, true);
            return l.Count > 0 ? l[0] : default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive) => GetComponentsIn<T>(false, true, includeInactive).ToArray();

        List<T> GetComponentsIn<T>(bool children, bool parents, bool includeInactive, Type type = null, bool firstOnly = false)
        {
            type = type ?? typeof(T);
            var result = new List<T>();
            void Collect(GameObject go, bool checkActive)
            {
                if (firstOnly && result.Count > 0) return;
                if (checkActive && !includeInactive && !go.activeInHierarchy) return;
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        result.Add((T)(object)c);
                        if (firstOnly) return;
                    }
                if (children)
                    foreach (var child in go.m_Transform.m_Children)
                        if (!child.gameObject.m_Destroyed) Collect(child.gameObject, true);
            }
            if (parents)
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                    foreach (var c in t.gameObject.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) { result.Add((T)(object)c); if (firstOnly) return result; }
                }
                return result;
            }
            Collect(this, children);
            return result;
        }
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static bool Deliver(GameObject go, string methodName, object value)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = MonoBehaviour.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                any = true;
                try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            return any;
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            foreach (var go in All())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    // A path that starts with "/" starts at a root object; any other starts at an object of any depth.
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if ((go.m_Transform.m_Parent == null || name[0] != '/') && go.name == path.Substring(0, slash))
                    {
                        var t = go.m_Transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException; the stub keeps no list of defined tags.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in All())
                if (!go.m_Destroyed && go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Array.FindAll(All(), go => !go.m_Destroyed && go.activeInHierarchy && go.tag == tag);
        internal static GameObject[] All() { lock (PlayerLoop.Gate) return s_All.ToArray(); }

    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
