/*
 * Lock disables scrolling and every button under the map; GetComponentsInChildren skips inactive
 * objects, so their buttons keep their state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Map
{
    public class Map : MonoBehaviour
    {
        [SerializeField] private ScrollRect _scrollRect;

        public void Lock()
        {
            _scrollRect.enabled = false;
            foreach (var button in GetComponentsInChildren<Button>())
            {
                button.interactable = false;
            }
        }
    }
}
