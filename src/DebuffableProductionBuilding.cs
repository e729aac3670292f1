/*
 * Freezes production while a debuff is active. When the configured bonus activates while the
 * producer is mid-production, the progress value from that moment is saved, the particles are
 * shown, and a coroutine holds the progress at that value until the debuff ends. An activation
 * that arrives in any other producer state is ignored, even if production starts later.
 */
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.LevelObject.Components.Producer;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Utils.Singleton;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DebuffableProductionBuilding : MonoBehaviour
{
    [SerializeField] private Bonus debuff;
    [SerializeField] GameObject particles;

    private ObjectProducerComponent objectProducer;

    private void Start()
    {
        SceneSingleton<EventManager>.Instance.AddEventListener<BonusEvent>(OnBonusEvent);
        this.objectProducer = this.GetComponent<ObjectProducerComponent>();
    }

    private void OnBonusEvent(BonusEvent obj)
    {
        // The producer state is checked only at the moment of activation.
        if (this.debuff == obj.Target && obj.EventSubtype == BonusEventType.Activated && this.objectProducer.ProducerState == ObjectProducerEventType.ProductionStarted)
        {
            // The progress is captured now and passed by value, so the coroutine keeps restoring
            // this exact number.
            StartCoroutine(WaitDebuff(this.objectProducer.Progress));
            particles.SetActive(true);
        }
    }

    /// <summary>
    /// Writing the saved progress every frame undoes any advance; the loop ends once the level no
    /// longer lists the debuff, and the particles go off with it.
    /// </summary>
    private IEnumerator WaitDebuff(float progress)
    {
        while (SceneSingleton<Belmera.Game.Level.Level>.Instance.GetBonuses<ResourceValueProducerSpeedBonus>().Contains(this.debuff))
        {
            this.objectProducer.Progress = progress;
            yield return null;
        }
        particles.SetActive(false);
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<BonusEvent>(OnBonusEvent);
    }
}
