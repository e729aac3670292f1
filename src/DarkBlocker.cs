/*
 * Switches its own LevelObject to UnBlockedState when a collider tagged "Light" enters its 2D
 * trigger.
 */
using Belmera.Game.LevelObject;
using UnityEngine;

public class DarkBlocker : MonoBehaviour
{
    [SerializeField]
    private string BlockedState = "Initial";

    [SerializeField]
    private string UnBlockedState = "Final";

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="Light")
        {
            GetComponent<LevelObject>().CurrentStateName = UnBlockedState;
        }
    }
}
