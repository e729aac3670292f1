/*
 * Drives a pallet animation from an object producer's events and announces finished output. Start
 * polls at every frame end until the producer has a production point, then takes the Animator on
 * that point's first child and caches the producer's out and base navigation points. Only after
 * that does it subscribe, so earlier events are not seen. Each event recomputes whether the pallet
 * is reachable from the base, and end and progress updates are ignored while it is not.
 */
using System;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Utils.Singleton;
using UnityEngine;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Common.Events;
using Belmera.Game.LevelObject.Components.Producer;
using Belmera.Game.NavGraph;
using System.Collections.Generic;

public class PalletController : MonoBehaviour
{
    public static System.Action <NavGraphPoint> ResourceProducedHandler;

    private ObjectProducerComponent objectProducer;
    private Animator palletAnimator;
    private NavGraphPoint palletPoint;
    private NavGraphPoint basePoint;
    private bool isUnlocked;

    private System.Collections.IEnumerator Start()
    {
        objectProducer = GetComponent<ObjectProducerComponent>();
        do
        {
            yield return new WaitForEndOfFrame();
        } while (objectProducer.GetProductionPoint() == null);
        palletAnimator = objectProducer.GetProductionPoint().transform.GetChild(0).GetComponent<Animator>();
        palletAnimator.Play("idle");
        palletPoint = objectProducer.OutPosition;
        basePoint = objectProducer.BasePosition;
        SceneSingleton<EventManager>.Instance.AddEventListener<ObjectProducerEvent>(OnProducerComponentEvent);
    }

    private void OnProducerComponentEvent(ObjectProducerEvent obj)
    {
        if (obj.Target != objectProducer)
            return;

        // A GetPath result of float.MaxValue is read as no route between the pallet and the base,
        // which leaves the pallet locked.
        isUnlocked = SceneSingleton<NavGraph>.Instance.GetPath(palletPoint.AffectedEdges, basePoint.AffectedEdges, null, false) < float.MaxValue;

        switch (obj.EventSubtype)
        {
            case ObjectProducerEventType.DescribeStart:
                palletAnimator.Play("work");
                break;
            case ObjectProducerEventType.DescribeEnd:
                if (!isUnlocked)
                    return;
                palletAnimator.Play("work end");
                palletAnimator.SetFloat("WorkProgress", 0f);
                ResourceProducedHandler?.Invoke(palletPoint);
                break;
            case ObjectProducerEventType.ProgressChanged:
                if (!isUnlocked)
                    return;
                // While the animator is still idle, a progress update starts the work animation
                // before the progress value is applied.
                if (palletAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    palletAnimator.Play("work");
                }
                palletAnimator.SetFloat("WorkProgress", objectProducer.Progress);
                break;
            default:
                break;
        }
    }

    private void OnDestroy()
    {
        // Returns the pallet to idle so it is not left mid-animation when this component goes.
        if (palletAnimator != null)
            palletAnimator.Play("idle");

        SceneSingleton<EventManager>.Instance?.RemoveEventListener<ObjectProducerEvent>(OnProducerComponentEvent);
    }
}
