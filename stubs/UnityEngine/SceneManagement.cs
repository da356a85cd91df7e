// Stand-in of Unity's UnityEngine.SceneManagement API for this project: scenes built by host-registered builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly UnityEngine.SceneData data;
        internal Scene(UnityEngine.SceneData data) { this.data = data; }

        public string name => data?.name ?? "";
        public int handle => data?.handle ?? 0;
        public bool isLoaded => data != null && data.loaded;

        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static int sceneCount => UnityEngine.Engine.loadedScenes.Count;
        public static Scene GetActiveScene() => new Scene(UnityEngine.Engine.activeScene);
        public static Scene GetSceneByName(string name) => new Scene(UnityEngine.Engine.loadedScenes.Find(s => s.name == name));
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => UnityEngine.Engine.QueueLoad(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => UnityEngine.Engine.QueueLoad(sceneName, mode);
    }
}
