// Stand-in for Unity's platform services (UnityEngine: Debug, Application, PlayerPrefs, Resources, Sprite, AudioClip, AudioSource): files and state only; no browser, no decoding, no sound: an opened address and a sound that starts or stops are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAMESTUDIO_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "gamestudio");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
            EngineLoop.OpenedUrls.Add(url);
        }

        /// <summary>
        /// Quitting only sets a flag for the host to read and ends nothing here, unlike Unity,
        /// which closes the player.
        /// </summary>
        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Each SetInt rewrites the whole file at once, where Unity holds changes until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Unload() => values = null;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only Sprite and AudioClip are ever loaded; any other type gives null here, even
            // where Unity would find an asset of it.
            if (systemTypeInstance != typeof(Sprite) && systemTypeInstance != typeof(AudioClip)) return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir) || !Directory.EnumerateFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == file)) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!clip) return;
            isPlaying = true;
            Console.WriteLine("play sound: " + clip.name);
        }

        public void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            Console.WriteLine("stop sound: " + clip.name);
        }
    }
}
