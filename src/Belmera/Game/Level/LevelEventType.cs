/*
 * Level stages that are announced; the only one is the start.
 */
namespace Belmera.Game.Level
{
    public enum LevelEventType
    {
        Started
    }
}
