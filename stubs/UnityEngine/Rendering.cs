// Stand-in for the game engine's (UnityEngine) renderers, materials, shaders, meshes and textures:
// blank placeholders that hold the values set on them; a renderer is seen by the camera while enabled and active in a
// scene (no culling); a texture's image data is decoded and encoded by SkiaSharp.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; s_Changed.Add(this); } }

        // What the camera sees, with no culling: a renderer enabled and active in a scene is seen from the next render
        // on, and the scripts of its GameObject get OnBecameVisible; OnBecameInvisible once it is disabled, inactive or
        // destroyed.
        static readonly HashSet<Renderer> s_Seen = new HashSet<Renderer>(), s_Changed = new HashSet<Renderer>();

        internal static void Changed(GameObject go)
        {
            foreach (var c in go.m_Components)
                if (c is Renderer r) s_Changed.Add(r);
        }

        // A GameObject being destroyed: its renderers leave the view before its scripts go.
        internal static void Destroying(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is Renderer r && s_Seen.Remove(r)) go.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
        }

        // The render of a frame (after LateUpdate): the renderers that came into or left the view since the last.
        internal static void Render()
        {
            if (s_Changed.Count == 0) return;
            var changed = new List<Renderer>(s_Changed);
            s_Changed.Clear();
            foreach (var r in changed)
            {
                bool seen = !r.m_Destroyed && r.m_Enabled && r.m_GameObject != null && r.m_GameObject.activeInHierarchy;
                if (seen ? s_Seen.Add(r) : s_Seen.Remove(r))
                    r.m_GameObject?.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
        }
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        /// <summary>
        /// This hands back the shared material itself, whereas Unity makes a copy for this renderer
        /// on first access and returns that copy from then on.
        /// </summary>
        public Material material
        {
            // A renderer with no material draws with the engine's default one, which has its shader.
            get { if (m_Materials.Length == 0 || m_Materials[0] == null) m_Materials = new[] { new Material(Shader.Find("Standard")) }; return m_Materials[0]; }
            set => m_Materials = new[] { value };
        }
        /// <summary>
        /// The stored array itself is returned, so writes to its elements change the renderer,
        /// whereas Unity returns a new array each time.
        /// </summary>
        public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
        /// <summary>
        /// This is a zero-size box at the transform's position, whereas Unity gives the world-space
        /// box around what the renderer draws.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        /// <summary>
        /// This is always true here, whereas Unity reports whether the shader runs on the current
        /// hardware.
        /// </summary>
        public bool isSupported => true;

        public static Shader Find(string name)
        {
            // Any name gives a shader, made on first request and reused after that, whereas Unity
            // returns null for a shader it cannot find.
            if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
        public static void SetGlobalFloat(string name, float value) => s_Globals[name] = value;
        public static void SetGlobalVector(string name, Vector4 value) => s_Globals[name] = value;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "New Material"; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Values = new Dictionary<string, object>(source.m_Values);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        T Get<T>(string name, T fallback) => m_Values.TryGetValue(name, out var v) && v is T t ? t : fallback;
        public void SetFloat(string name, float value) => m_Values[name] = value;
        public void SetColor(string name, Color value) => m_Values[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetVector(string name, Vector4 value) => m_Values[name] = value;
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public void SetTexture(string name, Texture value) => m_Values[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTextureOffset(string name, Vector2 value) => m_Values[name + "_ST_offset"] = value;
        public Vector2 GetTextureOffset(string name) => Get(name + "_ST_offset", Vector2.zero);
        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
        public void CopyPropertiesFromMaterial(Material mat) { foreach (var p in mat.m_Values) m_Values[p.Key] = p.Value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// This does nothing here, so normals keep whatever was set, whereas Unity computes them
        /// from the triangles.
        /// </summary>
        public void RecalculateNormals() { }
        /// <summary>
        /// The submesh index is ignored, and the array replaces all triangles.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) => triangles = tris;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 4;
        public virtual int height { get; set; } = 4;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            m_Pixels = new Color[System.Math.Max(0, width * height)];
        }

        // An image's data (PNG, JPEG...) decoded by SkiaSharp: the texture takes its size and pixels, row 0 at the
        // bottom as the engine keeps them.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            using (var bitmap = SkiaSharp.SKBitmap.Decode(data))
            {
                if (bitmap == null) return false;
                using (var rgba = new SkiaSharp.SKBitmap(new SkiaSharp.SKImageInfo(bitmap.Width, bitmap.Height, SkiaSharp.SKColorType.Rgba8888, SkiaSharp.SKAlphaType.Unpremul)))
                {
                    if (!bitmap.CopyTo(rgba, SkiaSharp.SKColorType.Rgba8888)) return false;
                    width = rgba.Width;
                    height = rgba.Height;
                    format = TextureFormat.RGBA32;
                    m_Pixels = new Color[width * height];
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                        {
                            var c = rgba.GetPixel(x, height - 1 - y);
                            m_Pixels[y * width + x] = new Color(c.Red / 255f, c.Green / 255f, c.Blue / 255f, c.Alpha / 255f);
                        }
                }
            }
            return true;
        }

        public TextureFormat format { get; private set; }
        public byte[] EncodeToPNG() => Encode(SkiaSharp.SKEncodedImageFormat.Png, 100);
        public byte[] EncodeToJPG(int quality) => Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, quality);

        // The pixels encoded by SkiaSharp, the top row first; a JPEG keeps no alpha, as the engine's drops it.
        byte[] Encode(SkiaSharp.SKEncodedImageFormat encoding, int quality)
        {
            var alpha = encoding == SkiaSharp.SKEncodedImageFormat.Jpeg ? SkiaSharp.SKAlphaType.Opaque : SkiaSharp.SKAlphaType.Unpremul;
            using (var bitmap = new SkiaSharp.SKBitmap(new SkiaSharp.SKImageInfo(width, height, SkiaSharp.SKColorType.Rgba8888, alpha)))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        var c = m_Pixels[y * width + x];
                        bitmap.SetPixel(x, height - 1 - y, new SkiaSharp.SKColor(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)));
                    }
                using (var image = SkiaSharp.SKImage.FromBitmap(bitmap))
                using (var encoded = image.Encode(encoding, quality))
                    return encoded.ToArray();
            }
        }

        static byte Byte(float v) => (byte)System.Math.Round(System.Math.Clamp(v, 0f, 1f) * 255f);

        /// <summary>
        /// Coordinates outside the texture give clear here, whereas Unity clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? m_Pixels[y * width + x] : Color.clear;
        // Bilinear between the four nearest pixels, the texture clamped at its edges.
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = (int)System.Math.Floor(fx), y0 = (int)System.Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color At(int x, int y) => GetPixel(System.Math.Clamp(x, 0, width - 1), System.Math.Clamp(y, 0, height - 1));
            return Color.Lerp(Color.Lerp(At(x0, y0), At(x0 + 1, y0), tx), Color.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), tx), ty);
        }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        /// <summary>
        /// No mip levels are kept, so the level is ignored and the full-size pixels are returned.
        /// </summary>
        public Color[] GetPixels(int miplevel = 0) => (Color[])m_Pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors, int miplevel = 0) { if (colors.Length == m_Pixels.Length) m_Pixels = (Color[])colors.Clone(); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool autoGenerateMips { get; set; } = true;
        /// <summary>
        /// A new texture is made on every call, whereas Unity hands out textures from a pool that
        /// ReleaseTemporary returns them to.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) =>
            new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100f;
        public bool packed => false;
        /// <summary>
        /// These are always the corners of the whole texture, whatever the rect, whereas Unity
        /// gives the texture coordinates of the sprite's own area.
        /// </summary>
        public Vector2[] uv => new[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
        public Vector2[] vertices
        {
            get
            {
                float x0 = -pivot.x / pixelsPerUnit, y0 = -pivot.y / pixelsPerUnit, x1 = x0 + rect.width / pixelsPerUnit, y1 = y0 + rect.height / pixelsPerUnit;
                return new[] { new Vector2(x0, y0), new Vector2(x0, y1), new Vector2(x1, y1), new Vector2(x1, y0) };
            }
        }
        public ushort[] triangles => new ushort[] { 0, 1, 2, 2, 3, 0 };
        public SpritePackingMode packingMode => SpritePackingMode.Tight;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public static class Graphics
    {
        /// <summary>
        /// This copies nothing, whereas Unity draws the source into dest, through the material's
        /// pass when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// This is ignored here, whereas Unity switches to the quality level at that index.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum SpritePackingMode { Tight = 0, Rectangle = 1 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7, R8 = 16 }
}

namespace UnityEngine.Rendering
{
}
