// Stand-in for UnityEngine.UI's Text (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            set => _text = value;
        }
    }
}
