/*
 * Resource kind stored as an asset, with an editor-set Persistent flag.
 */
using UnityEngine;

namespace Belmera.Game.Resources
{
    public class Resource : ScriptableObject
    {
        [SerializeField] private bool _persistent;

        public bool Persistent => _persistent;
    }
}
