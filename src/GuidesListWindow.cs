/*
 * Pushes the window open at the moment onto the shared stack before becoming current, and hides
 * the BlackRect overlay when no window was open.
 */
using Belmera.Utils.Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuidesListWindow : Window
{
    public override void Show()
    {
        if (CurrentWindow != null)
        {
            // The stack is created on first use.
            if (_windowsStack == null)
            _windowsStack = new Stack<Window>();
            _windowsStack.Push(CurrentWindow);
        }
        else
        {
            SceneSingleton<BlackRect>.Instance.Hide();
        }

        FakeAnimatedShow();
        CurrentWindow = this;
    }
}
