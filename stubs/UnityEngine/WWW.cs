// Stand-in for UnityEngine.WWW and WWWForm: real HTTP (through the machine's proxy setting) on another thread;
// a coroutine that yields the WWW waits until it is done, and the frame loop counts it as outstanding until then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>Marks the requests of WWW and UnityWebRequest, which the engine counts itself.</summary>
        public static readonly HttpRequestOptionsKey<bool> EngineRequest = new HttpRequestOptionsKey<bool>("unity.engine");
        static HttpClient s_Client;
        internal static HttpClient Client { get { return s_Client ?? (s_Client = new HttpClient()); } }

        readonly object m_Lock = new object();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.m_Fields)) { }
        WWW(string url, HttpContent content)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path); else m_Error = "Couldn't open file " + path;
                m_Done = true;
                return;
            }
            HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
            req.Options.Set(EngineRequest, true);
            Engine.RequestStarted();
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await Client.SendAsync(req))
                    {
                        byte[] body = await resp.Content.ReadAsByteArrayAsync();
                        lock (m_Lock)
                        {
                            m_Bytes = body;
                            if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e) { lock (m_Lock) m_Error = e.InnerException != null ? e.InnerException.Message : e.Message; }
                finally { m_Done = true; Engine.RequestEnded(); }
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, while Unity's WWW reports fractional progress
        /// during the download.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { lock (m_Lock) return m_Done ? m_Error : null; } }
        public byte[] bytes { get { lock (m_Lock) return m_Done ? m_Bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !m_Done; } }
        public void Dispose() { }
    }
}
