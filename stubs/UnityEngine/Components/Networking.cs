// Stand-in for UnityEngine.Networking.UnityWebRequest and UnityEngine.WWW (Unity engine): file:// URLs and http(s) URLs on this machine
// (127.0.0.1, localhost) are really read when the request is sent (it is done at once); any other host fails as if offline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
        public bool isDone => m_Data != null;
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(m_Data); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }
    public class UploadHandler : IDisposable { internal byte[] m_Data; public byte[] data => m_Data; public void Dispose() { } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { m_Data = data; } }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, string postData)
            => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? ""))) { m_Headers = { ["Content-Type"] = "application/x-www-form-urlencoded" } };
        public static UnityWebRequest Post(string uri, WWWForm form)
            => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data)) { m_Headers = { ["Content-Type"] = "application/x-www-form-urlencoded" } };
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;
        public string GetRequestHeader(string name) => m_Headers.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name) => m_ResponseHeaders.TryGetValue(name, out var v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => m_ResponseHeaders;
        public void Abort() { if (!isDone) { isDone = true; error = "Request aborted"; result = Result.ConnectionError; } }
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            if (!isDone) Run();
            op.Complete();
            return op;
        }

        void Run()
        {
            byte[] body = null;
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) { body = File.ReadAllBytes(uri.LocalPath); responseCode = 200; }
                else if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.IsLoopback))
                {
                    using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout > 0 ? timeout : 30) };
                    using var msg = new HttpRequestMessage(new HttpMethod(method), uri);
                    if (uploadHandler?.data != null)
                    {
                        msg.Content = new ByteArrayContent(uploadHandler.data);
                        if (m_Headers.TryGetValue("Content-Type", out var ct)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                    }
                    foreach (var h in m_Headers) if (h.Key != "Content-Type") msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using var resp = client.Send(msg);
                    responseCode = (long)resp.StatusCode;
                    body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    foreach (var h in resp.Headers) m_ResponseHeaders[h.Key] = string.Join(",", h.Value);
                    if (!resp.IsSuccessStatusCode) { error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase; result = Result.ProtocolError; }
                }
                else { error = "Cannot resolve destination host"; result = Result.ConnectionError; }
            }
            catch (Exception e) { error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Cannot connect to destination host" : e.Message; result = Result.ConnectionError; body = null; }
            if (error == null) result = Result.Success;
            if (downloadHandler != null && result != Result.ConnectionError) downloadHandler.m_Data = body ?? new byte[0];
            isDone = true;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) => GetTexture(uri);
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder m_Body = new StringBuilder();
        public void AddField(string fieldName, string value) => m_Body.Append(m_Body.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(m_Body.ToString());
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        public WWW(string url) { m_Request = UnityWebRequest.Get(url); m_Request.SendWebRequest(); }
        public WWW(string url, WWWForm form) { m_Request = UnityWebRequest.Post(url, form); m_Request.SendWebRequest(); }
        public string url => m_Request.url;
        public bool isDone => m_Request.isDone;
        public string error => m_Request.error;
        public string text => m_Request.downloadHandler.text ?? "";
        public byte[] bytes => m_Request.downloadHandler.data ?? new byte[0];
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public float progress => isDone ? 1f : 0f;
        public override bool keepWaiting => !isDone;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public void Dispose() { }
    }
}
