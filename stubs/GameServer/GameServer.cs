// Stand-in for the game's servers (the game server, its server list and the resource server). It listens on
// 127.0.0.1 and answers requests in origin form or, when the client's HTTP proxy setting points at it, in absolute
// form, whatever host they name. Game requests are form posts `id=<DES id>&data=<DES of k=v&...>`; replies are the
// DES of a JSON object {flag, msg, result}. It keeps a small world in memory, seeded from world.json and changed by
// the calls, so a call's effect shows in the next reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public partial class GameServer : IDisposable
    {
        TcpListener m_Listener;
        readonly Dictionary<string, Func<Request, Reply>> m_Routes = new Dictionary<string, Func<Request, Reply>>();
        readonly Dictionary<string, Func<Request, Reply>> m_Prefixes = new Dictionary<string, Func<Request, Reply>>();
        readonly object m_Lock = new object();

        /// <summary>The world: what the server knows and remembers, as JSON.</summary>
        public JsonObject World { get; private set; }
        /// <summary>One line for each request answered.</summary>
        public event Action<string> Logged;
        public int Port { get; private set; }
        /// <summary>Paths (or "*") for which the server takes the request and closes the connection without an answer.</summary>
        public readonly HashSet<string> Unanswered = new HashSet<string>();
        /// <summary>Paths for which the server answers with an empty body.</summary>
        public readonly HashSet<string> Empty = new HashSet<string>();

        readonly string m_WorldFile;

        public GameServer(string worldFile = null)
        {
            m_WorldFile = worldFile ?? Path.Combine(AppContext.BaseDirectory, "world.json");
            Reset();
            // Each part of the program has its paths in a file of its own, with a method named Add<Part>Routes.
            foreach (System.Reflection.MethodInfo m in GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                if (m.Name.StartsWith("Add") && m.Name.EndsWith("Routes") && m.GetParameters().Length == 0) m.Invoke(this, null);
        }

        /// <summary>Goes back to the world of the data file, answering every path.</summary>
        public void Reset()
        {
            lock (m_Lock)
            {
                World = JsonNode.Parse(File.ReadAllText(m_WorldFile)).AsObject();
                Unanswered.Clear();
                Empty.Clear();
            }
        }

        public void Start(int port = 0)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }
        public void Dispose() { if (m_Listener != null) m_Listener.Stop(); }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await m_Listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    Request req = Request.Read(stream);
                    if (req == null) return;
                    lock (m_Lock)
                        foreach (string path in Unanswered)
                            if (path == "*" || req.Path.EndsWith(path, StringComparison.Ordinal)) return;
                    Reply reply;
                    lock (m_Lock) reply = Empty.Any(p => req.Path.EndsWith(p, StringComparison.Ordinal)) ? new Reply() : Answer(req);
                    byte[] body = reply.Body;
                    string head = "HTTP/1.1 " + reply.Status + (reply.Status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + reply.ContentType
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] h = Encoding.ASCII.GetBytes(head);
                    stream.Write(h, 0, h.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (IOException) { }
            }
        }

        Reply Answer(Request req)
        {
            Func<Request, Reply> handler = null;
            string best = null;
            foreach (KeyValuePair<string, Func<Request, Reply>> r in m_Routes)
                if ((req.Path == r.Key || (r.Key.Length > 1 && req.Path.EndsWith(r.Key, StringComparison.Ordinal))) && (best == null || r.Key.Length > best.Length)) { best = r.Key; handler = r.Value; }
            foreach (KeyValuePair<string, Func<Request, Reply>> r in m_Prefixes)
                if (handler == null && req.Path.StartsWith(r.Key, StringComparison.Ordinal)) handler = r.Value;
            Reply reply = handler != null ? handler(req) : Reply.NotFound();
            if (Logged != null) Logged(req.Method + " " + req.Path + (req.Params.Count > 0 ? " " + req.Describe() : "") + " -> " + reply.Status);
            return reply;
        }

        /// <summary>Adds a path the server answers; the longest route that ends the request's path wins.</summary>
        protected void Route(string path, Func<Request, Reply> handler) { m_Routes[path] = handler; }
        /// <summary>Adds a handler for every path that starts with the prefix and has no route of its own.</summary>
        protected void RoutePrefix(string prefix, Func<Request, Reply> handler) { m_Prefixes[prefix] = handler; }

        // The user that a game request names, by its DES id or its customerId parameter.
        protected JsonObject User(Request req)
        {
            string id = req.Param("customerId");
            if (string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(req.Id)) id = EncryDES.Decrypt(req.Id);
            foreach (JsonNode u in World["users"].AsArray())
                if ((string)u["customerId"] == id) return u.AsObject();
            return null;
        }
    }

    public sealed class Request
    {
        public string Method, Host, Path, Id;
        public readonly Dictionary<string, string> Params = new Dictionary<string, string>();

        public string Param(string key) { string v; return Params.TryGetValue(key, out v) ? v : null; }
        public string Describe()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, string> p in Params) parts.Add(p.Key + "=" + p.Value);
            return string.Join("&", parts);
        }

        internal static Request Read(Stream stream)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line)) return null;
            string[] parts = line.Split(' ');
            // No https: a tunnel through the proxy (CONNECT) is closed unanswered.
            if (parts[0] == "CONNECT") return null;
            Request req = new Request { Method = parts[0] };
            int length = 0;
            for (string h = ReadLine(stream); !string.IsNullOrEmpty(h); h = ReadLine(stream))
            {
                int c = h.IndexOf(':');
                if (c < 0) continue;
                string name = h.Substring(0, c).Trim().ToLowerInvariant(), value = h.Substring(c + 1).Trim();
                if (name == "content-length") length = int.Parse(value);
                if (name == "host") req.Host = value;
            }
            Uri uri = parts[1].StartsWith("http") ? new Uri(parts[1]) : new Uri("http://" + (req.Host ?? "localhost") + parts[1]);
            req.Host = uri.Authority;
            req.Path = uri.AbsolutePath;
            byte[] body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) break;
                read += n;
            }
            string form = uri.Query.TrimStart('?');
            if (length > 0) form = Encoding.UTF8.GetString(body);
            Dictionary<string, string> fields = Split(form, true);
            string data;
            if (fields.TryGetValue("data", out data) && fields.ContainsKey("id"))
            {
                req.Id = fields["id"];
                foreach (KeyValuePair<string, string> p in Split(EncryDES.Decrypt(data), false)) req.Params[p.Key] = p.Value;
            }
            else foreach (KeyValuePair<string, string> p in fields) req.Params[p.Key] = p.Value;
            return req;
        }

        static Dictionary<string, string> Split(string form, bool urlEncoded)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string pair in form.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                d[urlEncoded ? WebUtility.UrlDecode(k) : k] = urlEncoded ? WebUtility.UrlDecode(v) : v;
            }
            return d;
        }

        static string ReadLine(Stream s)
        {
            List<byte> bytes = new List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n') if (b != '\r') bytes.Add((byte)b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    public sealed class Reply
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        /// <summary>The protocol's encrypted reply {flag, msg, result}.</summary>
        public static Reply Game(int flag, string msg, JsonNode result)
        {
            JsonObject o = new JsonObject { ["flag"] = flag, ["msg"] = msg, ["result"] = result == null ? null : result.DeepClone() };
            return Text(EncryDES.Encrypt(o.ToJsonString()));
        }
        public static Reply Ok(JsonNode result) { return Game(1, "success", result); }
        public static Reply Fail(string msg) { return Game(0, msg, null); }
        public static Reply Text(string text) { return new Reply { Body = Encoding.UTF8.GetBytes(text) }; }
        public static Reply Bytes(byte[] data) { return new Reply { Body = data, ContentType = "application/octet-stream" }; }
        public static Reply NotFound() { return new Reply { Status = 404, Body = Encoding.UTF8.GetBytes("not found") }; }
    }
}
