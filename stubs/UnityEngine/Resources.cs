// Stand-in for UnityEngine.Resources: loads Assets/**/Resources/<path>.<ext> and makes engine assets of the files
// (a .prefab is the JSON view format of ../shared/DESIGN.md, images are textures or sprites, sounds are clips,
// text files are TextAssets). Art and sound files are blank placeholders: only their names matter here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, List<string>> s_Index;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            List<string> files;
            if (!Index().TryGetValue(path.Replace('\\', '/').TrimStart('/'), out files)) return null;
            foreach (string file in files)
            {
                Object asset = AssetFile(file, systemTypeInstance);
                if (asset != null) return asset;
            }
            return null;
        }
        /// <summary>
        /// Nothing is freed here, and the cache keeps every asset it has loaded, unlike Unity,
        /// which unloads assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void Reset() { s_Index = null; s_Cache.Clear(); }

        static Dictionary<string, List<string>> Index()
        {
            if (s_Index != null) return s_Index;
            s_Index = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            if (!Directory.Exists(Application.dataPath)) return s_Index;
            foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string rel = Path.GetRelativePath(dir, file).Replace('\\', '/');
                    string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    List<string> list;
                    if (!s_Index.TryGetValue(key, out list)) s_Index[key] = list = new List<string>();
                    list.Add(file);
                }
            }
            return s_Index;
        }

        static Object AssetFile(string file, Type type)
        {
            string key = file + "|" + type.FullName;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset) && asset) return asset;
            asset = Assets.Make(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file), type);
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }
    }

    // Makes an engine asset of a file's bytes by its extension, as the requested type, or null when it is not one.
    internal static class Assets
    {
        internal static Object Make(string name, string ext, byte[] data, Type type)
        {
            Object asset;
            switch (ext.ToLowerInvariant())
            {
                case ".prefab": asset = PrefabLoader.Load(name, System.Text.Encoding.UTF8.GetString(data)); break;
                case ".asset": asset = PrefabLoader.LoadScriptable(name, System.Text.Encoding.UTF8.GetString(data)); break;
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd":
                    // Every image becomes a 2x2 texture whatever its bytes hold, unlike Unity,
                    // where the texture has the imported image's size, so a sprite made here spans
                    // only 2x2 too.
                    Texture2D tex = new Texture2D(2, 2) { name = name };
                    asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
                    asset.name = name;
                    break;
                case ".mp3": case ".wav": case ".ogg": asset = new AudioClip { name = name }; break;
                case ".mat": asset = new Material((Shader)null) { name = name }; break;
                case ".anim": asset = new AnimationClip { name = name }; break;
                default: asset = new TextAsset(data) { name = name }; break;
            }
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
    }
}
