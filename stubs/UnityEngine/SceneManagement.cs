// Stand-in for Unity (UnityEngine.SceneManagement, UnityEngine.Events): scenes by path or build index, loaded at the end of the frame.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        // The last part of the path.
        public string name { get { return Engine.SceneName(data.path); } }

        // The place in EngineHost.BuildList, else -1.
        public int buildIndex { get { return data.buildIndex; } }
    }

    public static class SceneManager
    {
        // Raised when a scene has loaded; the host makes the scene's objects here.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Engine.active); }

        // A build list path or scene name; a scene outside the build list loads empty with build index -1.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueLoad(Engine.FindScene(sceneName), mode, false); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.BuildList.Count)
                Debug.LogError("Cannot load scene: Invalid scene build index (" + sceneBuildIndex + ").");
            else Engine.QueueLoad(new SceneData { path = EngineHost.BuildList[sceneBuildIndex], buildIndex = sceneBuildIndex }, LoadSceneMode.Single, false);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.QueueLoad(Engine.FindScene(sceneName), LoadSceneMode.Single, true); }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }
    }
}
