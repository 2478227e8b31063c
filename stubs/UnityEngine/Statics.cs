// Stand-in for Unity's engine API: Time, Debug, Application, Screen, Input, PlayerPrefs, SystemInfo and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.Internal;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27, A = 97, D = 100, L = 108, M = 109, Mouse0 = 323 }

    public static class Time
    {
        private static float delta, unscaledDelta;
        internal static bool inFixedStep;

        public static float time { get; private set; }
        /// <summary>
        /// Grows only by the step each BeginFrame is given, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            delta = dt * timeScale;
            time += delta;
            realtimeSinceStartup += dt;
        }

        internal static void ResetClock()
        {
            time = realtimeSinceStartup = delta = unscaledDelta = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        // Stack traces are given with errors and exceptions only (they are costly).
        internal static void Write(LogType type, object message)
        {
            var e = message as Exception;
            string text = e != null ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : type + ": " + (e != null ? e.ToString() : text));
            string stack = e != null ? e.ToString() : type == LogType.Error || type == LogType.Assert ? Environment.StackTrace : "";
            Application.Report(text, stack, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// These overloads ignore the context object; Unity uses it to point at that object from
        /// the editor's console.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string persistentPath;
        private static LogCallback registered;
        public static event LogCallback logMessageReceived;

        // One callback at a time, as in Unity; logMessageReceived takes any number.
        public static void RegisterLogCallback(LogCallback handler) { registered = handler; }

        private static bool reporting;

        // A log written by a callback reaches no callback (no endless loop).
        internal static void Report(string text, string stack, LogType type)
        {
            if (reporting) return;
            reporting = true;
            try
            {
                registered?.Invoke(text, stack, type);
                logMessageReceived?.Invoke(text, stack, type);
            }
            finally { reporting = false; }
        }

        /// <summary>
        /// Settable here, with a fixed default of Android; in Unity it is read-only and names the
        /// platform the build runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isPlaying { get { return true; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Argo";
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static int targetFrameRate { get; set; } = -1;

        // A folder on this machine; tests set their own.
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null) persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyName, productName);
                return persistentPath;
            }
            // Unity's property is read-only; here setting a folder creates it and makes
            // PlayerPrefs reread its file from that folder on next access.
            set
            {
                persistentPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Reload();
            }
        }

        /// <summary>
        /// Only logs the URL; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Engine.Quit(); }

        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name, SceneManagement.LoadSceneMode.Additive); }
    }

    public static class Screen
    {
        /// <summary>
        /// Starts at a fixed 1280x720 rather than the real screen's size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// The full-screen flag is ignored.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Keys, mouse and touches are set by the host/tests; a "down" lasts until the end of the next frame.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed) held.Remove(key);
        }

        public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
        public static void SetTouches(params Touch[] list) { touchList = list ?? new Touch[0]; }

        internal static void Clear()
        {
            held.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
            EndFrame();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
    }

    // Kept as JSON in persistentDataPath/PlayerPrefs.json, written on Save (and on quit).
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { values = null; }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    var path = FilePath;
                    values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : null;
                    values = values ?? new Dictionary<string, object>();
                }
                return values;
            }
        }

        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void SetInt(string key, int value) { Values[key] = (long)value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public static class SystemInfo
    {
        // Stable on this machine and user.
        public static string deviceUniqueIdentifier { get; set; } = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }
}
