// Stand-in for the game engine's (UnityEngine.Networking) UnityWebRequest, download and upload handlers:
// real HTTP through HttpClient, completing in the background; the result is taken in on the main thread
// when isDone is polled. file:// URLs are read from disk; a bundle request is served from data/AssetBundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbDELETE = "DELETE";

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> m_ResponseHeaders;
        Task<Result> m_Task;
        UnityWebRequestAsyncOperation m_Op;
        bool m_Done;

        class Result { public long code; public byte[] body; public Dictionary<string, string> headers; public string error; public bool network; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isError => isNetworkError;
        public bool isHttpError => !isNetworkError && responseCode >= 400;
        /// <summary>
        /// The response code, error, headers and handler data appear only when isDone or the send
        /// operation is polled after the task ends. Unity fills them in without being asked.
        /// </summary>
        public bool isDone { get { Poll(); return m_Done; } }
        /// <summary>
        /// A running request reports a fixed 0.5 here, not the fraction received as in Unity.
        /// </summary>
        public float downloadProgress => isDone ? 1f : m_Task != null ? 0.5f : -1f;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Put(string uri, byte[] bodyData) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));

        public void SetRequestHeader(string name, string value) => m_RequestHeaders[name] = value;
        public string GetRequestHeader(string name) => m_RequestHeaders.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name) => m_ResponseHeaders != null && m_ResponseHeaders.TryGetValue(name, out var v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => m_ResponseHeaders;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send returns the first operation, whereas Unity throws an
            // InvalidOperationException when a request is sent again.
            if (m_Op != null) return m_Op;
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            m_Task = Start();
            return m_Op;
        }
        public AsyncOperation Send() => SendWebRequest();


        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        Task<Result> Start()
        {
            string u = url ?? "";
            // A bundle that the data folder holds is served from there.
            if (downloadHandler is DownloadHandlerAssetBundle ab && (ab.m_Bundle = AssetBundle.Open(u)) != null)
                return Task.FromResult(new Result { code = 200, body = new byte[0], headers = new Dictionary<string, string>() });
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || (u.Length > 0 && !u.Contains("://")))
                return Task.FromResult(ReadFile(u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(u).LocalPath : u));
            byte[] body = uploadHandler?.data;
            string contentType = uploadHandler?.contentType;
            string verb = method ?? kHttpVerbGET;
            var headers = new Dictionary<string, string>(m_RequestHeaders);
            int timeoutSeconds = timeout;
            return Task.Run(async () =>
            {
                try
                {
                    using var req = new HttpRequestMessage(new HttpMethod(verb), u);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        if (!string.IsNullOrEmpty(contentType)) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    foreach (var h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        {
                            req.Content ??= new ByteArrayContent(new byte[0]);
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    // A timeout of 0 still gives up after five minutes here. In Unity, 0 means no
                    // timeout.
                    using var cts = new System.Threading.CancellationTokenSource(timeoutSeconds > 0 ? TimeSpan.FromSeconds(timeoutSeconds) : TimeSpan.FromMinutes(5));
                    using var resp = await s_Client.SendAsync(req, cts.Token).ConfigureAwait(false);
                    var r = new Result { code = (long)resp.StatusCode, headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
                    foreach (var h in resp.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
                    r.body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (r.code >= 400) r.error = "HTTP/1.1 " + r.code + " " + resp.ReasonPhrase;
                    return r;
                }
                catch (OperationCanceledException) { return new Result { error = "Request timeout", network = true }; }
                catch (Exception e) { return new Result { error = e.InnerException?.Message ?? e.Message, network = true }; }
            });
        }

        static Result ReadFile(string path)
        {
            try { return new Result { code = 200, body = File.ReadAllBytes(path), headers = new Dictionary<string, string>() }; }
            catch (Exception e) { return new Result { error = "Cannot open file: " + e.Message, network = true }; }
        }

        void Poll()
        {
            if (m_Done || m_Task == null || !m_Task.IsCompleted) return;
            Finish(m_Task.Result);
        }

        void Finish(Result r)
        {
            m_Done = true;
            responseCode = r.code;
            error = r.error;
            isNetworkError = r.network;
            m_ResponseHeaders = r.headers;
            if (!r.network && r.body != null) downloadHandler?.Receive(r.body, url);
            downloadHandler?.Complete();
            m_Op?.Complete();
        }

        internal bool PollDone() => isDone;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        internal override void Poll() { if (webRequest != null) webRequest.PollDone(); }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public bool isDone { get; private set; }
        public byte[] data => m_Data;
        public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
        internal virtual void Receive(byte[] body, string url) => m_Data = body;
        internal void Complete() => isDone = true;
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        internal AssetBundle m_Bundle;
        /// <summary>
        /// The url, hash and crc are ignored, so nothing is checked against the crc or cached by
        /// hash as Unity does.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, Hash128 hash, uint crc) { }
        public AssetBundle assetBundle => m_Bundle;
        internal override void Receive(byte[] body, string url)
        {
            base.Receive(body, url);
            m_Bundle ??= AssetBundle.Open(url) ?? AssetBundle.LoadFromMemory(body);
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
