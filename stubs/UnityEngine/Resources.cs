// Stand-in for the game engine's (UnityEngine) Resources: assets read from data/Resources/<path>.<ext>;
// text files are TextAssets, a .prefab file is built by PrefabFile, art is a blank placeholder of the asked type, a prefab not found is a blank one, anything else not found is null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> s_Provided = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string Root => Path.Combine(Application.gameDataPath, "Resources");

        /// <summary>host/: supplies the asset at a Resources path, or of a bundle asset's file name (e.g. a prefab built in code), instead of a file.</summary>
        public static void Provide(string path, Func<Object> factory) => s_Provided[path] = factory;

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (s_Provided.ContainsKey(path)) return Provided(path, systemTypeInstance);
            // A GameObject that is asked for and not found becomes a new blank object here.
            // Unity's Resources.Load gives null for a missing asset.
            return AssetFiles.Find(Root, path, systemTypeInstance, false) ?? AssetFiles.Placeholder(path, systemTypeInstance);
        }
        // The asset that host/ supplies at path, or null (also asked by asset bundles, by the asset's file name).
        internal static Object Provided(string path, Type type)
        {
            if (!s_Provided.TryGetValue(path, out var factory)) return null;
            if (!s_Cache.TryGetValue(path, out var made) || Object.IsNull(made)) s_Cache[path] = made = factory();
            return type.IsInstanceOfType(made) ? made : null;
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { asset = Load(path, type) };
            // The request finishes before it is returned, so isDone is already true and asset is
            // already set. Unity loads in the background and completes on a later frame.
            r.Complete();
            return r;
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Array.ConvertAll(FindObjectsOfTypeAll(typeof(T)), o => (T)o);
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var list = new List<Object>(Object.EnumerateObjects(type, true));
            foreach (var o in s_Cache.Values) if (type.IsInstanceOfType(o) && !list.Contains(o)) list.Add(o);
            foreach (var o in ScriptableObject.s_Instances) if (type.IsInstanceOfType(o) && !Object.IsNull(o) && !list.Contains(o)) list.Add(o);
            return list.ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            // Nothing is unloaded here and the operation is done at once. Unity frees assets that
            // are no longer referenced over the following frames.
            op.Complete();
            return op;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Turns the files of the data folder into assets (shared by Resources and AssetBundle).
    internal static class AssetFiles
    {
        static readonly HashSet<string> s_Text = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".bytes", ".txt", ".json", ".xml", ".csv", ".htm", ".html", ".yaml", ".tsv" };
        static readonly HashSet<string> s_Image = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".exr" };
        static readonly HashSet<string> s_Audio = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".wav", ".ogg", ".mp3", ".aif" };

        // Finds path (without extension, or with it when withExtension) under root, case-insensitively.
        internal static Object Find(string root, string path, Type type, bool withExtension)
        {
            path = path.Replace('\\', '/').Trim('/');
            int slash = path.LastIndexOf('/');
            string dir = ResolveDir(root, slash < 0 ? "" : path.Substring(0, slash));
            if (dir == null) return null;
            string name = path.Substring(slash + 1);
            foreach (var f in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(f);
                if (!string.Equals(Path.GetFileNameWithoutExtension(fn), name, StringComparison.OrdinalIgnoreCase) &&
                    !(withExtension && string.Equals(fn, name, StringComparison.OrdinalIgnoreCase))) continue;
                var o = Make(f, type);
                if (o != null) return o;
            }
            return null;
        }

        // Art is not shipped: a prefab asked for and not found is a blank one (an empty asset, never active) named after it.
        internal static Object Placeholder(string path, Type type) =>
            type == typeof(GameObject) ? new GameObject(Path.GetFileName(path.Replace('\\', '/').TrimEnd('/')), true) : null;

        internal static string ResolveDir(string root, string rel)
        {
            if (!Directory.Exists(root)) return null;
            string dir = root;
            foreach (var part in rel.Split('/'))
            {
                if (part.Length == 0) continue;
                string next = null;
                foreach (var d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            return dir;
        }

        internal static Object Make(string file, Type type)
        {
            string ext = Path.GetExtension(file), name = Path.GetFileNameWithoutExtension(file);
            if (ext.Equals(".meta", StringComparison.OrdinalIgnoreCase)) return null;
            if (type == typeof(Object))
            {
                if (s_Text.Contains(ext)) type = typeof(TextAsset);
                else if (ext.Equals(".prefab", StringComparison.OrdinalIgnoreCase)) type = typeof(GameObject);
                else if (s_Image.Contains(ext)) type = typeof(Texture2D);
                else if (s_Audio.Contains(ext)) type = typeof(AudioClip);
                else if (ext.Equals(".mat", StringComparison.OrdinalIgnoreCase)) type = typeof(Material);
                else if (ext.Equals(".anim", StringComparison.OrdinalIgnoreCase)) type = typeof(AnimationClip);
                else type = typeof(TextAsset);
            }
            Object o;
            bool prefab = ext.Equals(".prefab", StringComparison.OrdinalIgnoreCase);
            if (prefab && type == typeof(GameObject)) return PrefabFile.Load(file);
            if (prefab && typeof(Component).IsAssignableFrom(type)) return PrefabFile.Load(file).GetComponent(type);
            if (type == typeof(TextAsset)) o = TextAsset.FromFile(file);
            else if (type == typeof(GameObject)) o = new GameObject(name, true);
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(4, 4);
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Material)) o = new Material((Shader)null);
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var so = ScriptableObject.CreateInstance(type);
                if (s_Text.Contains(ext)) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                o = so;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true);
                o = type == typeof(Transform) ? go.transform : go.AddComponent(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
            else return null;
            o.name = name;
            return o;
        }
    }
}
