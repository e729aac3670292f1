/*
 * Shows or hides the panel object; this component's own GameObject stays active either way.
 */
using UnityEngine;

namespace Level.Dialogs
{
    public class DialogsUI : MonoBehaviour
    {
        [SerializeField] private GameObject _panel;

        public void ForceShow()
        {
            _panel.SetActive(true);
        }

        public void Hide()
        {
            _panel.SetActive(false);
        }
    }
}
