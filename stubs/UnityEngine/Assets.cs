// Stand-in for the game engine's (UnityEngine) TextAsset, ScriptableObject and AssetBundle:
// a bundle is the folder data/AssetBundles/<bundle name> (none: an empty bundle); LoadAsset finds a file by its path inside it or its file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_File;
        byte[] m_Bytes;

        public TextAsset() { m_Bytes = new byte[0]; }
        internal TextAsset(string file, bool fromFile) { m_File = file; }
        internal static TextAsset FromFile(string file) => new TextAsset(file, true);

        public byte[] bytes => m_Bytes ??= File.ReadAllBytes(m_File);
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> s_Instances = new List<ScriptableObject>();

        public ScriptableObject() { s_Instances.Add(this); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Call("Awake");
            so.Call("OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        void Call(string message)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var m = t.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_Loaded = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
        readonly string m_Dir;

        AssetBundle(string dir, string bundleName) { m_Dir = dir; name = bundleName; }

        internal static string Root => Path.Combine(Application.gameDataPath, "AssetBundles");

        // The bundle named by a path or URL: a folder itself, or data/AssetBundles/<file name without extension>.
        internal static AssetBundle Open(string pathOrUrl)
        {
            if (string.IsNullOrEmpty(pathOrUrl)) return null;
            string p = pathOrUrl;
            if (p.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) p = new Uri(p).LocalPath;
            int q = p.IndexOfAny(new[] { '?', '#' });
            if (q >= 0) p = p.Substring(0, q);
            p = p.TrimEnd('/', '\\');
            string bundleName = Path.GetFileNameWithoutExtension(p);
            if (s_Loaded.TryGetValue(bundleName, out var loaded)) return loaded;
            // The game names its bundles in snake case ("game_data"); the data folder by the bundle type ("GameData").
            string dir = Directory.Exists(p) && !p.Contains("://") ? p : AssetFiles.ResolveDir(Root, bundleName) ?? AssetFiles.ResolveDir(Root, bundleName.Replace("_", ""));
            // A bundle whose folder is not shipped (art) is an empty one: what is asked of it is a blank placeholder.
            return s_Loaded[bundleName] = new AssetBundle(dir, bundleName);
        }

        /// <summary>
        /// Never null for a bundle that is not there: a name without a shipped folder gives an
        /// empty bundle, whereas the engine's LoadFromFile returns null when the file cannot be
        /// loaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => Open(path);
        public static AssetBundle LoadFromMemory(byte[] binary) => OpenFromBytes(binary);
        // Bytes of a bundle are its name (what the stand-in server sends for a bundle).
        static AssetBundle OpenFromBytes(byte[] binary) => binary == null ? null : Open(Encoding.UTF8.GetString(binary).Trim());


        string Locate(string assetName)
        {
            if (m_Dir == null) return null;
            string n = assetName.Replace('\\', '/').Trim('/');
            string[] parts = n.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                string rel = string.Join("/", parts, i, parts.Length - i);
                string f = FileAt(rel);
                if (f != null) return f;
            }
            string file = Path.GetFileName(n);
            foreach (var f in Directory.GetFiles(m_Dir, "*", SearchOption.AllDirectories))
            {
                string fn = Path.GetFileName(f);
                if (string.Equals(fn, file, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(fn), file, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        string FileAt(string rel)
        {
            int slash = rel.LastIndexOf('/');
            string dir = AssetFiles.ResolveDir(m_Dir, slash < 0 ? "" : rel.Substring(0, slash));
            if (dir == null) return null;
            string name = rel.Substring(slash + 1);
            foreach (var f in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(f);
                if (string.Equals(fn, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(fn), name, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        public bool Contains(string name) => !m_Destroyed && Locate(name) != null;
        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed || string.IsNullOrEmpty(name)) return null;
            string f = Locate(name);
            // An asset that is not found comes back as a provided object or a placeholder, not as
            // the null the engine returns.
            return f == null ? Resources.Provided(Path.GetFileName(name), type ?? typeof(Object)) ?? AssetFiles.Placeholder(name, type) : AssetFiles.Make(f, type ?? typeof(Object));
        }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            // The request is already done when it is returned, so a coroutine that yields it goes
            // on at once; the engine's request finishes on a later frame.
            var r = new AssetBundleRequest { asset = LoadAsset(name, type) };
            r.Complete();
            return r;
        }
        // Names as the engine gives them: "assets/abs/<bundle>/<path in the folder>", lower case.
        public string[] GetAllAssetNames()
        {
            var names = new List<string>();
            if (m_Dir == null) return names.ToArray();
            foreach (var f in Directory.GetFiles(m_Dir, "*", SearchOption.AllDirectories))
                names.Add(("assets/abs/" + name + "/" + Path.GetRelativePath(m_Dir, f).Replace('\\', '/')).ToLowerInvariant());
            return names.ToArray();
        }
        /// <summary>
        /// The argument is ignored, so nothing loaded from the bundle is destroyed; the engine,
        /// given true, destroys those objects too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_Loaded.Remove(name);
            m_Destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
