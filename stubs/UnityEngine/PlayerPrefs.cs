// Stand-in for UnityEngine.PlayerPrefs: key/value pairs kept in a JSON file under the run's cache folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, every value is stored as a string, and each Set or Delete writes the file at
    /// once. GetInt or GetFloat on a key set by SetString parses that text, where Unity returns the
    /// default.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath { get { return Path.Combine(Application.temporaryCachePath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return s_Values;
            }
        }
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        internal static void Reset() { s_Values = null; }
    }
}
