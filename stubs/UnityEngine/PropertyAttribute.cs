// Stand-in for UnityEngine's PropertyAttribute (the Unity engine is not part of this repo).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
