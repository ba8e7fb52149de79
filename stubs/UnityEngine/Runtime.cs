// Stand-in for the Unity engine: runtime services (Time, Input, Screen, Application, Resources,
// PlayerPrefs, Debug, TouchScreenKeyboard, WWW), coroutine yield types, attributes, exceptions, enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.clock; } }
        public static float deltaTime { get { return (float)Engine.delta; } }
        /// <summary>
        /// Same clock as time in this stub; Unity's realtimeSinceStartup counts real time and is
        /// unaffected by time scaling.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.clock; } }
        public static int frameCount { get { return Engine.frame; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static Touch[] frameTouches = new Touch[0];
        internal static Vector3 mouse;
        internal static bool mouseHeld, escapeDown, escapeUp;

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 can read as held and only Escape as pressed or released; Unity reports
        /// every button and key.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapeDown; }
        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && escapeUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed default size that code may overwrite; Unity's Screen.width and height report the
        /// real display and cannot be set.
        /// </summary>
        public static int width { get; set; } = 768;
        public static int height { get; set; } = 1024;
    }

    public enum SystemLanguage { English, Italian, Unknown }

    public static class Application
    {
        /// <summary>
        /// Always true here; in the Unity Editor it is false outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        /// <summary>
        /// Only prints the URL to the console; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

        public static SystemLanguage systemLanguage
        {
            get
            {
                if (Engine.Language.HasValue) return Engine.Language.Value;
                // The language comes from the host's locale variables, and any value not starting
                // with "it" becomes English, so Unknown never comes from here; Unity asks the
                // operating system.
                foreach (var v in new[] { "LANGUAGE", "LC_ALL", "LC_MESSAGES", "LANG" })
                {
                    var s = Environment.GetEnvironmentVariable(v);
                    if (!string.IsNullOrEmpty(s))
                        return s.StartsWith("it", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Italian : SystemLanguage.English;
                }
                return SystemLanguage.English;
            }
        }
    }

    /// <summary>
    /// Views register a builder per prefab path; Load gives an inactive template built once
    /// (outside the scene), and Instantiate of that template calls the builder again. Unregistered
    /// paths give blank placeholders of the asked type.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static void Register(string path, Func<GameObject> build)
        {
            builders[path] = build;
            cache.Remove(path);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object o;
            Func<GameObject> build;
            if (builders.TryGetValue(path, out build))
            {
                if (!cache.TryGetValue(path, out o) || o.destroyed) cache[path] = o = Engine.BuildTemplate(build);
                var g = (GameObject)o;
                if (type.IsAssignableFrom(typeof(GameObject))) return g;
                return typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
            }
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out o)) return o;
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            bool own = type.Assembly == typeof(Resources).Assembly;
            if (type == typeof(Object) && path.StartsWith("Avatars/")) o = new Texture2D(2, 2) { name = leaf };
            else if (type.IsAssignableFrom(typeof(GameObject)))
            {
                Debug.LogWarning("Resources.Load: nothing registered at '" + path + "', blank placeholder");
                o = Engine.BuildTemplate(() => new GameObject(leaf));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                if (!own) { Debug.LogWarning("Resources.Load: nothing registered at '" + path + "'"); return null; }
                o = Engine.BuildTemplate(() => { var g = new GameObject(leaf); g.AddComponent(type); return g; }).GetComponent(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = leaf;
            }
            else return null;
            cache[key] = o;
            return o;
        }

        /// <summary>
        /// Does nothing in this stub; Unity unloads unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, saved on every change.</summary>
    public static class PlayerPrefs
    {
        static JObject data;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        static JObject Data
        {
            get
            {
                if (data == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    data = File.Exists(loadedFrom) ? JObject.Parse(File.ReadAllText(loadedFrom)) : new JObject();
                }
                return data;
            }
        }

        internal static void Forget() { data = null; }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, Data.ToString(Formatting.Indented));
        }

        static void Set(string key, JToken value) { Data[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue((double)value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value ?? "")); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            var t = Data[key];
            return t != null && t.Type == JTokenType.Integer ? (int)t : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            var t = Data[key];
            return t != null && (t.Type == JTokenType.Float || t.Type == JTokenType.Integer) ? (float)t : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            var t = Data[key];
            return t != null && t.Type == JTokenType.String ? (string)t : defaultValue;
        }
        public static bool HasKey(string key) { return Data[key] != null; }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.RemoveAll(); Save(); }
    }

    public static class Debug
    {
        /// <summary>Silences the console output (errors are still collected).</summary>
        public static bool Quiet;
        /// <summary>Messages of LogError and LogException since the last Engine.Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        static void Write(string kind, object message)
        {
            if (Errors.Count > 1000) Errors.RemoveRange(0, 500);
            if (!Quiet) Console.Error.WriteLine("[" + kind + "] " + message);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Errors.Add("" + message); Write("Error", message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            Errors.Add(exception.GetType().Name + ": " + exception.Message);
            Write("Exception", exception);
        }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>The host types through Engine.TypeIntoKeyboard.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard last;
        internal int closeAfterFrame;
        public static bool hideInput { get; set; }

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; internal set; }
        public bool wasCanceled { get; internal set; }
        public TouchScreenKeyboardType type { get; private set; }
        public bool secure { get; private set; }
        public string placeholder { get; private set; }

        /// <summary>
        /// autocorrection, multiline and alert are ignored here; Unity hands them to the device
        /// keyboard.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            if (last != null) last.active = false;
            return last = new TouchScreenKeyboard { text = text ?? "", active = true, type = keyboardType, secure = secure, placeholder = textPlaceholder };
        }
    }

    /// <summary>No network: a file:// URL or a local path is read; any other URL ends with an error.</summary>
    public class WWW : IDisposable
    {
        public string url { get; private set; }
        /// <summary>
        /// The read happens in the constructor, so the request is finished at once; Unity's WWW
        /// completes asynchronously and its progress rises meanwhile.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); if (bytes != null) t.LoadImage(bytes); return t; }
        }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : Path.IsPathRooted(url) ? url : null;
            if (path == null) { error = "Could not resolve host (no network)"; return; }
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public void Dispose() { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Returned by StartCoroutine; yielding it waits until it ends (or is stopped).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal bool done, running;
        internal int waitFrame;
        internal double resumeAt;
        internal Coroutine waitCo;
        internal Coroutine() { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }

    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException() { }
        public UnassignedReferenceException(string message) : base(message) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
