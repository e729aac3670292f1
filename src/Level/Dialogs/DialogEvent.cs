/*
 * Dialog show and hide event kinds, an event targeting DialogsUI, and three positions.
 */
using Belmera.Common.Events;

namespace Level.Dialogs
{
    public enum DialogEventType { Show, Hide }

    public class DialogEvent : BaseEvent<DialogEventType, DialogsUI>
    {
    }

    public enum Position { Default, Left, Right }
}
