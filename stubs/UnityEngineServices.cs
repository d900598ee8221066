// Stand-in for the Unity engine's static services: Resources, Application, Time, Input,
// PlayerPrefs, Debug and the inspector attributes. Settings come from environment variables:
//   GAME_DATA_PATH     Application.persistentDataPath (default: ./data)
//   GAME_LANGUAGE      Application.systemLanguage, a SystemLanguage name (default: English)
//   GAME_OFFLINE       1 makes Application.internetReachability NotReachable
//   GAME_RESOURCES     the resources folder (default: Resources beside the program)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A TextAsset is read from the resources folder. A GameObject is the prefab the scene
    /// registered under that path, else a blank placeholder object; a Sprite, Material or other
    /// asset is a blank placeholder named after the last part of its path (the art is missing).
    /// The same object is returned for the same path, as the engine returns the same asset.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string folder
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Host side: the scene's prefab for this path. It is kept out of the scene.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Engine.MarkAsset(prefab);
            loaded[Key(path, typeof(GameObject))] = prefab;
        }

        public static Object Load(string path) { return Load<GameObject>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string key = Key(path, typeof(T));
            if (loaded.TryGetValue(key, out Object found)) return (T)found;
            Object asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(folder, path + ".txt");
                if (!File.Exists(file)) return null;
                asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            }
            else if (typeof(T) == typeof(GameObject))
            {
                GameObject placeholder = new GameObject(name);
                Engine.MarkAsset(placeholder);
                asset = placeholder;
            }
            else
            {
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = name;
            }
            loaded[key] = asset;
            return (T)asset;
        }

        static string Key(string path, Type type) { return type.Name + ":" + path; }

        internal static void Clear() { loaded.Clear(); }
    }

    public enum SystemLanguage
    {
        English, Russian, Ukrainian, Belarusian, French, German, Portuguese, Italian, Spanish, Polish,
        Korean, Japanese, ChineseSimplified, ChineseTraditional, Dutch, Swedish, Turkish
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static bool isEditor { get { return false; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
                return setting != null && Enum.TryParse(setting, true, out SystemLanguage language) ? language : SystemLanguage.English;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Engine.Log("[open url] " + url); }

        /// <summary>Ends the host's frame loop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quitRequested = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return Engine.time; } }
    }

    public enum KeyCode { None, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>Host side: the key is down and held during the next frame only.</summary>
        public static void PressKey(KeyCode key) { held.Add(key); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }

        internal static void Clear() { held.Clear(); }
    }

    /// <summary>Kept in a file under persistentDataPath, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, int>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0 && int.TryParse(line.Substring(split + 1), out int value)) values[line.Substring(0, split)] = value;
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Clear() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

// LevelControl imports UnityEngine.UI and uses none of its types; the namespace has to exist.
namespace UnityEngine.UI
{
    internal static class UserInterface { }
}
