/*
 * Forwards UpdateText, Close and PlaySound to the first ComicsWindow found in the scene.
 */
using UnityEngine;

public class Comics : MonoBehaviour
{
	public void UpdateText() {
        FindObjectOfType<Map.ComicsWindow>().UpdateText();
    }
    public void Close() {
        FindObjectOfType<Map.ComicsWindow>().Skip();
    }
    public void PlaySound() {
        FindObjectOfType<Map.ComicsWindow>().PlaySound();
    }
}
