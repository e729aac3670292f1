/*
 * Shows the button container and reports, through the static OnMenuShow, how many of its children
 * are active, so every listener hears about every menu.
 */
using System;
using UnityEngine;

namespace Level.ContextMenu
{
    public class ContextMenu : MonoBehaviour
    {
        public static event Action<int> OnMenuShow;

        [SerializeField] private Transform _buttons;

        public void Show()
        {
            _buttons.gameObject.SetActive(true);
            int count = 0;
            // Counts each child by its own active flag; for example, 3 of 5 children active gives
            // 3.
            for (int i = 0; i < _buttons.childCount; i++)
            {
                if (_buttons.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }

            // CircleLayoutGroup divides by the count.
            if (count > 0)
            {
                OnMenuShow?.Invoke(count);
            }
        }
    }
}
