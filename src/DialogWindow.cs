/*
 * A message panel: Show sets the label text and activates the panel, and Close deactivates it.
 */
using TMPro;
using Belmera.Utils.Singleton;
using UnityEngine;

public class DialogWindow : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textLabel;

    public void Show(string msg)
    {
        textLabel.SetText(msg);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
