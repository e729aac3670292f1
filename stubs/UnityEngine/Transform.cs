// Stand-in for UnityEngine's Transform (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition;
        private Vector3 _localScale = new Vector3(1, 1, 1);

        internal Transform()
        {
        }

        /// <summary>
        /// Adds only the parent's position, ignoring parent scale and rotation, unlike Unity, where
        /// both affect the world position.
        /// </summary>
        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _localPosition;
            set => _localPosition = _parent == null ? value : value - _parent.position;
        }

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                bool wasActive = gameObject.activeInHierarchy;
                SetParentInternal(value);
                bool isActive = gameObject.activeInHierarchy;
                if (isActive && !wasActive)
                {
                    GameObject.Activate(gameObject);
                }
                else if (wasActive && !isActive)
                {
                    GameObject.Deactivate(gameObject);
                }
            }
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        internal Transform[] ChildrenSnapshot() => _children.ToArray();

        internal void SetParentInternal(Transform value, bool keepWorldPosition = true)
        {
            for (Transform t = value; t != null; t = t._parent)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 world = position;
            _parent?._children.Remove(this);
            _parent = value;
            _parent?._children.Add(this);
            if (keepWorldPosition)
            {
                position = world;
            }
        }

        internal virtual void CopyLocalFrom(Transform source)
        {
            _localPosition = source._localPosition;
            _localScale = source._localScale;
        }

        internal void TakeOver(Transform old)
        {
            CopyLocalFrom(old);
            _parent = old._parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(old)] = this;
            }
            foreach (Transform child in old._children)
            {
                child._parent = this;
                _children.Add(child);
            }
            old._children.Clear();
        }
    }
}
