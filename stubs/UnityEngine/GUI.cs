// Stand-in for UnityEngine's GUI (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public class GUI
    {
        public static bool Button(Rect position, string text) => EngineHost.GuiClicks.Remove(text);
    }
}
