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

        private readonly Dictionary<Resource, float> _resources = new Dictionary<Resource, float>();
        private readonly List<Bonus> _activeBonuses = new List<Bonus>();
        private readonly Dictionary<Bonus, float> _bonusEndTimes = new Dictionary<Bonus, float>();

        public LevelConfig LevelConfig => _levelConfig;

        public bool Started { get; protected set; }

        public bool Paused { get; set; }

        public bool Complete { get; protected set; }

        public float CurrentLevelTime { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            foreach (ResourceValue value in _levelConfig.InitialResources)
            {
                AddResourceCount(value);
            }
        }

        protected virtual void Update()
        {
            if (!Started || Paused || Complete)
            {
                return;
            }

            CurrentLevelTime += Time.deltaTime;
            foreach (Bonus bonus in _activeBonuses.Where(b => _bonusEndTimes[b] <= CurrentLevelTime).ToList())
            {
                _activeBonuses.Remove(bonus);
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

        public void CompleteLevel()
        {
            Complete = true;
        }

        public void ModifyResourceCount(ResourceValue value)
        {
            AddResourceCount(value);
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
            return _activeBonuses.OfType<T>().ToList();
        }

        public void ActivateBonus(Bonus bonus)
        {
            bool active = _bonusEndTimes.ContainsKey(bonus);
            _bonusEndTimes[bonus] = CurrentLevelTime + bonus.Duration;
            if (active)
            {
                return;
            }

            _activeBonuses.Add(bonus);
            bonus.Apply();
            EventManager.Instance.DispatchEvent(new BonusEvent(BonusEventType.Activated, bonus));
        }

        private PlayerProfile ActiveProfile => ProfileManager.Instance.GetActiveProfile<PlayerProfile>();

        private void AddResourceCount(ResourceValue value)
        {
            if (value.Resource.Persistent)
            {
                string key = value.Resource.name;
                ActiveProfile.SavePersistentResourceCount(key, ActiveProfile.GetPersistentResourceCount(key) + value.Count);
            }
            else
            {
                _resources[value.Resource] = GetResourceCount(value.Resource) + value.Count;
            }
        }
    }
}
