// Stand-in for the Unity engine: time, application, log, screen and device facts. The paths,
// the platform, the device model and the screen size are set by the Player (or a test), not by a real device.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
            unscaledTime += dt;
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string dataPath { get; set; } = "Assets";
        public static string streamingAssetsPath { get; set; } = "Assets/StreamingAssets";
        public static string persistentDataPath { get; set; } = "Persistent";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>No browser here: the URL is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void CallLogCallback(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        static void Write(LogType type, string message)
        {
            Console.WriteLine("[" + type + "] " + message);
            Application.CallLogCallback(message, "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message?.ToString()); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString()); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message?.ToString()); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString()); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in PC";
    }

    /// <summary>Nothing is stored: every read gives its default.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue) { return defaultValue; }
    }

    /// <summary>There is no Java here: calls do nothing, typed calls return the default.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }
}
