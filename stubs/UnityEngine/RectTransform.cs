// Stand-in for UnityEngine's RectTransform (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        private float _width = 100;
        private float _height = 100;

        internal RectTransform()
        {
        }

        /// <summary>
        /// Plain localPosition x and y in this stub, unlike Unity, where it is measured from the
        /// anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-_width / 2, -_height / 2, _width, _height);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                _width = size;
            }
            else
            {
                _height = size;
            }
        }

        internal override void CopyLocalFrom(Transform source)
        {
            base.CopyLocalFrom(source);
            if (source is RectTransform rt)
            {
                _width = rt._width;
                _height = rt._height;
            }
        }
    }
}
