/*
 * Turns on listed objects one at a time, in inspector order, each after a fixed delay. Start
 * reverses the list so the first entry sits at the end, where it can be taken and removed cheaply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnableObjects : MonoBehaviour
{
    [SerializeField] private List<GameObject> objects;
    [SerializeField] private float delayBeforeEnable;


    void Start()
    {
        objects.Reverse();
    }

    public void EnableObject()
    {
        // Each call starts its own coroutine, so three quick calls turn on three objects, each
        // delayed from its own call.
        StartCoroutine(EnableWithDelay());
    }

    private IEnumerator EnableWithDelay()
    {
        yield return new WaitForSeconds(delayBeforeEnable);
        // For inspector order [A, B, C], reversed to [C, B, A], the first call enables A and
        // leaves [C, B]; calls after the list is empty do nothing.
        if (objects.Count > 0)
        {
            objects.Last().SetActive(true);
            objects.Remove(objects.Last());
        }
    }
}
