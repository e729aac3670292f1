/*
 * Map event kinds, holding only a level being unlocked.
 */
namespace Map
{
    public enum LevelUnlockEventType { Unlocked }
}
