// Stand-in for UnityEngine.Object (Unity engine): == null once destroyed, name, Instantiate (deep copy with remapping), Destroy, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int s_NextId;
        readonly int m_InstanceID = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;
        internal float m_DestroyAt = -1;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => m_InstanceID;
        public override string ToString() => this == null ? "null" : name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public static implicit operator bool(Object o) => (object)o != null && !o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // ---- destruction ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            float at = Time.time + t;
            if (obj.m_DestroyAt < 0 || at < obj.m_DestroyAt) obj.m_DestroyAt = at;
            if (!Engine.s_PendingDestroy.Contains(obj)) Engine.s_PendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so an asset is destroyed like any other
        /// object; Unity refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!obj) return;
            switch (obj)
            {
                case Transform t: Debug.LogError("Destroying the transform component is not permitted."); return;
                case GameObject go: go.DestroyTree(); break;
                case Component c: c.DestroyComponent(); break;
                default: obj.m_Destroyed = true; Engine.Message(obj, "OnDisable"); Engine.Message(obj, "OnDestroy"); break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (!go || go.isAsset) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.SetScene(SceneManagement.SceneManager.s_DontDestroy);
        }

        // ---- find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindAll(typeof(T), false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T), false).Cast<T>().ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindAll(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = FindAll(type, false).ToList();
            var arr = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            return (Object[])arr;
        }
        static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in GameObject.s_All.ToArray())
            {
                if (!go || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) yield return go;
                foreach (var c in go.m_Components.ToArray())
                    if (c && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original is Component oc ? oc.gameObject : original as GameObject;
            if (srcGo == null)
            {
                var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                var map0 = new Dictionary<Object, Object> { [original] = copy };
                CopyFields(original, copy, typeof(Object), map0);
                copy.m_Destroyed = false; copy.m_DestroyAt = -1;
                typeof(Object).GetField(nameof(m_InstanceID), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++s_NextId);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { Engine.Message(copy, "Awake"); Engine.Message(copy, "OnEnable"); }
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc) { CopyFields(sc, pair.Value, null, map); }
            Transform rt = root.transform;
            if (parent != null) rt.SetParent(parent, worldStays && !pos.HasValue);
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
            else if (parent != null && worldStays) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
            root.Activate();
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf; go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            foreach (var c in src.m_Components)
            {
                Component nc;
                if (c is Transform) { if (c.GetType() != go.transform.GetType()) go.ReplaceTransform(c.GetType()); nc = go.transform; }
                else { nc = (Component)Activator.CreateInstance(c.GetType(), true); nc.m_GameObject = go; go.m_Components.Add(nc); }
                map[c] = nc;
            }
            var t = src.transform; var nt = go.transform;
            nt.m_LocalPosition = t.m_LocalPosition; nt.m_LocalRotation = t.m_LocalRotation; nt.m_LocalScale = t.m_LocalScale;
            foreach (var ch in t.m_Children) CopyTree(ch.gameObject, map).transform.SetParentRaw(nt);
            return go;
        }

        static readonly Type[] s_EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        static void CopyFields(object src, object dst, Type stopAt, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, including private ones without SerializeField and
            // NonSerialized ones; Unity copies only serialized fields and leaves the rest as the
            // copy's constructor and field initializers set them.
            for (var t = src.GetType(); t != null && t != stopAt && !s_EngineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a when a.Rank == 1:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return na;
            }
            var type = v.GetType();
            // Unity does not serialize dictionaries: the copy gets a fresh one, as its field initializer would make.
            if (v is IDictionary && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) nl.Add(CloneValue(e, map, depth));
                return nl;
            }
            if (depth < 10 && !type.IsValueType && type.IsSerializable && !(v is Delegate) && !(v is IDictionary) && !(type.Namespace ?? "").StartsWith("System"))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                for (var t = type; t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Values reaching this line are shared with the original, not copied: HashSets, Queues
            // and other System types, and classes without Serializable; Unity does not serialize
            // these and leaves the copy's field at its initializer value.
            return v;
        }
    }
}
