// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file that is written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // File: {"ints":{"key":1},"strings":{"key":"text"}}; a key lives in one of the two maps.
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object gate = new object();
        private static Store store;

        public static string FilePath { get; set; } = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            lock (gate) return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) return Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, s => s.ints[key] = value); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate) return Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, s => s.strings[key] = value); }

        public static void DeleteAll() { Set(null, s => { }); }

        private static void Set(string key, Action<Store> write)
        {
            lock (gate)
            {
                var s = Data;
                if (key == null) { s.ints.Clear(); s.strings.Clear(); }
                else { s.ints.Remove(key); s.strings.Remove(key); }
                write(s);
                var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
                Directory.CreateDirectory(dir);
                // Unity keeps changes in memory until PlayerPrefs.Save or the application quits,
                // but here each set or delete rewrites the whole store to FilePath, inside the
                // lock, after creating its folder.
                File.WriteAllText(FilePath, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        internal static void Reset() { lock (gate) store = null; }
    }
}
