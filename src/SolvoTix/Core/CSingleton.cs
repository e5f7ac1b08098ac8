/*
 * Lazy singleton for components: Instance creates the object on first use, either from a Resources
 * prefab named by [CSingleton] or as a new GameObject. Creation only triggers Awake, which stores
 * the instance, keeps it across scene loads if the attribute says so, then calls Init. Extra
 * copies destroy themselves, and OnDestroy clears the slot, so a later access creates a fresh one.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace SolvoTix
{
    // Path: Resources path of the prefab Instance instantiates (none: a new GameObject with the component).
    [AttributeUsage(AttributeTargets.Class)]
    public class CSingletonAttribute : Attribute
    {
        public string Path { get; }
        public bool DontDestroyOnLoad { get; }

        public CSingletonAttribute(bool dontDestroyOnLoad) : this(null, dontDestroyOnLoad) { }

        public CSingletonAttribute(string path, bool dontDestroyOnLoad, string pUnused1 = null, string pUnused2 = null)
        {
            Path = path;
            DontDestroyOnLoad = dontDestroyOnLoad;
        }
    }

    public abstract class CSingleton<T> : CExtendedMonoBehaviour where T : CSingleton<T>
    {
        private static T instance;

        /// <summary>
        /// Unlike Instance, IsNull and Instantiated only look and never create.
        /// </summary>
        public static bool IsNull => instance == null;

        public static bool Instantiated => instance != null;

        public static T Instance => instance == null ? CreateInstance() : instance;

        public static T CreateInstance()
        {
            if (instance != null) return instance;
            CSingletonAttribute attribute = typeof(T).GetCustomAttribute<CSingletonAttribute>(true);
            // No attribute, no Path or a failed load all fall through to the new-GameObject
            // branch.
            GameObject prefab = attribute?.Path == null ? null : Resources.Load<GameObject>(attribute.Path);
            if (prefab != null)
            {
                Instantiate(prefab).name = prefab.name; // its Awake registers the instance
            }
            else
            {
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            // instance is set here only because Awake ran during Instantiate or AddComponent; a
            // prefab without a T component, or an inactive one, leaves it null.
            return instance;
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = (T)this; // before Init: Init may read Instance again
                if (typeof(T).GetCustomAttribute<CSingletonAttribute>(true)?.DontDestroyOnLoad == true) DontDestroyOnLoad(gameObject);
                Init();
            }
            else if (instance != this)
            {
                // Destroys the whole duplicate GameObject, not just this component.
                Destroy(gameObject);
            }
        }

        protected virtual void Init() { }

        protected virtual void OnDestroy()
        {
            if (instance == this) instance = null;
        }

        protected virtual void OnApplicationQuit() { }
    }
}
