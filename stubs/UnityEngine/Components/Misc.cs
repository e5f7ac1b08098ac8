// Stand-in for UnityEngine.Rendering (ShadowCastingMode) and UnityEngine.Assertions.Assert (Unity engine): a failed assertion is logged as an error.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static bool raiseExceptions = false;
        static void Fail(string message) => Debug.LogError("Assertion failed. " + message);
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail(message); }
        public static void IsFalse(bool condition, string message = null) { if (condition) Fail(message); }
        public static void IsNull<T>(T value, string message = null) where T : class { if (!(value is Object o ? o == null : value == null)) Fail(message); }
        public static void IsNotNull<T>(T value, string message = null) where T : class { if (value is Object o ? o == null : value == null) Fail(message); }
        public static void AreEqual<T>(T expected, T actual, string message = null) { if (!Equals(expected, actual)) Fail(message + " Expected: " + expected + " Actual: " + actual); }
        public static void AreNotEqual<T>(T expected, T actual, string message = null) { if (Equals(expected, actual)) Fail(message); }
    }
}
