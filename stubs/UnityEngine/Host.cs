// Stand-in for the Unity player: the frame loop, scene loading, input, time and the engine's static services.
// Host is for the host only (the example and the tests): scenes in build order, frames, input and the PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal const float dt = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building, tapNow, tapNext;
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static int frames, levelLoadFrame;
        internal static int? pendingLoad;

        public static bool quit { get; internal set; }

        internal sealed class Timer
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal string method;
            internal float due, rate;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>A new start of the program: no objects, time from zero, PlayerPrefs read from the file (null: memory only).</summary>
        public static void Start(string playerPrefsFile)
        {
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Remove);
            doomed.Clear();
            timers.Clear();
            pendingLoad = null;
            quit = false;
            frames = levelLoadFrame = 0;
            PlayerPrefs.Open(playerPrefsFile);
        }

        public static void Load(string name) => Load(IndexOf(name));

        public static void Load(int index)
        {
            objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Remove);
            int first = objects.Count;
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            levelLoadFrame = frames;
            building = true;
            scenes[index].build();
            building = false;
            Wake(objects.Skip(first).ToList());
        }

        public static void Tap() => tapNext = true;

        public static void Press(KeyCode key) => keysNext.Add(key);

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / dt); n > 0 && !quit; n--) Frame();
        }

        public static void Frame()
        {
            frames++;
            (tapNow, tapNext) = (tapNext, false);
            (keysNow, keysNext) = (keysNext, new HashSet<KeyCode>());
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts.Where(s => Live(s) && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts) if (Live(script) && script.started) Call(script, "Update");
            foreach (Timer timer in timers.ToList())
            {
                if (timer.owner.destroyed) timers.Remove(timer);
                else if (timer.owner.gameObject.activeInHierarchy && Time.time >= timer.due)
                {
                    if (timer.method == null) Step(timer);
                    else
                    {
                        Call(timer.owner, timer.method);
                        timer.due += timer.rate;
                    }
                }
            }
            Camera[] cameras = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
            foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>())
            {
                bool seen = renderer.enabled && cameras.Any(c => c.Sees(renderer.bounds));
                if (renderer.seen && !seen)
                    foreach (MonoBehaviour script in renderer.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, "OnBecameInvisible");
                renderer.seen = seen;
            }
            doomed.ToList().ForEach(Remove);
            doomed.Clear();
            if (pendingLoad is int index)
            {
                pendingLoad = null;
                Load(index);
            }
        }

        static bool Live(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject))).ToList();

        internal static void Wake(IEnumerable<GameObject> woken)
        {
            foreach (GameObject o in woken)
                if (o.activeInHierarchy)
                    foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList()) script.Wake();
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var root = (GameObject)obj;
            root.transform.parent = null;
            foreach (GameObject o in Tree(root))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
        }

        /// <summary>Runs a script's method by name, as the engine does; an exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return Logged(() => method?.Invoke(script, null));
        }

        internal static void Step(Timer timer)
        {
            if (!timers.Contains(timer)) timers.Add(timer);
            if (!(bool)Logged(() => timer.steps.MoveNext())) timers.Remove(timer);
            else timer.due = Time.time + (timer.steps.Current is WaitForSeconds wait ? wait.seconds : dt / 2);
        }

        static object Logged(Func<object> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// This never reports carrier data; it only tells whether any network interface is up.
        /// </summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void LoadLevel(string name) => Host.pendingLoad = Host.IndexOf(name);
        public static void LoadLevel(int index) => Host.pendingLoad = index;
        /// <summary>
        /// This prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class Time
    {
        /// <summary>
        /// Time advances a fixed 1/60 s per frame, not by the wall clock. smoothDeltaTime is
        /// therefore constant, and realtimeSinceStartup equals time, unlike Unity, where it follows
        /// real time.
        /// </summary>
        public static float smoothDeltaTime => Host.dt;
        public static float time => Host.frames * Host.dt;
        public static float realtimeSinceStartup => time;
        public static float timeSinceLevelLoad => (Host.frames - Host.levelLoadFrame) * Host.dt;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysNow.Contains(key);
        /// <summary>
        /// Only button 0 exists, and it is down only in the frame after Host.Tap.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.tapNow;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable values here, unlike Unity, where width and height come from
        /// the device display.
        /// </summary>
        public static int width = 1080, height = 1920, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>
        /// Prefs are read from a JSON file of typed strings, unlike Unity, which keeps them in a
        /// platform store.
        /// </summary>
        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        static string Get(string key, char type) => values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => values[key] = "f:" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = "s:" + value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
