using UnityEngine;

namespace Belmera.Game.NavGraph
{
    public class NavGraphSettings : ScriptableObject
    {
        [SerializeField] private float[] _possibleDirections = new float[0];

        public float[] PossibleDirections => _possibleDirections;
    }
}
