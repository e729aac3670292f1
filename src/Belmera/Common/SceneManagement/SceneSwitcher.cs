/*
 * Scene singleton whose one method loads a scene by name through Unity's SceneManager.
 */
using Belmera.Utils.Singleton;
using UnityEngine.SceneManagement;

namespace Belmera.Common.SceneManagement
{
    public class SceneSwitcher : SceneSingleton<SceneSwitcher>
    {
        public void SwitchScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
