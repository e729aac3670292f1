/*
 * A Resource with a float count; a negative count deducts, as TaskManager does.
 */
using System;

namespace Belmera.Game.Resources
{
    [Serializable]
    public class ResourceValue
    {
        public Resource Resource;
        public float Count;
    }
}
