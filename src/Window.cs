/*
 * Base class for popup windows that stack. Showing a window while another is current hides the
 * current one and pushes it onto a stack; closing pops that window and shows it again. Showing and
 * hiding are 0.1 s scale tweens on the _window object, and the hide callback deactivates it and,
 * when closing, restores the stacked window. CurrentWindow and the stack are static, so every
 * window shares them.
 */
using System.Collections.Generic;
using DG.Tweening;
using Belmera.Utils.Singleton;
using UnityEngine;

public class Window : MonoBehaviour
{
    /// <summary>
    /// Created the first time a window is shown while another is current.
    /// </summary>
    protected static Stack<Window> _windowsStack;
    public static Window CurrentWindow;

    [SerializeField]
    protected GameObject _window;
    /// <summary>
    /// Set to false when the show tween starts and to true once it ends or when FakeAnimatedShow
    /// runs.
    /// </summary>
    private bool _animationComplete;

    public virtual void Show()
    {
        if (CurrentWindow != null)
        {
            if (_windowsStack == null)
            {
                _windowsStack = new Stack<Window>();
            }

            _windowsStack.Push(CurrentWindow);
            // Passing false leaves the stack alone, so the covered window comes back when this one
            // closes.
            CurrentWindow.AnimatedHide(false);
            
        }
        else
        {
            // Reached only when no window is current.
            BlackRect.Instance.Hide();
        }
        
        CurrentWindow = this;
        AnimatedShow();
        
    }

    private void OnDestroy()
    {
        // Destroying any window clears the shared stack and the current window.
        if (_windowsStack != null) _windowsStack.Clear();
        CurrentWindow = null;
    }

    public virtual void Close()
    {
        AnimatedHide(true);
    }

    private void AnimatedShow()
    {
        _animationComplete = false;
        _window.SetActive(true);
        Sequence mySequence = DOTween.Sequence();
        // The scale starts at zero so the tween grows the window to full size.
        _window.transform.localScale = Vector3.zero;
        mySequence.Append(_window.transform.DOScale(1, 0.1f));
        mySequence.AppendCallback(() =>
                                  {
                                      _animationComplete = true;
                                  });
        mySequence.Play();
    }

    /// <summary>
    /// Shows the window at once, at full scale, with no scale tween and marks the animation as done.
    /// </summary>
    protected void FakeAnimatedShow()
    {
        _window.SetActive(true);
        _window.transform.localScale = Vector3.one;
        _animationComplete = true;
    }
    
    public void AnimatedHide(bool nextFromStack)
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(_window.transform.DOScale(0, 0.1f));
        mySequence.AppendCallback(() =>
                                  {
                                      _window.SetActive(false);
                                      if (nextFromStack)
                                      {
                                          // CurrentWindow is cleared before the pop, so when the
                                          // stack is empty no window is current afterwards.
                                          CurrentWindow = null;
                                          if ((_windowsStack != null) && (_windowsStack.Count > 0))
                                          {
                                              CurrentWindow = _windowsStack.Pop();
                                              // For example, if A is shown and then B, A is pushed
                                              // and hidden. Closing B pops A and scales it back
                                              // in.
                                              CurrentWindow.AnimatedShow();
                                              
                                          }

                                      }
                                  });
        mySequence.Play();
    }
}
