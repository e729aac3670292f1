/*
 * Clicks this object's Button by invoking its onClick listeners when Escape is released and
 * Window.CurrentWindow is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeButton : MonoBehaviour
{
    private Button _button;

    private void Awake()
    {
        _button = GetComponent<Button>();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && Window.CurrentWindow == null)
        {
            _button.onClick.Invoke();
        }
    }
}
