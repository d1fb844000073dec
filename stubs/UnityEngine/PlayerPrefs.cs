// Stand-in for the Unity engine: UnityEngine.PlayerPrefs — kept in memory, written by Save() to a file in
// Application.persistentDataPath (read from there on first use), cleared by EngineLoop.Reset.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        const string FileName = "playerprefs.json";
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool loaded;

        static PlayerPrefs()
        {
            // A reset empties the values and marks them loaded without touching the file, so
            // values saved before the reset are not read back in this run, unlike Unity, where
            // saved preferences persist.
            EngineLoop.OnReset += () => { lock (values) { values.Clear(); loaded = true; } };
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    Load();
                }
                return values;
            }
        }

        static void Load()
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path)) return;
            foreach (JProperty p in JObject.Parse(File.ReadAllText(path)).Properties())
            {
                JObject entry = (JObject)p.Value;
                string type = (string)entry["type"];
                values[p.Name] = type == "int" ? (object)(int)entry["value"]
                    : type == "float" ? (object)(float)entry["value"] : (string)entry["value"];
            }
        }

        public static void Save()
        {
            JObject root = new JObject();
            lock (values)
            {
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                    root[kv.Key] = new JObject { ["type"] = type, ["value"] = JToken.FromObject(kv.Value) };
                }
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), root.ToString());
        }

        public static void DeleteKey(string key) { lock (values) Values.Remove(key); }

        public static void SetInt(string key, int value) { lock (values) Values[key] = value; }
        public static void SetString(string key, string value) { lock (values) Values[key] = value ?? ""; }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            lock (values) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            lock (values) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
    }
}
