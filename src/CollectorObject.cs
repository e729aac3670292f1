/*
 * Deactivates its own GameObject on Awake, so it starts hidden.
 */
using UnityEngine;

public class CollectorObject : MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.SetActive(false);
    }
}
