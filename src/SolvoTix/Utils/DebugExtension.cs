/*
 * Assertion-style MonoBehaviour extension methods marked Conditional on UNITY_ASSERTIONS. Calls to
 * them are removed at compile time in builds where that symbol is not defined.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

using UnityEngine.Events;


#endregion

namespace SolvoTix
{
	/// <summary>
	/// MonoBehaviour extensions
	/// </summary>
	[DebuggerStepThrough]
	public static class CDebugExtension
	{
        /// <summary>
        /// Selects instance fields of both public and non-public visibility for reflection lookups.
        /// </summary>
        private static BindingFlags fieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Conditional("UNITY_ASSERTIONS")]
        public static void IsAssigned(this MonoBehaviour pChild, object pObject, bool pReflectedType = false)
        {

        }

        [Conditional("UNITY_ASSERTIONS")]
        public static void IsAssignedAll(this MonoBehaviour pObject)
        {

        }



        [Conditional("UNITY_ASSERTIONS")]
        public static void IsAssignedAll(this MonoBehaviour pObject, object pTarget)
        {
        }
    }
}
