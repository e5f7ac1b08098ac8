/*
 * Two disposable timers meant for using blocks. CProfiler opens a Unity profiler sample when it is
 * constructed and closes it on Dispose. CLogProfiler measures wall-clock time with a Stopwatch and
 * logs the result in milliseconds on Dispose.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SolvoTix
{
    public struct CProfiler : IDisposable
    {
        public CProfiler(string pName)
        {
            UnityEngine.Profiling.Profiler.BeginSample(pName);
        }

        public CProfiler(string pName, UnityEngine.Object pTargetObject)
        {
            UnityEngine.Profiling.Profiler.BeginSample(pName, pTargetObject);
        }

        /// <summary>
        /// EndSample closes the innermost open sample, so each instance must be disposed once, in
        /// reverse order of creation, to keep samples correctly nested.
        /// </summary>
        public void Dispose()
        {
            UnityEngine.Profiling.Profiler.EndSample();
        }
    }

    public struct CLogProfiler : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch stopwatch;

        public CLogProfiler(string pName)
        {
            name = pName;
            stopwatch = new Stopwatch();
            stopwatch.Start();
        }

        public void Dispose()
        {
            stopwatch.Stop();
            Debug.Log("Profiler | " + name + ": " + stopwatch.Elapsed.TotalMilliseconds + " ms");
        }
    }
}
