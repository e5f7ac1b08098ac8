// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are not written; loading one destroys what is not DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal class SceneData
    {
        static int s_Handles;
        public readonly int handle = ++s_Handles;
        public string name; public int buildIndex; public bool isLoaded = true;
    }

    public struct Scene
    {
        internal readonly SceneData d;
        internal Scene(SceneData data) { d = data; }
        public string name => d?.name;
        public string path => d == null ? null : "Assets/Scenes/" + d.name + ".unity";
        public int buildIndex => d?.buildIndex ?? -1;
        public bool isLoaded => d != null && d.isLoaded;
        public int handle => d?.handle ?? 0;
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => d != null;
        public GameObject[] GetRootGameObjects() { var sd = d; return GameObject.s_All.Where(g => g.transform.parent == null && g.m_Scene == sd && sd != null).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
        public override bool Equals(object o) => o is Scene s && s.d == d;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static readonly List<string> s_BuildNames = new List<string> { "Loading" };
        internal static SceneData s_Active = new SceneData { name = "Loading", buildIndex = 0 };
        internal static SceneData s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        static readonly List<SceneData> s_Loaded = new List<SceneData> { s_Active };
        static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => s_Loaded.Count;
        public static int sceneCountInBuildSettings => s_BuildNames.Count;
        public static Scene GetActiveScene() => new Scene(s_Active);
        public static Scene GetSceneAt(int index) => new Scene(s_Loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(s_Loaded.FirstOrDefault(s => s.name == name));
        public static Scene GetSceneByBuildIndex(int index) => new Scene(s_Loaded.FirstOrDefault(s => s.buildIndex == index));
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = s_Active; s_Active = scene.d;
            if (old != s_Active) activeSceneChanged?.Invoke(new Scene(old), scene);
            return true;
        }

        static string NameOf(int index) => index < s_BuildNames.Count ? s_BuildNames[index] : "Scene" + index;
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(NameOf(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            op.m_Finish = () => Load(sceneName, mode);
            s_Pending.Add(op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            var op = new AsyncOperation();
            op.m_Finish = () => Unload(scene.d);
            s_Pending.Add(op);
            return op;
        }

        internal static void ProcessPending()
        {
            foreach (var op in s_Pending.ToArray())
                if (op.allowSceneActivation) { s_Pending.Remove(op); op.Complete(); }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (!s_BuildNames.Contains(name)) s_BuildNames.Add(name);
            var scene = new SceneData { name = name, buildIndex = s_BuildNames.IndexOf(name) };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_Loaded.ToArray()) Unload(s);
                s_Loaded.Add(scene);
                var old = s_Active; s_Active = scene;
                Time.s_LevelLoad = Time.s_Time;
                activeSceneChanged?.Invoke(new Scene(old), new Scene(scene));
            }
            else s_Loaded.Add(scene);
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData s)
        {
            foreach (var go in new Scene(s).GetRootGameObjects()) Object.DestroyImmediate(go);
            s.isLoaded = false;
            s_Loaded.Remove(s);
            sceneUnloaded?.Invoke(new Scene(s));
        }
    }
}
