// Stand-in for Unity (UnityEngine): Time, Input, Screen, Application, Debug, PlayerPrefs, Resources, ScreenCapture and GUILayout.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }

        public static float time { get { return (float)Engine.time; } }

        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }

        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }

        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }

        public static int frameCount { get { return Engine.frameCount; } }
    }

    public enum KeyCode
    {
        Escape = 27,
        G = 103
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;

        // True during the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void Clear()
        {
            pending.Clear();
            down.Clear();
            multiTouchEnabled = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 640 by 1136 unless the host sets size, not the device's resolution
        /// as in Unity.
        /// </summary>
        internal static Vector2 size = new Vector2(640, 1136);

        public static int width { get { return (int)size.x; } }

        public static int height { get { return (int)size.y; } }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        // The program runs as the Android player.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// The name comes from the entry assembly, or is "Game" without one, rather than from the
        /// product name in Unity's player settings.
        /// </summary>
        public static string productName { get { return System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "Game"; } }
    }

    // Writes to standard error.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message ?? "Null"); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + (message ?? "Null")); }
    }

    // Ints and strings, in memory; with EngineHost.PlayerPrefsFile also in that file (JSON).
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        /// <summary>
        /// Each Set and DeleteAll writes the file at once, whereas Unity writes preferences to disk
        /// only on Save or on quitting.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }

        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetString(string key, string value) { values[key] = value; Save(); }

        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // The prefab asset registered under the path, else the text file there (any extension) as a TextAsset.
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // For a GameObject, a path with nothing registered gives a blank placeholder asset (missing art).
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        private static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.GetDirectoryName(Path.Combine(EngineHost.ResourcesFolder, path));
                if (Directory.Exists(dir))
                    foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                        if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) && !f.EndsWith(".meta"))
                            return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
            }
            if (type != typeof(GameObject)) return null;
            // Unity returns null for a path with nothing there; this stub makes a placeholder and
            // caches it under the path, so later loads return the same object.
            GameObject blank = EngineHost.NewPrefab(Path.GetFileName(path));
            prefabs[path] = blank;
            return blank;
        }
    }

    public static class ScreenCapture
    {
        // Writes a blank (black) PNG of the screen's size times superSize: there is no renderer.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            // The file is written during the call, whereas Unity captures the screenshot only
            // after the frame has rendered.
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[(w * 3 + 1) * h]);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)w);
            BigEndian(header, 4, (uint)h);
            header[8] = 8;
            header[9] = 2;
            using (FileStream png = File.Create(filename))
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(png, "IHDR", header);
                Chunk(png, "IDAT", pixels.ToArray());
                Chunk(png, "IEND", new byte[0]);
            }
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length], word = new byte[4];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            data.CopyTo(body, 4);
            BigEndian(word, 0, (uint)data.Length);
            s.Write(word);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(word, 0, ~crc);
            s.Write(word);
        }

        private static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUILayout
    {
        // Keeps the text for the host (EngineHost.GUILabels).
        public static void Label(string text, GUIStyle style) { EngineHost.GUILabels.Add(text); }
    }
}
