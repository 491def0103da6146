// Stand-in for UnityEngine.SceneManagement: a scene holds what the host registers under its name, each load done when called.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            string sceneName = name;
            return Engine.Objects.Where(o => o.Scene == sceneName).ToArray();
        }
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> Contents = new();
        internal static readonly List<string> Loaded = new();
        internal static string Loading;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.Objects.RemoveAll(o => !o.Kept);
                Loaded.Clear();
            }
            Loaded.Add(sceneName);
            Loading = sceneName;
            // An unregistered name still loads here as an empty scene, while Unity logs an error
            // and returns null for a scene not in the build.
            Contents.GetValueOrDefault(sceneName)?.Invoke();
            Loading = null;
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Loaded.Remove(sceneName);
            Engine.Objects.RemoveAll(o => o.Scene == sceneName);
            return new AsyncOperation();
        }

        public static Scene GetSceneByName(string name) => Loaded.Contains(name) ? new Scene { name = name } : default;
    }
}
