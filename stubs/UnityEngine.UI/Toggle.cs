// Stand-in for UnityEngine.UI's Toggle (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [SerializeField] private bool _isOn;

        public bool isOn
        {
            get => _isOn;
            set => _isOn = value;
        }
    }
}
