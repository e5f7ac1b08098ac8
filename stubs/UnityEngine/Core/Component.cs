// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and ScriptableObject (Unity engine): messages, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started, m_EnabledSent;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject?.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string tag) => m_GameObject.tag == tag;
        internal virtual bool IsEnabled => true;
        internal bool IsRunnable => m_Awoken && !m_Destroyed && IsEnabled && m_GameObject.activeInHierarchy;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(t, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type t, bool includeInactive = false) => m_GameObject.GetComponentInParent(t, includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, parameter, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, null, options);

        internal void SendAwakeEnable()
        {
            if (m_Destroyed || this is Transform) return;
            if (!m_Awoken) { m_Awoken = true; Engine.s_Live.Add(this); Engine.Message(this, "Awake"); }
            if (!m_EnabledSent && IsRunnable) { m_EnabledSent = true; Engine.Message(this, "OnEnable"); }
        }
        internal void SendDisable()
        {
            if (m_EnabledSent) { m_EnabledSent = false; Engine.Message(this, "OnDisable"); }
        }
        internal void SendDestroy()
        {
            if (m_Awoken && !m_Destroyed) { Engine.s_Live.Remove(this); Engine.Message(this, "OnDestroy"); }
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
        }
        internal void DestroyComponent()
        {
            if (m_Destroyed) return;
            SendDisable(); SendDestroy();
            m_Destroyed = true;
            m_GameObject.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal override bool IsEnabled => m_Enabled;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject == null || m_GameObject.isAsset || !m_Awoken) return;
                if (value) SendAwakeEnable(); else SendDisable();
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_Awoken && !m_Destroyed && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(Engine.Message(this, methodName, value) as IEnumerator, methodName);
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            Engine.s_Coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine) => StopWhere(c => c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) => StopWhere(c => c == routine);
        public void StopCoroutine(string methodName) => StopWhere(c => c.m_MethodName == methodName);
        public void StopAllCoroutines() => StopWhere(c => true);
        void StopWhere(Func<Coroutine, bool> match)
        {
            foreach (var c in Engine.s_Coroutines.Where(c => c.m_Owner == this && match(c)).ToArray()) Engine.Finish(c);
        }

        public void Invoke(string methodName, float time) => Engine.s_Invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.s_Invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, rate = repeatRate });
        public void CancelInvoke() => Engine.s_Invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.s_Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking() => Engine.s_Invokes.Any(i => i.owner == this);
        public bool IsInvoking(string methodName) => Engine.s_Invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = CreateAsset(type);
            Engine.Message(so, "Awake"); Engine.Message(so, "OnEnable");
            return so;
        }
        internal static ScriptableObject CreateAsset(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
