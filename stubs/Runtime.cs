// Stand-in for Unity's runtime services: Time, Application, Debug, PlayerPrefs (kept in a plain
// key=value text file) and RenderSettings.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static double time;

        public static float timeScale = 1;
        /// <summary>
        /// Read-only 0.02 here; in Unity fixedDeltaTime defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float fixedTime { get; internal set; }

        /// <summary>0.02 x timeScale; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : 0.02f * timeScale; } }
    }

    public static class Application
    {
        /// <summary>The load happens between frames, as in Unity.</summary>
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
    }

    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        /// <summary>
        /// Only int values exist here, whereas Unity's PlayerPrefs also keep floats and strings.
        /// </summary>
        static Dictionary<string, int> values;

        /// <summary>The file the prefs are read from at first use and written to by Save.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1).Trim(), out int v)) values[line.Substring(0, eq).Trim()] = v;
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity's attribute keeps it in its header field for the
        /// Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
