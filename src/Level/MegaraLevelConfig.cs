/*
 * Extends LevelConfig with editor-set per-level data, all exposed read-only: a level number kept
 * as a string, a bonus flag, a developer time, four star times, restricted bonuses and a trigger.
 */
using System.Collections.Generic;
using Belmera.Common.Triggers;
using Belmera.Game.Bonuses;
using UnityEngine;

namespace Level
{
    public class MegaraLevelConfig : Belmera.Game.Level.LevelConfig
    {
        [SerializeField] private string _levelNum;
        [SerializeField] private bool _isBonus;
        [SerializeField] private float _developerTime;
        [SerializeField] private float _oneStarTime;
        [SerializeField] private float _twoStarsTime;
        [SerializeField] private float _threeStarsTime;
        [SerializeField] private float _fourStarsTime;
        [SerializeField] private List<Bonus> _restrictedBonuses;
        [SerializeField] private Trigger _showClickToStartTrigger;

        public string LevelNum => _levelNum;
        public bool IsBonus => _isBonus;
        public float DeveloperTime => _developerTime;
        public float OneStarTime => _oneStarTime;
        public float TwoStarsTime => _twoStarsTime;
        public float ThreeStarsTime => _threeStarsTime;
        public float FourStarsTime => _fourStarsTime;
        /// <summary>
        /// Returns the serialized list itself, so a caller that changes it changes the config's
        /// list.
        /// </summary>
        public List<Bonus> RestrictedBonuses => _restrictedBonuses;
        public Trigger ShowClickToStartTrigger => _showClickToStartTrigger;
    }
}
