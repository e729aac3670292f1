// Stand-in for UnityEngine's PlayerPrefs (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static void SetInt(string key, int value) => EngineHost.PlayerPrefs[key] = value;
    }
}
