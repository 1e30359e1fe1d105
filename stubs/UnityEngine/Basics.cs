/*
 * Stand-in for Unity's plain services: Time, Input, Debug, Application, PlayerPrefs (kept in a
 * file under persistentDataPath) and JsonUtility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void ResetStub()
        {
            time = deltaTime = timeSinceLevelLoad = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }

        /// <summary>
        /// Unlike Unity, where deltaTime is the measured frame time, each frame here lasts exactly
        /// fixedDeltaTime times timeScale, 0.02 s by default, so time is about 1 after 50 frames.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            deltaTime = fixedDeltaTime * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static bool mouseDown;
        static bool mouseHeld;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; internal set; }

        internal static void ResetStub()
        {
            mouseDown = mouseHeld = false;
            keysDown.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        /// <summary>
        /// Only button 0 is tracked; every other button reads false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void Press(Vector3 point)
        {
            mousePosition = point;
            mouseDown = mouseHeld = true;
        }

        internal static void Release()
        {
            mouseHeld = false;
        }

        internal static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            mouseDown = false;
            keysDown.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Engine.Log("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Log("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static string dataPath;

        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Fixed at false, while Unity reports true when running inside the Editor.
        /// </summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>The data folder: the setting dataPath, else a folder "data" in the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.GetFullPath(Engine.Setting("dataPath") ?? "data");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        internal static void ResetStub()
        {
            dataPath = null;
        }

        public static void OpenURL(string url)
        {
            Engine.Log("Open URL: " + url);
        }

        public static void Quit()
        {
            Engine.Log("Application quit");
            Engine.QuitRequested = true;
        }

        public static void CancelQuit()
        {
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void ResetStub()
        {
            values = null;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
        }

        public static void SetString(string key, string value)
        {
            Set(key, JsonSerializer.SerializeToElement(value));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, JsonSerializer.SerializeToElement(value));
        }

        /// <summary>
        /// Each change is written to the file at once, where Unity writes on PlayerPrefs.Save or on
        /// quit.
        /// </summary>
        static void Set(string key, JsonElement value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>The object's public fields as JSON; a null string is written as "", as Unity does.</summary>
        public static string ToJson(object obj)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            List<Type> types = new List<Type>();
            for (Type t = obj.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                types.Insert(0, t);
            }
            foreach (Type t in types)
            {
                // Only public fields are written; Unity's JsonUtility also writes private fields
                // marked with SerializeField.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(obj);
                    fields[field.Name] = value == null && field.FieldType == typeof(string) ? "" : value;
                }
            }
            return JsonSerializer.Serialize(fields);
        }
    }
}
