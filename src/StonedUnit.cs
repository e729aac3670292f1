/*
 * Raises the static UnstonedHandler when this object is destroyed while the level has started.
 */
using System;
using UnityEngine;

public class StonedUnit : MonoBehaviour
{
    private void OnDestroy()
    {
        // Comparing with true also covers a missing Level instance, because a null Started does
        // not equal true.
        if (Belmera.Utils.Singleton.SceneSingleton<Belmera.Game.Level.Level>.Instance?.Started == true)
        {
            UnstonedHandler?.Invoke();
        }
    }

    public static event Action UnstonedHandler;
}
