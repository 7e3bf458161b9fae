// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, Time, Debug, Application, Screen, PlayerPrefs. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();

        public static IEnumerable<GameObject> AllObjects { get { return scene.Where(g => !g.destroyed).ToArray(); } }

        /// <summary>
        /// Unlike Unity, each frame here sends only Start and Update and never FixedUpdate or
        /// LateUpdate. Physics steps once per frame, after coroutines, instead of at a fixed rate
        /// before Update.
        /// </summary>
        public static void Step(float unscaledDt = 1f / 60)
        {
            Time.Advance(unscaledDt);
            var objs = scene.ToArray();
            foreach (var c in Behaviours(objs))
                if (!c.started && c.enabledState && !c.destroyed)
                {
                    c.started = true;
                    Messages.Invoke(c, "Start");
                }
            foreach (var c in Behaviours(objs)) if (c.started && c.enabledState && !c.destroyed) Messages.Invoke(c, "Update");
            foreach (var c in Behaviours(objs))
                if (c.isActiveAndEnabled)
                {
                    try { c.EngineUpdate(); }
                    catch (Exception ex) { Debug.LogError(ex.ToString()); }
                }
            foreach (var c in Behaviours(objs))
                if (c is MonoBehaviour m && m.coroutines.Count > 0)
                    foreach (var co in m.coroutines.ToArray()) if (!co.done && !m.destroyed) co.Tick();
            Physics2D.Step(Time.deltaTime);
            Input.EndFrame();
            foreach (var o in pendingDestroy.ToArray())
                if (o.destroyAt <= Time.time) { pendingDestroy.Remove(o); DestroyNow(o); }
        }

        static IEnumerable<Behaviour> Behaviours(GameObject[] objs)
        {
            foreach (var go in objs)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is Behaviour b && !b.destroyed) yield return b;
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds * 60 - 1e-3));
            for (int i = 0; i < n; i++) Step();
        }

        public static void Reset()
        {
            foreach (var go in scene.ToArray()) if (go.transform != null && go.transform.parent == null) DestroyNow(go);
            scene.Clear();
            pendingDestroy.Clear();
            Time.Reset();
            Physics2D.gravity = new Vector2(0, -9.81f);
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (var go in AllObjects)
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed) Messages.Invoke(c, method, args);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Sync(c);
            foreach (var ch in go.transform.children.ToArray()) Refresh(ch.gameObject);
        }

        internal static void Sync(Component c)
        {
            if (c.destroyed || (object)c._gameObject == null) return;
            bool active = c._gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Messages.Invoke(c, "Awake");
                if (c.destroyed) return;
                active = c._gameObject.activeInHierarchy;
            }
            bool want = active && (!(c is Behaviour b) || b.enabled);
            if (want != c.enabledState)
            {
                c.enabledState = want;
                Messages.Invoke(c, want ? "OnEnable" : "OnDisable");
            }
            if (!active && c is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            pendingDestroy.Remove(o);
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) { go._active = false; Refresh(go); }
                DestroyTree(go);
                if ((object)go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
                go.transform._parent = null;
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                c.destroyed = true;
                if (c.enabledState) { c.enabledState = false; Messages.Invoke(c, "OnDisable"); }
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                if (c.awoken) Messages.Invoke(c, "OnDestroy");
                c._gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            scene.Remove(go);
            foreach (var c in go.components.ToArray())
            {
                c.destroyed = true;
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                if (c.awoken) Messages.Invoke(c, "OnDestroy");
            }
            foreach (var ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type t, string name, int argc)
        {
            var key = (t, name, argc);
            lock (cache)
            {
                if (cache.TryGetValue(key, out var found)) return found;
                for (var b = t; b != null && b != typeof(object) && found == null; b = b.BaseType)
                    foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { found = m; break; }
                cache[key] = found;
                return found;
            }
        }

        internal static bool Invoke(Component c, string method, params object[] args)
        {
            args = args ?? new object[] { null };
            var m = Find(c.GetType(), method, args.Length);
            if (m == null) return false;
            Run(c, m, args);
            return true;
        }

        internal static bool InvokeOptionalArg(Component c, string method, object arg)
        {
            var m = Find(c.GetType(), method, 1);
            if (m != null) { Run(c, m, new[] { arg }); return true; }
            m = Find(c.GetType(), method, 0);
            if (m != null) { Run(c, m, new object[0]); return true; }
            return false;
        }

        static void Run(Component c, MethodInfo m, object[] args)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException ex) { Debug.LogError(ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString()); }
            catch (ArgumentException ex) { Debug.LogError(m.Name + ": " + ex.Message); }
        }
    }

    public static class Time
    {
        static float _timeScale = 1;
        static double _time, _unscaled;
        public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0, value); } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)_time; } }
        public static float realtimeSinceStartup { get { return (float)_unscaled; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * _timeScale;
            _unscaled += dt;
            _time += deltaTime;
        }
        internal static void Reset() { _timeScale = 1; _time = 0; _unscaled = 0; deltaTime = 0; unscaledDeltaTime = 0; }
        internal static double timeExact { get { return _time; } }
    }

    public enum LogType { Error, Warning, Log }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, while Unity gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        static void Write(LogType type, object message)
        {
            string s = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + s);
            Application.Report(s, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, WebGLPlayer }

    // The languages the game, its prefabs and the settings name; any other falls back to English.
    public enum SystemLanguage { English, German, ChineseSimplified }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace passed to listeners is always empty here, whereas Unity can supply the
        /// trace of the logged message.
        /// </summary>
        internal static void Report(string s, LogType t) { var h = logMessageReceived; if (h != null) h(s, "", t); }

        /// <summary>
        /// Fixed to Android in this stub, while Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed values here, whereas Unity reads the identifier and version from the project's
        /// player settings.
        /// </summary>
        public static string identifier { get { return "com.example.game"; } }
        public static string version { get { return "1.0"; } }

        public static string persistentDataPath
        {
            get
            {
                // An environment variable can redirect this folder, and the getter creates it on
                // every read. Unity chooses the folder itself from the platform and application.
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin", identifier);
                Directory.CreateDirectory(p);
                return p;
            }
        }

        static string _dataPath;
        public static string dataPath
        {
            get
            {
                if (_dataPath == null)
                    _dataPath = FindAssets(AppContext.BaseDirectory) ?? FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(SourceDir())
                        ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
                return _dataPath;
            }
        }
        // Builds placed outside the tree (--artifacts-path) still find the tree's Assets.
        static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }
        static string FindAssets(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                if (d.Name == "Assets") return d.FullName;
                var a = Path.Combine(d.FullName, "Assets");
                if (Directory.Exists(a)) return a;
            }
            return null;
        }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var s = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
                SystemLanguage l;
                // Read from an environment variable, and any unset or unknown value falls back to
                // English. Unity asks the operating system for its language.
                return !string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out l) ? l : SystemLanguage.English;
            }
        }
        /// <summary>
        /// Only logs the address here; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1334 by 750 here, unlike Unity, which reports the real window or display size.
        /// </summary>
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data = new Dictionary<string, string>();
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, string> Data
        {
            get
            {
                var f = FilePath;
                if (f != loadedFrom)
                {
                    loadedFrom = f;
                    data = new Dictionary<string, string>();
                    try
                    {
                        if (File.Exists(f)) data = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) ?? data;
                    }
                    catch (Exception ex) { Debug.LogError("PlayerPrefs: " + ex.Message); }
                }
                return data;
            }
        }
        /// <summary>
        /// Every set writes the whole file to disk at once. Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, string v) { Data[key] = v; Save(); }
        static string Get(string key, char type)
        {
            string v;
            return Data.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        }
        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void Save()
        {
            var d = Data;
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(d));
        }
    }

    public struct LayerMask
    {
        // The game's one named layer, which UISystem checks as layer 8.
        public static int NameToLayer(string layerName) { return layerName == "MainUI" ? 8 : -1; }
    }

    public static partial class Physics2D
    {
        static partial void StepPartial(float dt);
        internal static void Step(float dt) { StepPartial(dt); }
    }

    public static partial class Input
    {
        static partial void EndFramePartial();
        internal static void EndFrame() { EndFramePartial(); }
    }
}
