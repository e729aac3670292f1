/*
 * Kinds of WorkComponentEvent; only WorkStartedChanged is defined.
 */
namespace Belmera.Game.LevelObject.Components.Work
{
    public enum WorkComponentEventType
    {
        WorkStartedChanged
    }
}
