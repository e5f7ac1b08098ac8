// Stand-in for small Unity engine services (Unity engine): AndroidJavaObject/Class (not on Android: calls return default), Social and
// UnityEngine.SocialPlatforms (not signed in, reports answer false), Profiling.Profiler, immediate-mode GUI (draws nothing).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new SocialPlatforms.Impl.Local();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        /// <summary>
        /// Unity looks the name up as a style in the current GUI skin; here the name is ignored and
        /// a fresh default style is returned.
        /// </summary>
        public static implicit operator GUIStyle(string str) => new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption MaxWidth(float width) => new GUILayoutOption();
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        // Samples begun (names) and how many are still open, for tests.
        internal static readonly System.Collections.Generic.List<string> s_Samples = new System.Collections.Generic.List<string>();
        internal static int s_Open;
        public static void BeginSample(string name) { s_Samples.Add(name); s_Open++; }
        public static void BeginSample(string name, Object targetObject) => BeginSample(name);
        public static void EndSample() { s_Open--; }
        public static long GetMonoHeapSizeLong() => GC.GetGCMemoryInfo().HeapSizeBytes;
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalAllocatedBytes();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    namespace Impl
    {
        public class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }

        public class Local : ISocialPlatform
        {
            readonly LocalUser m_User = new LocalUser();
            public ILocalUser localUser => m_User;
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
            public void ShowAchievementsUI() { }
            public void ShowLeaderboardUI() { }
        }
    }
}
