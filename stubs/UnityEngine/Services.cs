// Stand-in for Unity: time, screen, input, saved preferences, JSON, resources and the inspector
// attributes, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, whatever the display; Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// The current directory here; in Unity, dataPath is the game's data folder.
        /// </summary>
        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Out("log: " + message); }
    }

    public enum KeyCode { None, F5 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
        /// <summary>
        /// Only button 0 can read as held here; in Unity other mouse buttons report too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Host.mouse; }
    }

    /// <summary>Kept in memory; with Host.PrefsFile set, also in that file, so the next run sees what this one saved.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        internal static string file;

        internal static void Open(string path)
        {
            file = path;
            store = path != null && System.IO.File.Exists(path) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(path)) : new Store();
        }

        static void Save()
        {
            if (file != null) System.IO.File.WriteAllText(file, JsonSerializer.Serialize(store));
        }

        static void Remove(string key)
        {
            store.Ints.Remove(key);
            store.Floats.Remove(key);
            store.Strings.Remove(key);
        }

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            // Writes the file on every set; Unity writes PlayerPrefs to disk on PlayerPrefs.Save
            // or on quit.
            Save();
        }

        public static void SetInt(string key, int value) { Set(store.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(store.Floats, key, value); }
        public static void SetString(string key, string value) { Set(store.Strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return store.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }

    /// <summary>Public fields only; FromJsonOverwrite keeps the fields that the JSON lacks.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            using JsonDocument doc = JsonDocument.Parse(json);
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                FieldInfo f = objectToOverwrite.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (f != null) f.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
            }
        }
    }

    /// <summary>Reads Resources/PATH.xml beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            // Only XML text files become TextAssets here, and a T that a TextAsset cannot be cast
            // to throws; Unity loads any asset type and gives null when the type does not match.
            return System.IO.File.Exists(file) ? (T)(Object)new TextAsset(System.IO.File.ReadAllText(file)) : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
