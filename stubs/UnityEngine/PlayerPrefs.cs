// Stand-in for UnityEngine.PlayerPrefs: ints, floats and strings by key, kept in PlayerPrefs.json under
// Application.persistentDataPath. The file is read on first use (again if that folder changes) and written
// on every change, so a second run reads what the first one saved. Defaults as Unity's: 0, 0f, "".
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store sStore;
        private static string sPath;

        private static Store Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (sStore == null || path != sPath)
                {
                    sPath = path;
                    sStore = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return sStore;
            }
        }

        // a key holds one type at a time
        private static bool Remove(string key)
        {
            Store data = Data;
            return data.Ints.Remove(key) | data.Floats.Remove(key) | data.Strings.Remove(key);
        }

        private static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            Remove(key);
            table[key] = value;
            // This stub writes the whole file on every Set. Unity's PlayerPrefs keeps changes in
            // memory and writes them to disk only on Save or when the application quits.
            Save();
        }

        private static T Get<T>(Dictionary<string, T> table, string key, T defaultValue)
        {
            T value;
            return table.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(Data.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.Floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.Strings, key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(Data.Ints, key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(Data.Floats, key, defaultValue); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(Data.Strings, key, defaultValue); }

        public static bool HasKey(string key)
        {
            Store data = Data;
            return data.Ints.ContainsKey(key) || data.Floats.ContainsKey(key) || data.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Store data = Data;
            data.Ints.Clear();
            data.Floats.Clear();
            data.Strings.Clear();
            Save();
        }

        public static void Save()
        {
            Store data = Data;
            File.WriteAllText(sPath, JsonSerializer.Serialize(data));
        }
    }
}
