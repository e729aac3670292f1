// Stand-in for UnityEngine's Shader (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        private Shader()
        {
        }

        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id))
                {
                    id = s_ids.Count + 1;
                    s_ids[name] = id;
                }
                return id;
            }
        }
    }
}
