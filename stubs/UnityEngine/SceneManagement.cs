// Stand-in of Unity's UnityEngine.SceneManagement API for this project: scenes built by host-registered builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly UnityEngine.SceneData data;
        internal Scene(UnityEngine.SceneData data) { this.data = data; }

        public string name => data?.name ?? "";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(UnityEngine.Engine.activeScene);
        public static void LoadScene(string sceneName) => UnityEngine.Engine.QueueLoad(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => UnityEngine.Engine.QueueLoad(sceneName, mode);
    }
}
