// Stand-in for UnityEngine.Application, Debug, LogType, RuntimePlatform, SystemLanguage, TextAsset (Unity engine).
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Warning = 2, Log, Exception }
    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage
    {
        Chinese = 6, Czech, Danish, Dutch, English, French = 14, German, Hungarian = 18, Italian = 21, Japanese, Polish = 27, Portuguese,
        Romanian, Russian, Slovak = 32, Spanish = 34, Vietnamese = 39
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static string lastOpenedUrl;
        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity, which gives a fixed per-platform folder, this stub reads the path
                // from an environment variable or a folder under the user's home, and creates it
                // on each read.
                string p = Environment.GetEnvironmentVariable("ZK_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zombiekiller");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// Always LinuxPlayer here, so isMobilePlatform is always false.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        internal static SystemLanguage s_SystemLanguage = SystemLanguage.English;
        public static SystemLanguage systemLanguage => s_SystemLanguage;
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string identifier => "com.solvotix.zombiekiller";
        public static void OpenURL(string url) { lastOpenedUrl = url; Console.WriteLine("OpenURL: " + url); }
        internal static void Log(LogType type, object message, string stack = "")
        {
            string s = message?.ToString() ?? "Null";
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? s : type + ": " + s);
            logMessageReceived?.Invoke(s, stack, type);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Application.Log(LogType.Log, message);
        public static void LogWarning(object message) => Application.Log(LogType.Warning, message);
        public static void LogError(object message) => Application.Log(LogType.Error, message);
        public static void LogException(Exception e) => Application.Log(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0, bool depthTest = true) { }
    }

    public class TextAsset : Object
    {
        string content;
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
    }
}
