// Stand-in for the game engine's (UnityEngine.SceneManagement) scenes: each scene's objects are built by an
// action that host/ registers per scene name; a single-mode load destroys what is not marked DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public string name => SceneManager.Info(m_Handle)?.name;
        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return Array.FindAll(GameObject.All(), go => !go.m_Destroyed && go.transform.parent == null && go.m_SceneHandle == h);
        }
        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal class SceneInfo { public string name; public int buildIndex; public bool loaded; }

        static readonly List<(string name, Action build)> s_Registered = new List<(string, Action)>();
        static readonly Dictionary<int, SceneInfo> s_Scenes = new Dictionary<int, SceneInfo>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Queue = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int s_NextHandle = 2;
        static int s_Active = 1;
        static int s_Loading;
        internal const int DontDestroyHandle = -1;

        static SceneManager()
        {
            s_Scenes[1] = new SceneInfo { name = "", buildIndex = -1, loaded = true };
            s_Scenes[DontDestroyHandle] = new SceneInfo { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>host/: registers the builder that creates the objects of a scene (build index = order of registration).</summary>
        public static void RegisterScene(string name, Action build)
        {
            int i = s_Registered.FindIndex(r => r.name == name);
            if (i >= 0) s_Registered[i] = (name, build); else s_Registered.Add((name, build));
        }
        public static Scene GetActiveScene() => new Scene(s_Active);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_Queue.Add((sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Progress is 0.9 from the start here. In Unity it rises from 0 while loading and only
            // holds at 0.9 when allowSceneActivation is false.
            var op = new AsyncOperation { progress = 0.9f };
            s_Queue.Add((sceneName, mode, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in s_Scenes) if (s.Key > 0 && s.Value.loaded && s.Value.name == name) return new Scene(s.Key);
            return new Scene(0);
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Unload(GetSceneByName(sceneName).m_Handle);
            // The scene's objects are destroyed, and sceneUnloaded is raised, before this returns,
            // and the operation is already done. Unity unloads the scene over later frames.
            op.Complete();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.name);

        static string NameOf(int index) => index >= 0 && index < s_Registered.Count ? s_Registered[index].name : "#" + index;
        internal static SceneInfo Info(int handle) => s_Scenes.TryGetValue(handle, out var i) ? i : null;
        internal static Scene SceneOf(int handle) => new Scene(handle);
        internal static int CurrentHandle => s_Loading != 0 ? s_Loading : s_Active;

        // Called by PlayerLoop at the start of a frame: loads what LoadScene(Async) queued.
        internal static void ProcessLoads()
        {
            // Loads queued while these load wait for the next frame, as the engine does.
            for (int n = s_Queue.Count; n > 0 && s_Queue.Count > 0; n--)
            {
                var item = s_Queue[0];
                if (item.op != null && !item.op.allowSceneActivation) return;
                s_Queue.RemoveAt(0);
                Load(item.name, item.mode);
                item.op?.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            int index = s_Registered.FindIndex(r => r.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var s in new List<int>(s_Scenes.Keys))
                    if (s > 0 && s_Scenes[s].loaded) Unload(s);
            int handle = s_NextHandle++;
            s_Scenes[handle] = new SceneInfo { name = name, buildIndex = index, loaded = true };
            var old = GetActiveScene();
            if (mode == LoadSceneMode.Single || !Info(s_Active).loaded) s_Active = handle;
            s_Loading = handle;
            try { s_Registered[index].build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Loading = 0; }
            Time.levelLoadTime = Time.time;
            var scene = new Scene(handle);
            if (s_Active != old.m_Handle) activeSceneChanged?.Invoke(old, GetActiveScene());
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(int handle)
        {
            var info = Info(handle);
            if (info == null || !info.loaded || handle <= 0) return;
            foreach (var go in new Scene(handle).GetRootGameObjects()) Object.DestroyNow(go);
            info.loaded = false;
            sceneUnloaded?.Invoke(new Scene(handle));
        }
    }
}
