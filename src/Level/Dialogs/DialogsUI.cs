using Belmera.Common.Events;
using UnityEngine;

namespace Level.Dialogs
{
    /// <summary>
    /// Shows and hides the dialog panel and tells listeners.
    /// </summary>
    public class DialogsUI : MonoBehaviour
    {
        [SerializeField] private GameObject _panel;

        public void ForceShow()
        {
            _panel.SetActive(true);
            EventManager.Instance.DispatchEvent(new DialogEvent(DialogEventType.Show, this));
        }

        public void Hide()
        {
            _panel.SetActive(false);
            EventManager.Instance.DispatchEvent(new DialogEvent(DialogEventType.Hide, this));
        }
    }
}
