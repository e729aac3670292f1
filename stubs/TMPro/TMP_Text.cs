// Stand-in for TextMesh Pro's TMP_Text (TextMesh Pro is not part of this repo).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            set => _text = value;
        }

        public void SetText(string sourceText)
        {
            _text = sourceText;
        }
    }
}
