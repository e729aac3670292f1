/*
 * Context menu event kinds: showing the menu or lacking a resource.
 */
namespace Level.ContextMenu
{
    public enum ContextMenuEventType { Show, NO_RESOURCE }
}
