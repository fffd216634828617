// Stand-in for UnityEngine (the engine host): PlayerPrefs, kept in a file in EngineHost.PrefsFolder
// (playerprefs.json). Loaded on first use; written on Save() and at the end of any frame where it changed.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // value kinds as stored: "i" int, "f" float, "s" string
        sealed class Entry { public string t { get; set; } public string v { get; set; } }

        static Dictionary<string, Entry> s_values;
        static bool s_dirty;

        static string FilePath => Path.Combine(EngineHost.PrefsFolder, "playerprefs.json");

        static Dictionary<string, Entry> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, Entry>();
                if (File.Exists(FilePath))
                    s_values = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? s_values;
                return s_values;
            }
        }

        // Forget the loaded values (the folder changed, or the host was reset); unsaved changes are dropped.
        internal static void Unload() { s_values = null; s_dirty = false; }

        static void Put(string key, string t, string v) { Values[key] = new Entry { t = t, v = v }; s_dirty = true; }
        static Entry Get(string key, string t) => Values.TryGetValue(key, out var e) && e.t == t ? e : null;

        public static void SetInt(string key, int value) => Put(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Put(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Put(key, "s", value ?? "");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, "i") is Entry e ? int.Parse(e.v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, "f") is Entry e ? float.Parse(e.v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "s")?.v ?? defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) s_dirty = true; }
        public static void DeleteAll() { Values.Clear(); s_dirty = true; }

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.PrefsFolder);
            // Save writes the whole table as indented JSON, each entry keeping its kind tag ("i",
            // "f" or "s") beside its text, into a file it creates along with its folder. Unity
            // instead writes to the platform's own store, such as the registry on Windows or a
            // plist on macOS.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
            s_dirty = false;
        }

        internal static void FlushIfChanged() { if (s_dirty) Save(); }
    }
}
