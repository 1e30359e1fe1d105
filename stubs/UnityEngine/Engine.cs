/*
 * Stand-in for the Unity player loop: not a Unity type. The host (example/) and the tests drive
 * the engine through it: scene builders, frames, mouse, keys, tilt, network, the log. The other
 * stand-ins use Post (a callback on the next frame), Log and Settings (the settings file).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static JsonNode settings;

        /// <summary>Where each log line goes (Debug output, sounds, addresses, ads, purchases, intents).</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The settings file: GAME_SETTINGS, else settings.json in the working folder.</summary>
        public static string SettingsPath =
            Environment.GetEnvironmentVariable("GAME_SETTINGS") ?? "settings.json";

        /// <summary>The settings (users, friends, app link, network, data folder), an empty object when there is no file.</summary>
        public static JsonNode Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = File.Exists(SettingsPath) ? JsonNode.Parse(File.ReadAllText(SettingsPath)) : new JsonObject();
                }
                return settings;
            }
        }

        /// <summary>A string setting under a dotted path such as "facebook.id"; null when absent.</summary>
        public static string Setting(string path)
        {
            JsonNode node = Settings;
            foreach (string part in path.Split('.'))
            {
                node = node is JsonObject obj && obj.TryGetPropertyValue(part, out JsonNode next) ? next : null;
                if (node == null)
                {
                    return null;
                }
            }
            return node.ToString();
        }

        public static void Log(string line)
        {
            Output(line);
        }

        /// <summary>Runs the action at the start of the next frame, on the main loop.</summary>
        public static void Post(Action action)
        {
            Loop.scheduler.Post(action);
        }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        internal static bool HasScene(string name)
        {
            return builders.ContainsKey(name);
        }

        internal static void Build(string name)
        {
            builders[name]();
        }

        /// <summary>
        /// A fresh engine: no objects, no scenes, no queued work, the stand-ins' state cleared
        /// (each stateful stand-in has a static ResetStub), settings read again.
        /// </summary>
        public static void Reset()
        {
            settings = null;
            builders.Clear();
            QuitRequested = false;
            foreach (Type type in typeof(Engine).Assembly.GetTypes())
            {
                MethodInfo reset = type.GetMethod("ResetStub", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (reset != null && !type.ContainsGenericParameters)
                {
                    reset.Invoke(null, null);
                }
            }
            string network = Setting("network");
            Application.internetReachability = network == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Loads the first scene and runs one frame.</summary>
        public static void Start(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            Loop.SwitchScene();
            Frames(1);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            Frames(Math.Max(1, (int)Math.Ceiling(seconds / Time.fixedDeltaTime)));
        }

        public static void Frame()
        {
            Frame(null);
        }

        /// <summary>One frame whose UI event (a tap on a button) runs before FixedUpdate and Update, as script code.</summary>
        public static void Frame(Action uiEvent)
        {
            Loop.Frame(uiEvent);
            Input.EndFrame();
        }

        /// <summary>Presses the mouse at a screen point for one frame.</summary>
        public static void PressMouse(Vector3 screenPoint)
        {
            Input.Press(screenPoint);
            Frame();
            Input.Release();
        }

        /// <summary>The screen point above a board cell (x, y) of a board laid from (-3.5, -2.7).</summary>
        public static Vector3 CellToScreen(int x, int y)
        {
            Vector3 world = new Vector3(x - 3.5f + 0.5f, 0, y - 2.7f + 0.5f);
            return Camera.main != null ? Camera.main.WorldToScreenPoint(world) : Vector3.zero;
        }

        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
            Frame();
        }

        /// <summary>The live objects of the loaded scene and the kept ones, active or not; prefabs left out.</summary>
        public static List<GameObject> Objects()
        {
            return Loop.objects.Where(go => go.Live).ToList();
        }

        public static List<T> Components<T>(GameObject go)
        {
            return go.components.OfType<T>().ToList();
        }

        /// <summary>Makes the object a template outside any scene: never found, never updated, only instantiated.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        public static void Tilt(Vector3 acceleration)
        {
            Input.acceleration = acceleration;
        }

        public static void SetNetwork(bool on)
        {
            Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }
    }
}
