// Stand-in for EasyButtons' ButtonAttribute (EasyButtons is not part of this repo).
using System;

namespace EasyButtons
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
        }
    }
}
