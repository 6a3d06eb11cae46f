// Stand-in for Unity's application services (not Unity's code): the platform (Android, as on the
// phone), scene loading, PlayerPrefs kept in memory, Resources read from the output's Resources/
// folder, the clock, the log and URL escaping.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static RuntimePlatform platform
        {
            // Always Android here; Unity reports the platform the player runs on.
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string bundleIdentifier
        {
            get { return "com.example.game"; }
        }

        public static SystemLanguage systemLanguage
        {
            // Only Italian or English, from the current .NET culture; Unity reports the device's
            // language among many.
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "it" ? SystemLanguage.Italian : SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            // Always reachable by local network here, unlike Unity, which reports the device's
            // actual connection.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void Quit()
        {
            // Only raises a flag for the host; Unity's Quit closes the player.
            Engine.QuitAsked = true;
        }

        public static void OpenURL(string url)
        {
            // Prints the URL instead of opening it as Unity does.
            Engine.Print("OpenURL: " + url);
        }

        public static void LoadLevel(string name)
        {
            Engine.AskLoad(name, null);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.AskLoad(name, operation);
            return operation;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        OSXWebPlayer,
        WindowsWebPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        Italian
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// Its progress reaches 0.9 at the end of the frame the load was asked in; the scene loads and
    /// it is done at the end of the next.
    /// </summary>
    public class AsyncOperation
    {
        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
        }

        public static void LogWarning(object message)
        {
            Engine.Print("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends; Unity saves PlayerPrefs on the
        /// device.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            if (Engine.Prefabs.TryGetValue(path, out GameObject prefab))
            {
                return prefab;
            }
            string file = new[] { ".png", ".wav" }.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : Asset(file);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Folder, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
        }

        private static Object Asset(string file)
        {
            if (!loaded.TryGetValue(file, out Object asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (file.EndsWith(".png"))
                {
                    byte[] header = new byte[24];
                    using (FileStream s = File.OpenRead(file))
                    {
                        s.ReadExactly(header, 0, 24);
                    }
                    // Only the PNG's width and height are read from its header, no pixel data.
                    asset = new Sprite { name = name, pixels = new Vector2(BigEndian(header, 16), BigEndian(header, 20)) };
                }
                else if (file.EndsWith(".wav"))
                {
                    asset = new AudioClip { name = name };
                }
                loaded[file] = asset;
            }
            return asset;
        }

        private static int BigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
