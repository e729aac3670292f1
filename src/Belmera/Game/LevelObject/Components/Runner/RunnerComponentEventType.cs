/*
 * Kinds of RunnerComponentEvent; HasRun is the only one defined.
 */
namespace Belmera.Game.LevelObject.Components.Runner
{
    public enum RunnerComponentEventType
    {
        HasRun
    }
}
