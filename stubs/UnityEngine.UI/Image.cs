// Stand-in for UnityEngine.UI's Image (the Unity UI package is not part of this repo).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private float _fillAmount = 1;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }

        /// <summary>
        /// Unity also sets anchorMax to anchorMin and divides by pixelsPerUnit, but this stub does
        /// neither.
        /// </summary>
        public void SetNativeSize()
        {
            if (_sprite == null)
            {
                return;
            }
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _sprite.rect.width);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _sprite.rect.height);
        }
    }
}
