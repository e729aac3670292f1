// Stand-in for UnityEngine's MonoBehaviour (the Unity engine is not part of this repo).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string, bool), (MethodInfo, int)> s_messages =
            new Dictionary<(Type, string, bool), (MethodInfo, int)>();

        internal bool _awake;
        internal bool _enabledState;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (routine.Owner == this)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines() => Coroutine.StopAll(this);

        internal void Activate()
        {
            if (!_awake)
            {
                _awake = true;
                SendEngineMessage("Awake");
            }
            RefreshEnabledState();
        }

        internal void RefreshEnabledState()
        {
            bool shouldBeEnabled = _awake && !_destroyed && _enabled && gameObject.activeInHierarchy;
            if (shouldBeEnabled && !_enabledState)
            {
                _enabledState = true;
                SendEngineMessage("OnEnable");
            }
            else if (!shouldBeEnabled && _enabledState)
            {
                Disable();
            }
        }

        internal void Disable()
        {
            if (_enabledState)
            {
                _enabledState = false;
                SendEngineMessage("OnDisable");
            }
        }

        internal void RunStart()
        {
            _started = true;
            if (SendEngineMessage("Start") is IEnumerator routine && gameObject.activeInHierarchy)
            {
                Coroutine.Start(this, routine);
            }
        }

        internal void DestroyByEngine()
        {
            StopAllCoroutines();
            Disable();
            if (_awake)
            {
                SendEngineMessage("OnDestroy");
            }
        }

        internal object SendEngineMessage(string methodName) => Send(methodName, false, null);

        internal object Send(string methodName, bool allowArgument, object argument)
        {
            (MethodInfo method, int parameterCount) = FindMessage(GetType(), methodName, allowArgument);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(this, parameterCount == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
            }
            return null;
        }

        private static (MethodInfo, int) FindMessage(Type type, string methodName, bool allowArgument)
        {
            lock (s_messages)
            {
                if (s_messages.TryGetValue((type, methodName, allowArgument), out (MethodInfo, int) cached))
                {
                    return cached;
                }
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly;
                (MethodInfo, int) found = (null, 0);
                for (Type t = type; found.Item1 == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(flags))
                    {
                        int count = m.GetParameters().Length;
                        if (m.Name == methodName && !m.IsGenericMethodDefinition && count <= (allowArgument ? 1 : 0))
                        {
                            found = (m, count);
                            break;
                        }
                    }
                }
                s_messages[(type, methodName, allowArgument)] = found;
                return found;
            }
        }
    }
}
