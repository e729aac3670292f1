/*
 * Deactivates its own GameObject as soon as it wakes, so the object does not stay active while the
 * game runs.
 */
using UnityEngine;
using Belmera.Utils.Singleton;
using Belmera.Common.Events;

public class DeveloperObject : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
