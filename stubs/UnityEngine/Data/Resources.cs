// Stand-in for UnityEngine.Resources, PlayerPrefs (Unity engine): JSON/text assets under the Resources folder, prefs in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string root;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<Object, string> s_Paths = new Dictionary<Object, string>();
        static readonly string[] s_TextExt = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml" };

        static string Root
        {
            get
            {
                if (root != null) return root;
                var p = Path.Combine(AppContext.BaseDirectory, "Resources");
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); !Directory.Exists(p) && d != null; d = d.Parent) p = Path.Combine(d.FullName, "src", "Resources");
                return root = p;
            }
        }
        internal static string PathOf(Object o) => s_Paths.TryGetValue(o, out var p) ? p : o is GameObject || o is ScriptableObject ? null : o.name;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            var o = LoadAsset(path, type);
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }

        static Object LoadAsset(string path, Type type)
        {
            if (s_Cache.TryGetValue(path, out var c) && c) return c;
            string file = Path.Combine(Root, path);
            Object o = null;
            // A .json file is parsed into a GameObject or other Object unless a TextAsset is asked
            // for, whereas Unity imports every .json under Resources as a TextAsset.
            if (File.Exists(file + ".json") && type != typeof(TextAsset))
            {
                var node = JsonNode.Parse(File.ReadAllText(file + ".json")) as JsonObject;
                var t = node["$type"] != null ? FindType((string)node["$type"]) : node["components"] != null || node["children"] != null || !typeof(ScriptableObject).IsAssignableFrom(type) ? typeof(GameObject) : type;
                if (t == typeof(GameObject)) { var p = new Prefab(); o = p.Build(node, null); Remember(path, o); p.FillAll(); }
                else
                {
                    o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateAsset(t) : (Object)Activator.CreateInstance(t, true);
                    o.name = Path.GetFileName(path); Remember(path, o);
                    Ser.Fill(node, o, new Prefab());
                    if (o is ScriptableObject) { Engine.Message(o, "Awake"); Engine.Message(o, "OnEnable"); }
                }
                return o;
            }
            var tf = s_TextExt.Select(x => file + x).FirstOrDefault(File.Exists);
            if (tf != null && type.IsAssignableFrom(typeof(TextAsset))) { o = new TextAsset(File.ReadAllText(tf)) { name = Path.GetFileName(path) }; Remember(path, o); return o; }
            if (s_Cache.TryGetValue(path + "|" + type.FullName, out c)) return c;
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            // When no file matches, a new instance of the requested type is made, named after the
            // path and cached per type, where Unity's Load returns null for a missing asset.
            try { o = (Object)Activator.CreateInstance(type, true); } catch (MissingMethodException) { return null; }
            o.name = Path.GetFileName(path);
            s_Cache[path + "|" + type.FullName] = o; s_Paths[o] = path;
            return o;
        }

        static void Remember(string path, Object o) { s_Cache[path] = o; s_Paths[o] = path; }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } });
            t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            if (t == null) throw new TypeLoadException("Resources: type not found: " + name);
            return s_Types[name] = t;
        }

        // Builds a prefab (asset GameObjects), then fills fields once the whole tree exists so "./child" references resolve.
        class Prefab : Ser.IRefs
        {
            GameObject m_Root;
            readonly List<(object target, JsonObject json)> m_Pending = new List<(object, JsonObject)>();
            internal GameObject Build(JsonObject n, Transform parent)
            {
                var g = new GameObject((string)n["name"] ?? "GameObject", true);
                m_Root ??= g;
                if (n["tag"] != null) g.tag = (string)n["tag"];
                if (n["layer"] != null) g.layer = (int)n["layer"];
                if (parent != null) g.transform.SetParent(parent, false);
                foreach (JsonObject c in n["components"] as JsonArray ?? new JsonArray())
                    m_Pending.Add((g.AddComponent(FindType((string)c["$type"])), c));
                foreach (JsonObject ch in n["children"] as JsonArray ?? new JsonArray()) Build(ch, g.transform);
                if (n["active"] != null && !(bool)n["active"]) g.SetActive(false);
                return g;
            }
            internal void FillAll() { foreach (var (t, j) in m_Pending) Ser.Fill(j, t, this); }
            public Object Resolve(string s, Type t)
            {
                if (string.IsNullOrEmpty(s)) return null;
                if (s != "." && !s.StartsWith("./")) return Load(s, t);
                if (m_Root == null) return null;
                var tr = s == "." ? m_Root.transform : m_Root.transform.Find(s.Substring(2));
                if (tr == null) return null;
                return t == typeof(GameObject) || t == typeof(Object) ? tr.gameObject : tr.gameObject.GetComponent(t);
            }
        }

        // Loaded assets are forgotten: the next Load builds them anew (objects still holding one keep theirs).
        public static AsyncOperation UnloadUnusedAssets()
        {
            s_Cache.Clear();
            var r = new AsyncOperation();
            // The operation is already complete when returned, while Unity's finishes later and
            // unloads only assets nothing references.
            r.Complete();
            return r;
        }
    }

    public static class PlayerPrefs
    {
        static string s_File;
        static JsonObject s_Data;

        static JsonObject Data
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (file != s_File || s_Data == null)
                {
                    s_File = file;
                    s_Data = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : null;
                    s_Data ??= new JsonObject();
                    foreach (var k in new[] { "int", "float", "string" }) if (!(s_Data[k] is JsonObject)) s_Data[k] = new JsonObject();
                }
                return s_Data;
            }
        }
        static JsonNode Get(string kind, string key) => Data[kind][key];
        static void Set(string kind, string key, JsonNode v)
        {
            foreach (var k in new[] { "int", "float", "string" }) ((JsonObject)Data[k]).Remove(key);
            Data[kind][key] = v;
            // Every set writes the file at once; Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get("int", key) is JsonNode n ? (int)n : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get("float", key) is JsonNode n ? (float)n : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get("string", key) is JsonNode n ? (string)n : defaultValue;
        public static void SetInt(string key, int value) => Set("int", key, value);
        public static void SetFloat(string key, float value) => Set("float", key, value);
        public static void SetString(string key, string value) => Set("string", key, value ?? "");
        public static bool HasKey(string key) => new[] { "int", "float", "string" }.Any(k => Get(k, key) != null);
        public static void DeleteKey(string key) { foreach (var k in new[] { "int", "float", "string" }) ((JsonObject)Data[k]).Remove(key); Save(); }
        public static void DeleteAll() { s_Data = null; File.Delete(Path.Combine(Application.persistentDataPath, "playerprefs.json")); }
        public static void Save() { var d = Data; File.WriteAllText(s_File, d.ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = true })); }
    }
}
