/*
 * Event whose target is a RunnerComponent and whose type is a RunnerComponentEventType, sent
 * through BaseEvent.
 */
using Belmera.Common.Events;

namespace Belmera.Game.LevelObject.Components.Runner
{
    public class RunnerComponentEvent : BaseEvent<RunnerComponentEventType, RunnerComponent>
    {
        public RunnerComponentEvent(RunnerComponentEventType type, RunnerComponent target) : base(type, target)
        {
        }
    }
}
