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
        public string name;
    }

    public struct Scene
    {
        internal readonly SceneData d;
        internal Scene(SceneData data) { d = data; }
        public string name => d?.name;
        public int handle => d?.handle ?? 0;
        public GameObject[] GetRootGameObjects() { var sd = d; return GameObject.s_All.Where(g => g.transform.parent == null && g.m_Scene == sd && sd != null).ToArray(); }
    }

    public static class SceneManager
    {
        internal static SceneData s_Active = new SceneData { name = "Loading" };
        internal static SceneData s_DontDestroy = new SceneData { name = "DontDestroyOnLoad" };
        static readonly List<SceneData> s_Loaded = new List<SceneData> { s_Active };
        static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(s_Active);

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            op.m_Finish = () => Load(sceneName, mode);
            s_Pending.Add(op);
            return op;
        }

        internal static void ProcessPending()
        {
            foreach (var op in s_Pending.ToArray()) { s_Pending.Remove(op); op.Complete(); }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            // Any scene name loads here as a new, empty scene. Unity refuses names that are not in
            // the build settings and fills the scene from its saved content.
            var scene = new SceneData { name = name };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_Loaded.ToArray()) Unload(s);
                s_Active = scene;
            }
            s_Loaded.Add(scene);
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData s)
        {
            foreach (var go in new Scene(s).GetRootGameObjects()) Object.DestroyImmediate(go);
            s_Loaded.Remove(s);
        }
    }
}
