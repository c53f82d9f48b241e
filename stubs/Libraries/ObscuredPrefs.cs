// Replacement for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes), written for
// this project; not the toolkit's code. Values are kept plainly in one JSON file so they survive a
// restart; the host chooses the file, tests use a fresh one each.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>The save file; setting it loads what the file holds (nothing when it is missing).</summary>
        public static string FilePath
        {
            set
            {
                file = value;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue; }
        public static bool GetBool(string key, bool defaultValue = false) { return values.TryGetValue(key, out var v) ? v == "1" : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetBool(string key, bool value) { Set(key, value ? "1" : "0"); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
