// Stand-in for UnityEngine.PlayerPrefs (Unity engine), for running without Unity: kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Read from FilePath on first use and written back on each Set/Delete, so a later run sees them.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new();
            public Dictionary<string, float> floats = new();
            public Dictionary<string, string> strings = new();
        }

        static readonly object s_lock = new object();
        static Store s_store;
        static string s_path = "playerprefs.json";

        /// <summary>The file; "playerprefs.json" in the current directory unless set.</summary>
        public static string FilePath
        {
            get => s_path;
            // Unity's PlayerPrefs has no such member. Here, setting it drops the cached values, so
            // the next call reads the new file.
            set { lock (s_lock) { s_path = value; s_store = null; } }
        }

        internal static void ResetCache()
        {
            lock (s_lock) s_store = null;
        }

        static Store Prefs => s_store ??= File.Exists(s_path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(s_path)) ?? new Store() : new Store();

        static void Save() => File.WriteAllText(s_path, JsonConvert.SerializeObject(s_store, Formatting.Indented));

        static void Set<T>(Func<Store, Dictionary<string, T>> pick, string key, T value)
        {
            lock (s_lock)
            {
                Remove(key);
                pick(Prefs)[key] = value;
                Save();
            }
        }

        static T Get<T>(Func<Store, Dictionary<string, T>> pick, string key, T defaultValue)
        {
            lock (s_lock) return pick(Prefs).TryGetValue(key, out T v) ? v : defaultValue;
        }

        static void Remove(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
        }

        public static bool HasKey(string key)
        {
            lock (s_lock) return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_lock) { Remove(key); Save(); }
        }

        public static void SetInt(string key, int value) => Set(s => s.ints, key, value);
        public static void SetFloat(string key, float value) => Set(s => s.floats, key, value);
        public static void SetString(string key, string value) => Set(s => s.strings, key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(s => s.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(s => s.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(s => s.strings, key, defaultValue);
    }
}
