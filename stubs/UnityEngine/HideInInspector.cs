// Stand-in for UnityEngine's HideInInspector (the Unity engine is not part of this repo).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute
    {
    }
}
