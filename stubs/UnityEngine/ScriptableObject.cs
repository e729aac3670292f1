// Stand-in for UnityEngine's ScriptableObject (the Unity engine is not part of this repo).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            FillSerializedFields(instance);
            instance.Send("Awake");
            instance.Send("OnEnable");
            return instance;
        }

        private void Send(string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            for (Type t = GetType(); t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        EngineHost.LogException(e.InnerException ?? e);
                    }
                    return;
                }
            }
        }
    }
}
