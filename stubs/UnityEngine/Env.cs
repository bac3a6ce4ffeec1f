// Stand-in for the Unity engine: environment (Debug, Application, Time, Screen, Input, SystemInfo) set by the host.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Static engine environment that the host sets or fixes: logs go to the console and the log
    /// event, time and screen size are host-written, and mouse input is queued per frame.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum KeyCode { Escape = 27 }

    // Thread-safe: writes to the console and raises Application.logMessageReceivedThreaded on the calling thread.
    public static class Debug
    {
        private static readonly object gate = new object();

        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { Write(LogType.Log, message); }

        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }

        public static void LogWarning(object message) { Write(LogType.Warning, message); }

        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            lock (gate)
            {
                Console.Error.WriteLine(exception);
                Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
            }
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                (type == LogType.Error ? Console.Error : Console.Out).WriteLine(type == LogType.Log ? text : type + ": " + text);
                Application.RaiseLog(text, "", type);
            }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceivedThreaded;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var handler = logMessageReceivedThreaded;
            if (handler != null) handler(condition, stackTrace, type);
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static string version { get; set; } = "1.0";

        public static bool isPlaying { get { return true; } }

        public static string identifier { get { return "com.DefaultCompany.Ball2k"; } }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Always reports a local network connection, so code that checks for being offline never
        /// sees it.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// Only logs the address, where Unity would open it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 750;

        public static int height { get; set; } = 1334;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }

        // Stable for a machine, like Unity's hashed hardware id.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    // The host sets the pointer and the mouse buttons; presses and releases take effect at the start of the next frame.
    public static class Input
    {
        private static readonly bool[] down = new bool[3], up = new bool[3], pressed = new bool[3], released = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool pointerOverUI { get; set; }

        public static void PressMouse(int button) { pressed[button] = true; }

        public static void ReleaseMouse(int button) { released[button] = true; }

        public static bool GetMouseButtonDown(int button) { return down[button]; }

        public static bool GetMouseButtonUp(int button) { return up[button]; }

        // The host has no keyboard, so no key is ever held.
        public static bool GetKey(KeyCode key) { return false; }

        // A press and a release queued together give the press in one frame and the release in the next.
        internal static void BeginFrame()
        {
            for (int b = 0; b < 3; b++)
            {
                down[b] = up[b] = false;
                if (pressed[b]) { down[b] = true; pressed[b] = false; }
                else if (released[b]) { up[b] = true; released[b] = false; }
            }
        }

        internal static void Reset()
        {
            for (int b = 0; b < 3; b++) down[b] = up[b] = pressed[b] = released[b] = false;
            mousePosition = Vector3.zero;
            pointerOverUI = false;
        }
    }
}
