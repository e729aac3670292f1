// Stand-in for UnityEngine's Camera (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component c in EngineHost.Components)
                {
                    if (c is Camera camera && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
