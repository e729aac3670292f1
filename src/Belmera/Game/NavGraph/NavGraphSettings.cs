/*
 * Asset holding an editor-set float array, returned as the same array rather than a copy.
 */
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    public class NavGraphSettings : ScriptableObject
    {
        [SerializeField] private float[] _possibleDirections;

        public float[] PossibleDirections => _possibleDirections;
    }
}
