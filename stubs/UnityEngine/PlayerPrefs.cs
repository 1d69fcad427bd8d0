// Stand-in for the game engine's (UnityEngine) PlayerPrefs: kept in a JSON file ($GAME_PREFS_DIR, else a temp folder).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;
        static readonly object s_Lock = new object();

        static string FilePath => Path.Combine(Application.Folder("GAME_PREFS_DIR", "prefs"), "playerprefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                try { s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : null; }
                catch (JsonException) { s_Values = null; }
                return s_Values ??= new Dictionary<string, JsonElement>();
            }
        }

        static void Set(string key, object value)
        {
            // Every set writes the whole file at once, whereas Unity keeps the change in memory
            // and writes it on Save or on quit.
            lock (s_Lock) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock) return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
        {
            lock (s_Lock) return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock) return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { lock (s_Lock) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_Lock) { if (Values.Remove(key)) Save(); } }
        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Values == null) return;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
            }
        }
    }
}
