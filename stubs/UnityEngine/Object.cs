// Stand-in for UnityEngine's Object (the Unity engine is not part of this repo).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        // Unity's serializer never leaves a serialized string, list, array or [Serializable] class field null.
        internal static void FillSerializedFields(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    object value = ft == typeof(string) ? ""
                        : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
                        : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(ft)
                        : ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                          && ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null;
                    if (value != null)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        private static int s_lastInstanceId;

        private int _instanceId = Interlocked.Increment(ref s_lastInstanceId);
        private string _name = "";
        internal bool _destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => _name;

        internal virtual void SetName(string value) => _name = value;

        public int GetInstanceID() => _instanceId;

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && _destroyed);

        public override int GetHashCode() => _instanceId;

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                EngineHost.QueueDestroy(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (Component c in EngineHost.Components)
            {
                if (c is T t && !c._destroyed && c.gameObject.activeInHierarchy)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which applies it to the
        /// clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, t => t.position = position);
        }

        /// <summary>
        /// Here too the rotation is ignored, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object
        {
            return Clone(original, t =>
            {
                t.position = position;
                t.SetParentInternal(parent);
            });
        }

        private static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Objects outside the scene get a shallow MemberwiseClone here, so lists and other
                // reference fields stay shared with the original, unlike Unity, which copies their
                // serialized data.
                var copy = (Object)((Object)original).MemberwiseClone();
                copy._instanceId = Interlocked.Increment(ref s_lastInstanceId);
                copy._name = original._name + "(Clone)";
                return (T)copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject clone = CloneHierarchy(source, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                if (from is Behaviour b)
                {
                    ((Behaviour)to)._enabled = b._enabled;
                }
                for (Type t = from.GetType(); !IsEngineCoreType(t); t = t.BaseType)
                {
                    CopyDeclaredFields(t, from, to, map);
                }
            }
            clone.name = source.name + "(Clone)";
            place?.Invoke(clone.transform);
            if (clone.activeInHierarchy)
            {
                GameObject.Activate(clone);
            }
            return (T)map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map,
            List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, source.transform.GetType());
            go.SetActiveFlag(source.activeSelf);
            go.tag = source.tag;
            go.transform.CopyLocalFrom(source.transform);
            if (parent != null)
            {
                go.transform.SetParentInternal(parent, false);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.ComponentList)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneHierarchy(source.transform.GetChild(i).gameObject, go.transform, map, pairs);
            }
            return go;
        }

        private static bool IsEngineCoreType(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform);
        }

        /// <summary>
        /// Copies every instance field, including private non-serialized ones, unlike Unity's
        /// Instantiate, which copies only serialized fields and leaves the rest at their initial
        /// values.
        /// </summary>
        private static void CopyDeclaredFields(Type t, object from, object to, Dictionary<object, object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            foreach (FieldInfo f in t.GetFields(flags))
            {
                f.SetValue(to, CloneValue(f.GetValue(from), map));
            }
        }

        private static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type type = value.GetType();
            bool systemType = type.Assembly == typeof(object).Assembly;
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (type.IsValueType)
            {
                if (!systemType)
                {
                    CopyDeclaredFields(type, value, value, map);
                }
                return value;
            }
            if (map.TryGetValue(value, out object done))
            {
                return done;
            }
            if (value is Array array && array.Rank == 1)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value)
                {
                    list.Add(CloneValue(item, map));
                }
                return list;
            }
            if (!systemType && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    CopyDeclaredFields(t, value, copy, map);
                }
                return copy;
            }
            return value;
        }
    }
}
