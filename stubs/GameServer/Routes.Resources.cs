// The resource server: config.txt, gameres.txt, the bundles and the AR data files of the plug, the lobbies and the
// games, built from the folders under Assets/ at the paths that the client builds for the net:
//   /res/<channel>_<version>/<sdk bundle version>/<platform>/(AR_Plug/ar_plug_res | AR_Lobby/<Name>/<name>_<mould> | Game/<Name>/<name>_<mould>)/<file>
// Each top folder of a resource folder is one bundle (a zip of its files); the files under ardata/ are served one
// by one, as AR data that the client keeps as files. A bundle's md5 covers its files and the world's revision of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        sealed class Bundle
        {
            public string Name, Md5, NetPath, LocalPath;
            public byte[] Data;
            public List<string> Entries = new List<string>();
            public bool ArData;
        }

        /// <summary>The project's Assets folder, from which the resource server builds its bundles.</summary>
        public string AssetsPath { get; set; } = FindAssets();

        static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && Directory.Exists(Path.Combine(d.FullName, "src")))
                    return Path.Combine(d.FullName, "Assets");
            return Path.GetFullPath("Assets");
        }

        void AddResourceRoutes()
        {
            RoutePrefix("/res/", req =>
            {
                // <ch>_<ver>/<sdk>/<platform>/<kind>/... /<file>
                string[] p = req.Path.Substring("/res/".Length).Split('/');
                if (p.Length < 6) return Reply.NotFound();
                string cachePrefix = p[0] + "/" + p[2] + "/", netPrefix = p[0] + "/" + p[1] + "/" + p[2] + "/";
                string dir, folder;
                if (p[3] == "AR_Plug" && p.Length == 6) { dir = "AR_Plug/ar_plug_res/"; folder = "AR_Plug/Bundle_Resource/Resources/ar_plug_res"; }
                else if ((p[3] == "AR_Lobby" || p[3] == "Game") && p.Length == 7 && p[5].Length > p[4].Length + 6)
                {
                    string mould = p[5].Substring(p[4].Length + 1);
                    dir = p[3] + "/" + p[4] + "/" + p[5] + "/";
                    folder = p[3] + "/" + p[4] + "/Bundle_Resource/Mould_" + mould.Substring(5) + "/Resources/" + p[5];
                }
                else return Reply.NotFound();
                string file = p[p.Length - 1];
                List<Bundle> bundles = Bundles(Path.Combine(AssetsPath, folder), (p.Length == 6 ? p[4] : p[5]).ToLowerInvariant(), netPrefix + dir, cachePrefix + dir);
                if (file == "config.txt")
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Bundle b in bundles)
                        sb.Append(b.Md5).Append('\t').Append(b.Name).Append('\t').Append(Math.Max(1, (b.Data.Length + 1023) / 1024)).Append('\t')
                          .Append(b.NetPath).Append('\t').Append(b.LocalPath).Append('\t').Append(b.Name).Append('\t').Append(b.ArData ? 1 : 0).Append('\n');
                    return Reply.Text(sb.ToString());
                }
                if (file == "gameres.txt")
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Bundle b in bundles)
                        if (!b.ArData)
                            foreach (string e in b.Entries)
                                sb.Append(e.Substring(0, e.Length - Path.GetExtension(e).Length).Replace('/', '_').ToLowerInvariant()).Append('\t').Append(b.Md5).Append('\t').Append(e).Append('\n');
                    return Reply.Text(sb.ToString());
                }
                foreach (Bundle b in bundles) if (b.Name == file) return Reply.Bytes(b.Data);
                return Reply.NotFound();
            });
        }

        List<Bundle> Bundles(string folder, string prefix, string netDir, string localDir)
        {
            List<Bundle> list = new List<Bundle>();
            if (!Directory.Exists(folder)) return list;
            JsonObject revisions = World["resourceRevisions"] as JsonObject;
            string[] tops = Directory.GetDirectories(folder);
            Array.Sort(tops, StringComparer.Ordinal);
            foreach (string top in tops)
            {
                string topName = Path.GetFileName(top);
                string[] files = Directory.GetFiles(top, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                if (topName == "ardata")
                {
                    foreach (string f in files)
                    {
                        Bundle a = new Bundle { Name = Path.GetFileName(f), Data = File.ReadAllBytes(f), ArData = true };
                        a.Md5 = Md5(a.Data, Path.GetRelativePath(folder, f), revisions);
                        a.NetPath = netDir + a.Name;
                        a.LocalPath = localDir + a.Name;
                        list.Add(a);
                    }
                    continue;
                }
                Bundle b = new Bundle { Name = prefix + "_" + topName.ToLowerInvariant() };
                using (MemoryStream ms = new MemoryStream())
                {
                    using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                        foreach (string f in files)
                        {
                            string entry = Path.GetRelativePath(folder, f).Replace('\\', '/');
                            b.Entries.Add(entry);
                            ZipArchiveEntry ze = zip.CreateEntry(entry);
                            ze.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                            using (Stream s = ze.Open()) { byte[] data = File.ReadAllBytes(f); s.Write(data, 0, data.Length); }
                        }
                    b.Data = ms.ToArray();
                }
                b.Md5 = Md5(b.Data, b.Name, revisions);
                b.NetPath = netDir + b.Name;
                b.LocalPath = localDir + b.Name;
                list.Add(b);
            }
            return list;
        }

        static string Md5(byte[] data, string name, JsonObject revisions)
        {
            string revision = revisions != null && revisions[name] != null ? revisions[name].ToString() : string.Empty;
            byte[] tail = Encoding.UTF8.GetBytes("|" + name + "|" + revision);
            byte[] all = new byte[data.Length + tail.Length];
            Buffer.BlockCopy(data, 0, all, 0, data.Length);
            Buffer.BlockCopy(tail, 0, all, data.Length, tail.Length);
            return Convert.ToHexString(MD5.HashData(all)).ToLowerInvariant();
        }
    }
}
