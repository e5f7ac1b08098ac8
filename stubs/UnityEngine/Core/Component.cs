// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and ScriptableObject (Unity engine): messages and coroutines.
using System;
using System.Collections;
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
        internal virtual bool IsEnabled => true;
        internal bool IsRunnable => m_Awoken && !m_Destroyed && IsEnabled && m_GameObject.activeInHierarchy;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessage(methodName, value, options);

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
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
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
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Routine = routine };
            co.m_Stack.Push(routine);
            Engine.s_Coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine) => StopWhere(c => c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) => StopWhere(c => c == routine);
        public void StopAllCoroutines() => StopWhere(c => true);
        void StopWhere(Func<Coroutine, bool> match)
        {
            foreach (var c in Engine.s_Coroutines.Where(c => c.m_Owner == this && match(c)).ToArray()) Engine.Finish(c);
        }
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
