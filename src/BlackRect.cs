/*
 * Scene singleton whose Hide deactivates its whole GameObject.
 */
using Belmera.Utils.Singleton;

public class BlackRect : SceneSingleton<BlackRect>
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
