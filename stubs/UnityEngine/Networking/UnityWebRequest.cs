// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through the engine's shared client (as WWW), on
// another thread; a coroutine that yields SendWebRequest() waits until it is done, and the frame loop counts the
// request as outstanding until then.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Only GET and form POST exist here. Unlike Unity, which throws InvalidOperationException,
    /// calling SendWebRequest a second time on the same request sends it again.
    /// </summary>
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest m_Request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { m_Request = request; }
        public override bool isDone { get { return m_Request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly HttpContent m_Content;
        volatile bool m_Done;

        UnityWebRequest(string url, HttpContent content) { this.url = url; m_Content = content; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, null); }
        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, new FormUrlEncodedContent(formData.m_Fields)); }

        public string url { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone { get { return m_Done; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            HttpRequestMessage req = new HttpRequestMessage(m_Content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = m_Content };
            req.Options.Set(WWW.EngineRequest, true);
            Engine.RequestStarted();
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await WWW.Client.SendAsync(req))
                    {
                        downloadHandler.data = await resp.Content.ReadAsByteArrayAsync();
                        responseCode = (int)resp.StatusCode;
                        if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e) { isNetworkError = true; error = e.InnerException != null ? e.InnerException.Message : e.Message; }
                finally { m_Done = true; Engine.RequestEnded(); }
            });
            return new UnityWebRequestAsyncOperation(this);
        }
        /// <summary>
        /// Does nothing in this stub; Unity's Dispose frees the request's native memory, after
        /// which the request can't be used.
        /// </summary>
        public void Dispose() { }
    }
}
