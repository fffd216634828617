// Stand-in for UnityEngine (the engine host): UnityEngine.SceneManagement (SceneManager, Scene) over EngineHost's
// scene table. Build indexes are the order in which the start registered its scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name == EngineHost.ActiveScene;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene, buildIndex = EngineHost.ActiveSceneIndex };
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Application.LoadLevelAsync(sceneName);
    }
}

// Imported by MSDKMessage.cs, which uses nothing from it; Unity's namespace holds the social platform interfaces.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool authenticated { get; }
    }
}
