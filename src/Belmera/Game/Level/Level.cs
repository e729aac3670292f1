/*
 * Scene singleton holding a level's resource counts, its running time and its active bonuses.
 * Awake adds the configured starting resources. Once StartLevel is called, Update advances the
 * level time and reverts bonuses whose end time has passed. Persistent resources go to the active
 * profile and the others to the level's own table, and changes made through ModifyResourceCount
 * are announced as events.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Game.Level
{
    public class Level : SceneSingleton<Level>
    {
        [SerializeField] private LevelConfig _levelConfig;

        /// <summary>
        /// Counts of non-persistent resources; a resource with no entry counts as 0.
        /// </summary>
        private readonly Dictionary<Resource, float> _resources = new Dictionary<Resource, float>();
        /// <summary>
        /// Active bonuses, mapped to the level time at which each one ends.
        /// </summary>
        private readonly Dictionary<Bonus, float> _bonusEndTimes = new Dictionary<Bonus, float>();

        public LevelConfig LevelConfig => _levelConfig;

        public bool Started { get; private set; }

        // Nothing in the game pauses or ends a level; the callers only read these.
        public bool Paused { get; }

        public bool Complete { get; }

        public float CurrentLevelTime { get; private set; }

        private PlayerProfile ActiveProfile => ProfileManager.Instance.GetActiveProfile<PlayerProfile>();

        protected override void Awake()
        {
            base.Awake();
            // Starting resources are added silently, with no ResourceValueEvent.
            foreach (ResourceValue value in _levelConfig.InitialResources)
            {
                AddResourceCount(value);
            }
        }

        private void Update()
        {
            if (!Started)
            {
                return;
            }

            // Level time counts from the start, not from scene load, and bonus ends are measured
            // in it.
            CurrentLevelTime += Time.deltaTime;
            // ToList copies the expired bonuses first, since removing from the dictionary while
            // enumerating it would throw.
            foreach (Bonus bonus in _bonusEndTimes.Where(b => b.Value <= CurrentLevelTime).Select(b => b.Key).ToList())
            {
                _bonusEndTimes.Remove(bonus);
                bonus.Revert();
                EventManager.Instance.DispatchEvent(new BonusEvent(BonusEventType.Deactivated, bonus));
            }
        }

        protected void StartLevel()
        {
            Started = true;
            EventManager.Instance.DispatchEvent(new LevelEvent(LevelEventType.Started, this));
        }

        public void ModifyResourceCount(ResourceValue value)
        {
            AddResourceCount(value);
            // The event carries the change, not the total; listeners read the new total with
            // GetResourceCount.
            EventManager.Instance.DispatchEvent(new ResourceValueEvent(ResourceValueEventType.CURRENT_COUNT_CHANGED, value));
        }

        public float GetResourceCount(Resource resource)
        {
            if (resource.Persistent)
            {
                return ActiveProfile.GetPersistentResourceCount(resource.name);
            }

            return _resources.TryGetValue(resource, out float count) ? count : 0;
        }

        public IEnumerable<T> GetBonuses<T>() where T : Bonus
        {
            return _bonusEndTimes.Keys.OfType<T>();
        }

        // Activating an active bonus only moves its end.
        internal void ActivateBonus(Bonus bonus)
        {
            bool active = _bonusEndTimes.ContainsKey(bonus);
            // Activated at level time 4 with a 3 s duration, a bonus ends at 7; activated again at
            // 5, its end moves to 8 with no second Apply.
            _bonusEndTimes[bonus] = CurrentLevelTime + bonus.Duration;
            if (!active)
            {
                bonus.Apply();
                EventManager.Instance.DispatchEvent(new BonusEvent(BonusEventType.Activated, bonus));
            }
        }

        private void AddResourceCount(ResourceValue value)
        {
            // Reads the current count through GetResourceCount, so a missing entry starts from 0:
            // 10 gold plus a change of -5 stores 5.
            float count = GetResourceCount(value.Resource) + value.Count;
            if (value.Resource.Persistent)
            {
                ActiveProfile.SavePersistentResourceCount(value.Resource.name, count);
            }
            else
            {
                _resources[value.Resource] = count;
            }
        }
    }
}
