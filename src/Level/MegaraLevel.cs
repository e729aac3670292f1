/*
 * Level that starts when the start-game button event arrives. On a click it can't pay for, it
 * dispatches NoResourceEvent naming a missing resource. AddResources adds a whole-number amount
 * through ModifyResourceCount.
 */
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.Resources;

namespace Level
{
    public class MegaraLevel : Belmera.Game.Level.Level
    {
        protected override void Awake()
        {
            base.Awake();
            EventManager.Instance.AddEventListener<StartGameButtonEvent>(OnStartGameButtonEvent);
            // Added before the TaskManager's listener, so it sees the click before anything is spent.
            EventManager.Instance.AddEventListener<LevelMouseEvent>(OnLevelMouseEvent);
        }

        protected override void OnDestroy()
        {
            EventManager.Instance?.RemoveEventListener<StartGameButtonEvent>(OnStartGameButtonEvent);
            EventManager.Instance?.RemoveEventListener<LevelMouseEvent>(OnLevelMouseEvent);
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

        // A click on an object offering tasks the level may run, none of which it can pay for.
        private void OnLevelMouseEvent(LevelMouseEvent levelMouseEvent)
        {
            var target = levelMouseEvent.Target;
            var tasks = target.CurrentState?.Tasks.FindAll(task => !LevelConfig.RestrictedTasks.Contains(task));
            // Returns when the level hasn't started, the object has no state, all its tasks are
            // restricted, or some task is affordable, since then TaskManager's handler may run
            // one.
            if (!Started || tasks == null || tasks.Count == 0 || tasks.Exists(task => task.IsTaskAvailable(target)))
            {
                return;
            }

            // No task is affordable, so the first one lacks some resource and Find can't give null
            // here; for example, costs of wood 5 and stone 2 against wood 6 and stone 1 give
            // stone.
            var lacking = tasks[0].Cost.Find(cost => GetResourceCount(cost.Resource) < cost.Count);
            EventManager.Instance.DispatchEvent(new NoResourceEvent(NoResourceEventType.NO_RESOURCE, lacking.Resource));
        }
    }
}
