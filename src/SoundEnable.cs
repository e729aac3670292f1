/*
 * Sets the global audio volume back to full each time this component is enabled.
 */
using UnityEngine;

public class SoundEnable : MonoBehaviour
{
    private void OnEnable()
    {
        AudioListener.volume = 1f;
    }
}
