// Stand-in for the Unity player loop (added API Engine.Step), Time, Coroutine and the yield instructions, AsyncOperation (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Step runs one frame in Unity's order: Start, fixed steps, Update, LateUpdate, then timed
    /// Destroy.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Component> s_Live = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static event Action<float> Ticked;
        enum Phase { Fixed, Update, EndOfFrame }

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManagement.SceneManager.ProcessPending();
            foreach (var c in s_Live.ToArray())
                if (!c.m_Started && c.IsRunnable)
                {
                    c.m_Started = true;
                    if (Message(c, "Start") is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            // Every missed fixed step runs, with no cap like Unity's maximum allowed timestep.
            // Example: a 0.05 step after none yields two FixedUpdates (0.02, 0.04) and leaves 0.01
            // over.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                Broadcast("FixedUpdate");
                Resume(Phase.Fixed);
                Time.s_InFixed = false;
            }
            Broadcast("Update");
            Resume(Phase.Update);
            Ticked?.Invoke(deltaTime);
            Broadcast("LateUpdate");
            Resume(Phase.EndOfFrame);
            foreach (var o in s_PendingDestroy.ToArray())
                if (o.m_DestroyAt <= Time.s_Time + 1e-5) { s_PendingDestroy.Remove(o); Object.DestroyImmediate(o); }
            s_PendingDestroy.RemoveAll(o => !o);
        }

        static void Broadcast(string message)
        {
            foreach (var c in s_Live.ToArray())
                if (c.m_Started && c.IsRunnable) Message(c, message);
        }

        static void Resume(Phase phase)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                var w = co.m_Wait;
                bool ready = phase switch
                {
                    Phase.Fixed => w is WaitForFixedUpdate,
                    Phase.EndOfFrame => w is WaitForEndOfFrame,
                    _ => w switch
                    {
                        WaitForFixedUpdate _ => false,
                        WaitForEndOfFrame _ => false,
                        WaitForSeconds s => Time.s_Time + 1e-5 >= co.m_WaitStart + s.m_Seconds,
                        Coroutine c => c.m_Done,
                        AsyncOperation a => a.isDone,
                        _ => Time.frameCount > co.m_WaitFrame
                    }
                };
                if (ready) Advance(co);
            }
        }

        internal static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); return; }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner) { co.m_Stack.Push(inner); continue; }
                co.m_Wait = y; co.m_WaitFrame = Time.frameCount; co.m_WaitStart = Time.s_Time;
                return;
            }
        }
        internal static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }

        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return s_Methods[(type, name)] = m;
        }
        internal static object Message(object target, string method, object arg = null)
        {
            var m = FindMethod(target.GetType(), method);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
    }

    public static class Time
    {
        internal static double s_Time, s_FixedTime, s_Unscaled;
        internal static float s_Delta, s_UnscaledDelta;
        internal static bool s_InFixed;
        public static float time => s_InFixed ? (float)s_FixedTime : (float)s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => s_UnscaledDelta;
        /// <summary>
        /// Follows stepped unscaled time, not the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static float fixedTime => (float)s_FixedTime;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Fixed at 0.02 and read-only here; Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            s_UnscaledDelta = dt; s_Unscaled += dt;
            s_Delta = dt * timeScale; s_Time += s_Delta;
            frameCount++;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitStart;
        internal bool m_Done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_End;
        public WaitForSecondsRealtime(float time) { m_End = Time.s_Unscaled + time; }
        /// <summary>
        /// Counts stepped unscaled time, not real elapsed time as in Unity.
        /// </summary>
        public override bool keepWaiting => Time.s_Unscaled + 1e-5 < m_End;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal Action m_Finish;
        public bool isDone => m_Done;
        /// <summary>
        /// Reports 0.9 for the whole wait, with no gradual rise as Unity's loading gives.
        /// </summary>
        public float progress => m_Done ? 1f : 0.9f;
        internal void Complete() { m_Finish?.Invoke(); m_Done = true; }
    }
}
