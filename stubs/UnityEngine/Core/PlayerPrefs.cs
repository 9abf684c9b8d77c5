// Stand-in for UnityEngine.PlayerPrefs (plain, for running the game's scripts off-engine): kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings: int, float and string values by key. A key holds one type; reading it as another type gives the
    /// default. Save writes the JSON file whose path Host.Reset set; the next start with that path reads it back.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        internal static string s_Path;

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }

        /// <summary>Writes every value to the file.</summary>
        public static void Save()
        {
            if (string.IsNullOrEmpty(s_Path)) s_Path = UnityStandIn.Host.PrefsPath;
            // With no path set here or in Host.PrefsPath, Save returns without writing, so values
            // last only as long as the process; Unity always writes them to the platform's store.
            if (string.IsNullOrEmpty(s_Path)) return;
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    WriteSection(w, "ints", typeof(int));
                    WriteSection(w, "floats", typeof(float));
                    WriteSection(w, "strings", typeof(string));
                    w.WriteEndObject();
                }
                string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                // Everything goes into one indented JSON file with "ints", "floats" and "strings"
                // sections, which Open reads back; Unity keeps them in the platform's store
                // instead, such as the registry on Windows or a plist on macOS.
                File.WriteAllBytes(s_Path, stream.ToArray());
            }
        }

        static void WriteSection(Utf8JsonWriter w, string section, Type type)
        {
            w.WriteStartObject(section);
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                if (kv.Value.GetType() != type) continue;
                if (kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
                else if (kv.Value is float) w.WriteNumber(kv.Key, (float)kv.Value);
                else w.WriteString(kv.Key, (string)kv.Value);
            }
            w.WriteEndObject();
        }

        /// <summary>Uses this file from now on and reads what it holds (nothing if it does not exist).</summary>
        internal static void Open(string path)
        {
            s_Values.Clear();
            s_Path = path;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            string text = File.ReadAllText(path, Encoding.UTF8);
            if (text.Trim().Length == 0) return;
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                JsonElement root = doc.RootElement;
                JsonElement section;
                if (root.TryGetProperty("ints", out section))
                    foreach (JsonProperty p in section.EnumerateObject()) s_Values[p.Name] = p.Value.GetInt32();
                if (root.TryGetProperty("floats", out section))
                    foreach (JsonProperty p in section.EnumerateObject()) s_Values[p.Name] = p.Value.GetSingle();
                if (root.TryGetProperty("strings", out section))
                    foreach (JsonProperty p in section.EnumerateObject()) s_Values[p.Name] = p.Value.GetString();
            }
        }
    }
}
