// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): file:// URLs and http(s) URLs on this machine
// (127.0.0.1, localhost) are really read when the request is sent (it is done at once); any other host fails as if offline.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data;
        public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(m_Data); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }

        internal UnityWebRequest(string url, DownloadHandler downloadHandler) { this.url = url; this.downloadHandler = downloadHandler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandlerBuffer());
        public void Dispose() { }

        /// <summary>
        /// The whole response is read before this returns, so the operation is already done.
        /// Unity's request runs in the background and finishes on a later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            if (!isDone) Run();
            op.Complete();
            return op;
        }

        /// <summary>
        /// Any host other than this machine gets an error without a request being made; Unity would
        /// send the request over the network.
        /// </summary>
        void Run()
        {
            byte[] body = null;
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) body = File.ReadAllBytes(uri.LocalPath);
                else if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.IsLoopback))
                {
                    using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
                    using var resp = client.Send(new HttpRequestMessage(HttpMethod.Get, uri));
                    body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + (long)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                else error = "Cannot resolve destination host";
            }
            catch (Exception e) { error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Cannot connect to destination host" : e.Message; body = null; }
            if (downloadHandler != null && body != null) downloadHandler.m_Data = body;
            isDone = true;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }
}
