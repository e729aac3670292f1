/*
 * Once SetActive has been called, adds one unit of each listed resource every interval seconds
 * while the level is started and not paused. The timer only counts up in those frames.
 */
using System.Collections.Generic;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class FreeResources : MonoBehaviour
{
    [SerializeField] private float interval;
    [SerializeField] private List<Resource> resources;
    private float timer;
    private bool isActive;

    void Start()
    {
        timer = 0;
    }

    public void SetActive()
    {
        isActive = true;
    }

    void Update()
    {
        if (!isActive || !SceneSingleton<Belmera.Game.Level.Level>.Instance.Started || SceneSingleton<Belmera.Game.Level.Level>.Instance.Paused)
        {
            return;
        }

        timer += Time.deltaTime;
        // The check is strictly greater, and the timer is reset to zero rather than reduced, so
        // time past the interval is dropped: with interval 5, a frame at 5.3 seconds grants and
        // starts again from 0.
        if (timer > interval)
        {
            GiveResource();
            timer = 0;
        }
    }

    private void GiveResource()
    {
        foreach (var r in resources)
        {
            var res = new ResourceValue();
            res.Count = 1;
            res.Resource = r;
            SceneSingleton<Belmera.Game.Level.Level>.Instance.ModifyResourceCount(res);
        }
        
        Debug.LogError("Free resources!");
    }
}
