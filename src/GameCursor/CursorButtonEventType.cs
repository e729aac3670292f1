/*
 * Cursor button event kinds for the pointer moving over or out.
 */
namespace GameCursor 
{
    public enum CursorButtonEventType { MouseOver, MouseOut }
}
