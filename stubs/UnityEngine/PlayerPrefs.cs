// Stand-in for Unity's UnityEngine.PlayerPrefs (the engine is not rebuilt): an in-memory store read on first use from PlayerPrefs.json in the working folder and written there by Save(), as a device keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        static Dictionary<string, int> s_Ints;
        static Dictionary<string, float> s_Floats;
        static Dictionary<string, string> s_Strings;

        class Store
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, float> floats { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        static string FilePath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), FileName); }
        }

        static void Load()
        {
            if (s_Ints != null) return;
            s_Ints = new Dictionary<string, int>();
            s_Floats = new Dictionary<string, float>();
            s_Strings = new Dictionary<string, string>();
            try
            {
                if (!File.Exists(FilePath)) return;
                Store st = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
                if (st == null) return;
                if (st.ints != null) s_Ints = st.ints;
                if (st.floats != null) s_Floats = st.floats;
                if (st.strings != null) s_Strings = st.strings;
            }
            catch (Exception e)
            {
                Console.WriteLine("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
            }
        }

        static void Remove(string key)
        {
            s_Ints.Remove(key);
            s_Floats.Remove(key);
            s_Strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Load();
            Remove(key);
            s_Ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            int v;
            return s_Ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Load();
            Remove(key);
            s_Floats[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            Load();
            float v;
            return s_Floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            Remove(key);
            s_Strings[key] = value ?? "";
        }

        public static string GetString(string key, string defaultValue = "")
        {
            Load();
            string v;
            return s_Strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            Load();
            return s_Ints.ContainsKey(key) || s_Floats.ContainsKey(key) || s_Strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Load();
            s_Ints.Clear();
            s_Floats.Clear();
            s_Strings.Clear();
        }

        /// <summary>
        /// Writes to disk only when called; Unity also saves preferences on its own when the
        /// application quits, which this class does not do by itself.
        /// </summary>
        public static void Save()
        {
            Load();
            try
            {
                Store st = new Store { ints = s_Ints, floats = s_Floats, strings = s_Strings };
                File.WriteAllText(FilePath, JsonSerializer.Serialize(st, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception e)
            {
                Console.WriteLine("PlayerPrefs: cannot write " + FilePath + ": " + e.Message);
            }
        }
    }
}
