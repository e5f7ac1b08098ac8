// Stand-in for UnityEngine.Input, KeyCode, Touch, TouchPhase, Cursor, Screen, QualitySettings, SystemInfo and their enums (Unity engine).
// Input is a static state a test or the host sets through the internal members; Down/Up last one frame step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, D = 100, W = 119,
        RightArrow = 275, Mouse0 = 323
    }
    public enum TouchPhase { Moved = 1 }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Input() { Engine.Ticked += _ => EndFrame(); }
        internal static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed) { if (held.Add(k)) down.Add(k); }
            else if (held.Remove(k)) up.Add(k);
        }
        internal static void SetAxis(string name, float value) { axes[name] = value; }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { EndFrame(); held.Clear(); axes.Clear(); touches = new Touch[0]; }
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
        /// <summary>
        /// Always false in this stub, whereas Unity reads the named button from the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string name) => false;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        /// <summary>
        /// Gives exactly the value set through SetAxis, like GetAxis. In Unity, GetAxis smooths
        /// keyboard input over time and only GetAxisRaw returns the unsmoothed value.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);
        /// <summary>
        /// Always zero here, unlike Unity, which reports the pointer's screen position.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Touch GetTouch(int i) => touches[i];
    }

    public enum CursorLockMode { None, Locked }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// A fixed value in this stub, as are the default size and the resolution list, where Unity
        /// reports the real display.
        /// </summary>
        public static float dpi => 96;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
    public enum ShadowQuality { Disable, All = 2 }
    public enum ShadowResolution { Low, Medium }
    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static int vSyncCount { get; set; } = 1;
        public static int masterTextureLimit { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static float shadowDistance { get; set; } = 40;
        public static int shadowCascades { get; set; } = 2;
        public static int pixelLightCount { get; set; } = 2;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed value here, not the device's memory as in Unity.
        /// </summary>
        public static int graphicsMemorySize => 2048;
    }
}
