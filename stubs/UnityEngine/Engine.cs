// Stand-in for Unity's application services: Application, Time, Input, Debug, Resources,
// TextAsset, PlayerPrefs, Screen, GUILayout and Social. Only the members the game's scripts call;
// the host sets the input, the time step, the platform and the data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath;
        public static string loadedLevelName;
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { World.LoadLevel(name); }
        public static void Quit()
        {
            Debug.Log("quit");
            World.quit = true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { A, Escape, Home, Menu }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static List<KeyCode> pressed = new List<KeyCode>(), down = new List<KeyCode>(), up = new List<KeyCode>();
        static float drag;
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>The key goes down next frame and up the one after.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        /// <summary>A finger moves dx across the screen next frame.</summary>
        public static void Drag(float dx) { drag = dx; }

        internal static void Next()
        {
            up = down;
            down = pressed;
            pressed = new List<KeyCode>();
            touches = drag == 0 ? new Touch[0] : new Touch[] { new Touch { deltaPosition = new Vector2(drag, 0) } };
            drag = 0;
        }
        internal static void Reset()
        {
            pressed.Clear(); down.Clear(); up.Clear();
            drag = 0;
            acceleration = mousePosition = new Vector3();
            touches = new Touch[0];
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>A registered prefab, else Resources/path.xml beside the program as a TextAsset,
        /// else a blank clip when a sound is asked for, else null.</summary>
        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (World.prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }
        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] kv = line.Split('=');
                    values[kv[0]] = int.Parse(kv[1]);
                }
            return values;
        }
    }

    // Only compiled: the methods that use these are never called by Unity.
    public static class Screen
    {
        public static int width = 800;
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
    }

    /// <summary>A plain in-memory leaderboard that prints what it holds.</summary>
    public static class Social
    {
        static Dictionary<string, long> board = new Dictionary<string, long>();

        public static void ReportScore(long score, string board_id, Action<bool> callback)
        {
            board[board_id] = score;
            Debug.Log("leaderboard " + board_id + ": " + score);
            callback(true);
        }
        public static void ShowLeaderboardUI()
        {
            Debug.Log("leaderboard shown");
            foreach (KeyValuePair<string, long> pair in board) Debug.Log("leaderboard " + pair.Key + ": " + pair.Value);
        }
    }
}
