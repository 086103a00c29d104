// Stand-in for the Unity engine's Resources (JSON files), PlayerPrefs (a file), Debug and Random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        // Assets are loaded once: every call for a folder returns the same instances
        private static readonly Dictionary<string, Array> loaded = new Dictionary<string, Array>();

        // Reads Resources/<path>/*.json beside the program, one asset a file, in name order
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Array assets))
            {
                // A missing folder throws here, whereas Unity's LoadAll returns an empty array.
                string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.json");
                Array.Sort(files, StringComparer.Ordinal);
                assets = Array.ConvertAll(files, Load<T>);
                loaded[path] = assets;
            }
            return (T[])assets;
        }

        // Public fields from the JSON; an Object field gets a blank placeholder of that name
        private static T Load<T>(string file) where T : Object
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = typeof(Component).IsAssignableFrom(typeof(T))
                ? new GameObject(name).AddComponent(typeof(T))
                : (Object)Activator.CreateInstance(typeof(T));
            asset.name = name;
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonProperty property in json.RootElement.EnumerateObject())
                {
                    var field = typeof(T).GetField(property.Name);
                    object value;
                    if (typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        // Unity would link the real referenced asset; this stub makes an empty
                        // object that only carries the name.
                        value = Activator.CreateInstance(field.FieldType);
                        ((Object)value).name = property.Value.GetString();
                    }
                    else if (field.FieldType.IsEnum)
                    {
                        value = Enum.Parse(field.FieldType, property.Value.GetString());
                    }
                    else
                    {
                        value = property.Value.Deserialize(field.FieldType);
                    }
                    field.SetValue(asset, value);
                }
            }
            return (T)asset;
        }
    }

    // Kept in a file beside the program, written on each change
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        private static void Save()
        {
            // Writes the file on every change, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or application quit.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Log(message);
        }

        /// <summary>
        /// Errors and warnings print like plain logs here; Unity tags them with their severity.
        /// </summary>
        public static void LogError(object message)
        {
            Log(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // Upper bound excluded
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
