/*
 * Editor-set movement Speed, default 1, and a SpeedBonus that starts at 1 and only this assembly
 * may set.
 */
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    public class NavGraphAgent : MonoBehaviour
    {
        [SerializeField] private float _speed = 1;

        public float Speed
        {
            get => _speed;
            set => _speed = value;
        }

        public float SpeedBonus { get; internal set; } = 1;
    }
}
