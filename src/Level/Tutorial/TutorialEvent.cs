/*
 * Tutorial show and hide event kinds, plus a two-value left or right Position.
 */
namespace Level.Tutorial
{
    public enum TutorialEventType { Show, Hide }
    public enum Position { Left, Right }
}
