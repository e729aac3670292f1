// Stand-in for UnityEngine's ExecuteInEditMode (the Unity engine is not part of this repo).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
