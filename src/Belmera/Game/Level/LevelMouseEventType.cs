/*
 * Mouse actions on level objects; the only one is a click.
 */
namespace Belmera.Game.Level
{
    public enum LevelMouseEventType
    {
        Clicked
    }
}
