// Stand-in for UnityEngine.AssetBundle. The stand-in bundle format is a zip of the bundle's source folder; an asset
// is found by its path inside the zip, or by its file name, and made as Resources makes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            AssetBundle b = new AssetBundle { name = Path.GetFileName(path) };
            using (ZipArchive zip = ZipFile.OpenRead(path))
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    using (Stream s = e.Open()) using (MemoryStream ms = new MemoryStream()) { s.CopyTo(ms); b.m_Entries[e.FullName] = ms.ToArray(); }
                }
            s_Loaded.Add(b);
            return b;
        }
        /// <summary>
        /// The bundle is read at once, before the request is returned, unlike Unity, which loads it
        /// in the background.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            string entry = null;
            foreach (string key in m_Entries.Keys)
            {
                string noExt = key.Substring(0, key.Length - Path.GetExtension(key).Length);
                if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase) || string.Equals(noExt, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase)) { entry = key; break; }
            }
            if (entry == null) return null;
            string cacheKey = entry + "|" + type.FullName;
            Object asset;
            if (m_Assets.TryGetValue(cacheKey, out asset) && asset) return asset;
            asset = Assets.Make(Path.GetFileNameWithoutExtension(entry), Path.GetExtension(entry), m_Entries[entry], type);
            if (asset != null) m_Assets[cacheKey] = asset;
            return asset;
        }
        /// <summary>
        /// unloadAllLoadedObjects is ignored in this stub, so assets already loaded from the bundle
        /// stay usable, unlike Unity, which destroys them when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { s_Loaded.Remove(this); m_Destroyed = true; }

        internal static void Reset() { s_Loaded.Clear(); }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; private set; }
    }
}
