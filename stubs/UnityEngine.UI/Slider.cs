// Stand-in for UnityEngine.UI's Slider (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float _value;

        public float value
        {
            get => _value;
            set => _value = value;
        }
    }
}
