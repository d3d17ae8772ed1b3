// Stand-in for Unity's static services (not Unity itself): time, input, log, saved settings,
// resources and scene loading.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        // Scaled time since the program started.
        internal static float time;
    }

    public enum KeyCode { A }

    /// <summary>Set by the host's typed commands: press, release, keydown and keyup.</summary>
    public static class Input
    {
        internal static bool mouse;
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => button == 0 && mouse;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    /// <summary>Kept in the file PlayerPrefs.txt of the working folder, one "key value" a line.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> saved;

        static Dictionary<string, int> Saved
        {
            get
            {
                if (saved == null)
                {
                    saved = new Dictionary<string, int>();
                    foreach (string line in System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File) : new string[0])
                    {
                        string[] pair = line.Split(' ');
                        saved[pair[0]] = int.Parse(pair[1]);
                    }
                }
                return saved;
            }
        }

        public static int GetInt(string key)
        {
            return Saved.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Saved[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Saved.Clear();
            Save();
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in saved)
            {
                lines.Add(pair.Key + " " + pair.Value);
            }
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    /// <summary>The assets the start registered under their paths.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            asset.name = path;
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static Object Load(string path, System.Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Waits in scaled time.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What builds each scene, given by the start.
        public static readonly Dictionary<string, System.Action> Builders = new Dictionary<string, System.Action>();
        internal static string pending;

        /// <summary>At the end of the frame the scene's objects go and the scene is built again.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
