// Stand-in of Unity's UnityEngine.PlayerPrefs for this project: a JSON file under Application.persistentDataPath,
// written once a frame after changes (and on reset, quit and going to the background), not on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static bool dirty;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : null; }
                catch (System.Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
                return store ??= new Store();
            }
        }

        internal static void Unload() => store = null;

        static void Changed(string key, Store d, object which)
        {
            if (which != d.Ints) d.Ints.Remove(key);
            if (which != d.Floats) d.Floats.Remove(key);
            if (which != d.Strings) d.Strings.Remove(key);
            dirty = true;
        }

        internal static void Flush()
        {
            if (dirty) Save();
        }

        public static void SetInt(string key, int value) { var d = Data; d.Ints[key] = value; Changed(key, d, d.Ints); }
        public static void SetFloat(string key, float value) { var d = Data; d.Floats[key] = value; Changed(key, d, d.Floats); }
        public static void SetString(string key, string value) { var d = Data; d.Strings[key] = value ?? ""; Changed(key, d, d.Strings); }
        public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) { var d = Data; return d.Ints.ContainsKey(key) || d.Floats.ContainsKey(key) || d.Strings.ContainsKey(key); }
        public static void DeleteKey(string key) { var d = Data; Changed(key, d, null); }

        public static void Save()
        {
            dirty = false;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options));
        }
    }
}
