// Stand-in for UnityEngine's GameObject (the Unity engine is not part of this repo).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;
        private string _tag = "Untagged";

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            EngineHost.GameObjects.Add(this);
            _transform = (Transform)Activator.CreateInstance(transformType, true);
            Attach(_transform);
        }

        public Transform transform => _transform;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        public string tag
        {
            get => _tag;
            // Any string is accepted here, while Unity throws when the tag is not defined in the
            // tag manager.
            set => _tag = value;
        }

        internal List<Component> ComponentList => _components;

        public bool CompareTag(string tag) => _tag == tag;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (isActive && !wasActive)
            {
                Activate(this);
            }
            else if (wasActive && !isActive)
            {
                Deactivate(this);
            }
        }

        internal void SetActiveFlag(bool value) => _activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first required type is honoured here, while Unity's RequireComponent
                // can also name m_Type1 and m_Type2 and adds all of them.
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(_transform))
                {
                    ReplaceTransform((Transform)Activator.CreateInstance(componentType, true));
                }
                return _transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            FillSerializedFields(component);
            Attach(component);
            if (component is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Activate();
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
            EngineHost.Components.Add(component);
        }

        private void ReplaceTransform(Transform replacement)
        {
            Transform old = _transform;
            replacement._gameObject = this;
            replacement.TakeOver(old);
            _components[_components.IndexOf(old)] = replacement;
            _transform = replacement;
            old._destroyed = true;
            EngineHost.Components.Remove(old);
            EngineHost.Components.Add(replacement);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        private Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb._destroyed)
                {
                    mb.Send(methodName, true, value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return EngineHost.GameObjects.Find(go => go._tag == tag && go.activeInHierarchy);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour mb && !mb._destroyed)
                {
                    mb.Activate();
                }
            }
            foreach (Transform child in go._transform.ChildrenSnapshot())
            {
                if (go.activeInHierarchy && child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    mb.Disable();
                }
            }
            foreach (Transform child in go._transform.ChildrenSnapshot())
            {
                if (child.gameObject._activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal void DestroyNow()
        {
            if (_destroyed)
            {
                return;
            }
            Deactivate(this);
            DestroySubtree(this);
            _transform.SetParentInternal(null, false);
        }

        private static void DestroySubtree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                DestroyComponent(c, false);
            }
            go._components.RemoveAll(c => !(c is Transform));
            foreach (Transform child in go._transform.ChildrenSnapshot())
            {
                if (!child.gameObject._destroyed)
                {
                    DestroySubtree(child.gameObject);
                }
            }
            go._destroyed = true;
            EngineHost.GameObjects.Remove(go);
        }

        // Siblings stay reachable by GetComponent until every component of a destroyed object had its OnDestroy.
        internal static void DestroyComponent(Component c, bool detach = true)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                mb.DestroyByEngine();
            }
            c._destroyed = true;
            EngineHost.Components.Remove(c);
            if (detach && !(c is Transform))
            {
                c.gameObject._components.Remove(c);
            }
        }
    }
}
