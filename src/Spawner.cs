/*
 * Spawn creates one copy of prefab at this object's position after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public void Spawn()
    {
        // Each call starts its own coroutine, so rapid calls produce several spawns. Pending
        // spawns are cancelled if this object is deactivated or destroyed first.
        StartCoroutine(SpawnWithDelay());
    }

    IEnumerator SpawnWithDelay()
    {
        yield return new WaitForSeconds(0.5f);
        // The position is read after the delay, so a moving spawner spawns the copy where the
        // spawner is at that moment.
        Instantiate(prefab, transform.position, Quaternion.identity);
    }
    [SerializeField] private GameObject prefab;
}
