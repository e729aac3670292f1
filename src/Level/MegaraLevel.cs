using Belmera.Common.Events;
using Belmera.Game.Resources;

namespace Level
{
    public class MegaraLevel : Belmera.Game.Level.Level
    {
        protected override void Awake()
        {
            base.Awake();
            EventManager.Instance.AddEventListener<StartGameButtonEvent>(OnStartGameButtonEvent);
        }

        protected override void OnDestroy()
        {
            EventManager.Instance?.RemoveEventListener<StartGameButtonEvent>(OnStartGameButtonEvent);
            base.OnDestroy();
        }

        public void AddResources(Resource resource, int count)
        {
            ModifyResourceCount(new ResourceValue { Resource = resource, Count = count });
        }

        private void OnStartGameButtonEvent(StartGameButtonEvent startGameButtonEvent)
        {
            StartLevel();
        }
    }
}
