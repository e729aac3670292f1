using Belmera.Utils.Singleton;

/// <summary>
/// The dark cover of the scene, taken away when the first window opens.
/// </summary>
public class BlackRect : SceneSingleton<BlackRect>
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
