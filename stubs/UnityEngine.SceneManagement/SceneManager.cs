// Stand-in for UnityEngine.SceneManagement's SceneManager (the Unity engine is not part of this repo).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}
