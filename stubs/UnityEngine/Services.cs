// Stand-in for Unity's static services (Time, Input, Application, PlayerPrefs, Debug, Resources, Screen, RenderSettings), async loading, yield instructions and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter, unlike Unity, where 0.02 is only the default and scripts
        /// can set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();

        internal static void Clear() { axes.Clear(); keysDown.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString().ToLowerInvariant()); }
        /// <summary>
        /// An unknown key name gives false in this stub, unlike Unity, which throws for a name it
        /// does not know.
        /// </summary>
        public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }

        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        internal static string dataFolder = Path.Combine(Path.GetTempPath(), "pet-game-data");

        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath { get { return dataFolder; } }

        /// <summary>
        /// Only logs the address, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoadAsync(levelName); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    // Kept in memory and written to a file in persistentDataPath on Save, as Unity does.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static bool loaded;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Clear() { values.Clear(); loaded = true; }

        internal static void Load()
        {
            values.Clear();
            loaded = true;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        static Dictionary<string, string> Values
        {
            get { if (!loaded) Load(); return values; }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
            }
            return b.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            return Engine.resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the current screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent) { }
    }
}
