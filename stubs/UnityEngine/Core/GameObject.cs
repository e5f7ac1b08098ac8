// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tag/layer, Find*, SendMessage, messages on activation.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal readonly bool isAsset;
        internal SceneData m_Scene;
        Transform m_Transform;

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name; isAsset = asset;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (!asset) { s_All.Add(this); m_Scene = SceneManager.s_Active; }
        }

        public Transform transform => m_Transform;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
        internal void SetScene(SceneData s) { m_Scene = s; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            if (!value && was) SendDeactivation();
            m_ActiveSelf = value;
            if (value && !was) Activate();
        }

        // Awake (once) and OnEnable for every component of the active tree.
        internal void Activate()
        {
            if (isAsset || !activeInHierarchy) return;
            foreach (var c in m_Components.ToArray()) c.SendAwakeEnable();
            foreach (var ch in m_Transform.m_Children.ToArray()) if (ch.gameObject.m_ActiveSelf) ch.gameObject.Activate();
        }
        internal void SendDeactivation()
        {
            if (isAsset) return;
            foreach (var c in m_Components.ToArray()) { if (c is MonoBehaviour mb) mb.StopAllCoroutines(); c.SendDisable(); }
            foreach (var ch in m_Transform.m_Children.ToArray()) if (ch.gameObject.m_ActiveSelf) ch.gameObject.SendDeactivation();
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            if (activeInHierarchy) SendDeactivation();
            DestroyRec();
            m_Transform.SetParentRaw(null);
        }
        void DestroyRec()
        {
            foreach (var ch in m_Transform.m_Children.ToArray()) ch.gameObject.DestroyRec();
            foreach (var c in m_Components.ToArray()) { c.SendDestroy(); c.m_Destroyed = true; }
            m_Destroyed = true;
            s_All.Remove(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(m_Transform)) ReplaceTransform(type);
                return m_Transform;
            }
            // Only the first type of each RequireComponent is read here; Unity's attribute can
            // name up to three and adds each missing one.
            foreach (var a in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                if (GetComponent(a.m_Type0) == null) AddComponent(a.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!isAsset && activeInHierarchy) c.SendAwakeEnable();
            return c;
        }
        internal void ReplaceTransform(Type type)
        {
            var old = m_Transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition; t.m_LocalRotation = old.m_LocalRotation; t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent; t.m_Children = old.m_Children;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            foreach (var ch in t.m_Children) ch.m_Parent = t;
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t; old.m_Destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in m_Transform.m_Children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)Tree(includeInactive).Select(g => g.GetComponent(typeof(T))).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        IEnumerable<GameObject> Up()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (t.gameObject.activeInHierarchy) yield return t.gameObject;
        }
        public T GetComponentInParent<T>() => (T)(object)Up().Select(g => g.GetComponent(typeof(T))).FirstOrDefault(c => c != null);

        // ---- find ----
        public static GameObject Find(string name)
        {
            foreach (var go in s_All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    var n = name.TrimStart('/');
                    int i = n.IndexOf('/');
                    if (go.transform.parent != null || go.name != n.Substring(0, i)) continue;
                    var t = go.transform.Find(n.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => s_All.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (var c in m_Components.ToArray())
                    if (!c.m_Destroyed && Engine.FindMethod(c.GetType(), methodName) != null) { found = true; Engine.Message(c, methodName, value); }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// The options argument is ignored and no receiver is ever required, so nothing is logged
        /// when no component has the method; Unity logs an error under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (var g in Tree(false)) g.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
