// Stand-in for the Unity engine: scenes, resources and the platform (SceneManager, Resources,
// Application, PlayerPrefs, Time, Input, Screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name; }
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_Name = Engine.activeScene };
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool done;

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            // Jumps from 0 to 1 when finished, unlike Unity, which also reports values in between.
            get { return done ? 1f : 0f; }
        }

        internal void Finish()
        {
            done = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.ResourcesAt(path, false).FirstOrDefault();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Engine.ResourcesAt(path, false).OfType<T>().FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Engine.ResourcesAt(path, true).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// Lists only some of Unity's platforms.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    /// <summary>
    /// Lists only some of Unity's languages.
    /// </summary>
    public enum SystemLanguage
    {
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        Spanish = 34,
        Unknown = 42
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            // An environment variable can choose the folder; otherwise a fixed folder name takes
            // the place of the company and product folders that Unity uses under .config/unity3d.
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform
        {
            // Always Linux whatever the host, unlike Unity, which reports the platform it runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// From LANG, as a Linux player reads it: ja, en, zh_CN, zh_TW, ko, fr, es, de; else Unknown.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh"))
                {
                    return lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                switch (lang.Length >= 2 ? lang.Substring(0, 2) : lang)
                {
                    case "ja": return SystemLanguage.Japanese;
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "de": return SystemLanguage.German;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    /// Kept in persistentDataPath/playerprefs.json, written at each change; read again when the
    /// path changes or after Engine.Reset.
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> data;
        static string file;

        static Dictionary<string, object> Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (data == null || path != file)
                {
                    file = path;
                    data = Read(path);
                }
                return data;
            }
        }

        internal static void Forget()
        {
            lock (gate)
            {
                data = null;
            }
        }

        static Dictionary<string, object> Read(string path)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return d;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        JsonProperty v = p.Value.EnumerateObject().First();
                        d[p.Name] = v.Name == "int" ? v.Value.GetInt32() : v.Name == "float" ? (object)(float)v.Value.GetDouble() : v.Value.GetString();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return d;
        }

        static void Write()
        {
            string tmp = file + ".tmp";
            using (FileStream fs = File.Create(tmp))
            using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in data)
                {
                    w.WriteStartObject(kv.Key);
                    switch (kv.Value)
                    {
                        case int i: w.WriteNumber("int", i); break;
                        case float f: w.WriteNumber("float", f); break;
                        default: w.WriteString("string", (string)kv.Value); break;
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            File.Move(tmp, file, true);
        }

        static void Set(string key, object value)
        {
            lock (gate)
            {
                Data[key] = value;
                Write();
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                return Data.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return Data.ContainsKey(key);
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                Dictionary<string, object> unused = Data;
                Write();
            }
        }
    }

    public static class Time
    {
        static float scale = 1f;

        /// 0.02 s x timeScale a frame; inside FixedUpdate the fixed step, as Unity.
        public static float deltaTime
        {
            get { return Engine.inFixedUpdate ? fixedDeltaTime : 0.02f * scale; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return (float)(Engine.inFixedUpdate ? Engine.fixedTime : Engine.time); }
        }

        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (value < 0)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                scale = Math.Min(value, 100f);
            }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static bool nextHeld, held, wasHeld;
        static Vector3 nextPosition, position;

        /// Host input for the coming frame: mouse button 0 held or not, at this screen position.
        public static void SetMouse(bool held, Vector3 position)
        {
            nextHeld = held;
            nextPosition = position;
        }

        internal static void ApplyFrame()
        {
            wasHeld = held;
            held = nextHeld;
            position = nextPosition;
        }

        internal static void Reset()
        {
            nextHeld = held = wasHeld = false;
            nextPosition = position = Vector3.zero;
        }

        /// <summary>
        /// Only button 0 is tracked, and any other button gives false, unlike Unity, which also
        /// reads the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && !wasHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !held && wasHeld;
        }

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 900 by 1600 whatever the display, unlike Unity, which reports the real screen
        /// size.
        /// </summary>
        public static int width
        {
            get { return 900; }
        }

        public static int height
        {
            get { return 1600; }
        }

        /// <summary>
        /// Setting it only stores the value and nothing rotates, unlike Unity on a phone.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
