// Stand-in for UnityEngine.UI's Button (the Unity UI package is not part of this repo).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => _onClick;

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
