// Stand-in for UnityEngine's Component (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public string tag => _gameObject.tag;

        internal override string GetName() => _gameObject.name;

        internal override void SetName(string value) => _gameObject.name = value;

        public bool CompareTag(string tag) => _gameObject.CompareTag(tag);

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            CollectInChildren(transform, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, List<T> result)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.gameObject.ComponentList)
            {
                if (c is T found)
                {
                    result.Add(found);
                }
            }
            for (int i = 0; i < t.childCount; i++)
            {
                CollectInChildren(t.GetChild(i), result);
            }
        }
    }
}
