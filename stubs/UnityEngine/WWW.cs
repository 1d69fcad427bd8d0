// Stand-in for the game engine's (UnityEngine) WWW and WWWForm, on top of the UnityWebRequest stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST,
                new DownloadHandlerAssetBundleOrBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
            m_Request.SendWebRequest();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) => new WWW(url);
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);

        public override bool keepWaiting => !isDone;
        public string url => m_Request.url;
        public bool isDone => m_Request.isDone;
        public float progress => m_Request.downloadProgress;
        public float uploadProgress => m_Request.uploadProgress;
        public string error => isDone ? m_Request.error : null;
        public byte[] bytes => isDone ? m_Request.downloadHandler.data ?? new byte[0] : new byte[0];
        public string text => isDone && m_Request.downloadHandler.data != null ? m_Request.downloadHandler.text : "";
        public int bytesDownloaded => bytes.Length;
        public Dictionary<string, string> responseHeaders => m_Request.GetResponseHeaders() ?? new Dictionary<string, string>();
        public Texture2D texture { get { var t = new Texture2D(4, 4); t.LoadImage(bytes); return t; } }
        public Texture2D textureNonReadable => texture;
        public AssetBundle assetBundle => AssetBundle.Open(url) ?? AssetBundle.LoadFromMemory(bytes);
        public AudioClip audioClip => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        public AudioClip GetAudioClip() => audioClip;
        public AudioClip GetAudioClip(bool threeD) => audioClip;
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        public void Dispose() => m_Request.Dispose();

        sealed class DownloadHandlerAssetBundleOrBuffer : DownloadHandler { }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> m_Fields = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "----form" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value) => m_Fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Fields.Add((fieldName, contents, fileName, mimeType));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                if (!m_Multipart)
                {
                    for (int i = 0; i < m_Fields.Count; i++)
                        W((i > 0 ? "&" : "") + Uri.EscapeDataString(m_Fields[i].name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(m_Fields[i].data)));
                    return ms.ToArray();
                }
                foreach (var f in m_Fields)
                {
                    W("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.fileName != null ? "; filename=\"" + f.fileName + "\"" : "") + "\r\n");
                    if (f.mime != null) W("Content-Type: " + f.mime + "\r\n");
                    W("\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    W("\r\n");
                }
                W("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
