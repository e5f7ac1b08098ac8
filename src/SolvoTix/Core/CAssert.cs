/*
 * Reports unassigned references as logged errors, never as exceptions. IsNull also treats
 * destroyed Unity objects as null. IsAssigned names the calling method from the stack trace.
 * AutoCheck walks the object's own type and its base types with reflection. CDebug forwards plain
 * messages to Unity's log.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace SolvoTix
{
    public enum EObjectsToCheck { All }

    public enum EPublicFieldsSettings { All }

    // Checks that references set in the inspector are there; logs an error naming the caller when one is missing.
    public static class CAssert
    {
        public static bool IsNull(object pObject)
        {
            // A destroyed Unity object is not a C# null, but Unity's Object == overload reports it
            // as null, so both checks are needed.
            return pObject == null || pObject is Object unityObject && unityObject == null;
        }

        public static void IsAssigned(object pObject)
        {
            if (IsNull(pObject)) Debug.LogError("CAssert: reference not assigned in " + Caller());
        }

        // Checks every public or [SerializeField] reference field of pObject (inherited too); [CanBeNull] fields may stay empty.
        public static void AutoCheck<T>(T pObject, EObjectsToCheck pObjects = EObjectsToCheck.All, EPublicFieldsSettings pPublicFields = EPublicFieldsSettings.All)
        {
            // The walk stops at base types from Unity's own assembly, so MonoBehaviour internals
            // are skipped; DeclaredOnly makes each level list only its own fields, so none is
            // checked twice.
            for (Type type = pObject.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Mirrors Unity's serialization rule: public fields count unless marked
                    // [NonSerialized], private ones only with [SerializeField].
                    bool serialized = field.IsPublic ? !field.IsDefined(typeof(NonSerializedAttribute), true) : field.IsDefined(typeof(SerializeField), true);
                    // Only fields typed as a Unity Object are checked; value types and plain C#
                    // classes are skipped.
                    if (!serialized || !typeof(Object).IsAssignableFrom(field.FieldType) || field.IsDefined(typeof(CanBeNullAttribute), true)) continue;
                    if (IsNull(field.GetValue(pObject))) Debug.LogError("CAssert: field " + type.Name + "." + field.Name + " not assigned");
                }
            }
        }

        private static string Caller()
        {
            // Skipping 2 frames passes Caller and IsAssigned, so frame 0 is the method that called
            // IsAssigned.
            MethodBase method = new StackTrace(2, false).GetFrame(0)?.GetMethod();
            return method == null ? "?" : method.DeclaringType?.Name + "." + method.Name;
        }
    }

    public static class CDebug
    {
        public static void Log(object pMessage) => Debug.Log(pMessage);
        public static void LogWarning(object pMessage) => Debug.LogWarning(pMessage);
        public static void LogError(object pMessage) => Debug.LogError(pMessage);
    }
}
