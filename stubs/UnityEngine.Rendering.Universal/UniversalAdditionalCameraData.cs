// Stand-in for URP's UniversalAdditionalCameraData (the Universal Render Pipeline is not part of this repo).
namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        [SerializeField] private bool _renderPostProcessing;

        public bool renderPostProcessing
        {
            get => _renderPostProcessing;
            set => _renderPostProcessing = value;
        }
    }
}
