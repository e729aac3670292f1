/*
 * Kinds of LevelObjectEvent; only StateChanged is defined.
 */
namespace Belmera.Game.LevelObject
{
    public enum LevelObjectEventType
    {
        StateChanged
    }
}
