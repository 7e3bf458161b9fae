// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes are not rebuilt, the request is only recorded. Not Unity's code.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static string RequestedScene { get; private set; }
        public static LoadSceneMode RequestedMode { get; private set; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            RequestedScene = sceneName;
            RequestedMode = mode;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
