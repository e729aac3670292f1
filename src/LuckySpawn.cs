/*
 * For players whose profile marks the lucky-spawn perk as owned, this gives each production start
 * on this object's producer a percent chance of having its progress set straight to 1. Start
 * checks the profile once. Without the perk the component disables itself and never subscribes to
 * producer events.
 */
using Profile;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Utils.Singleton;
using UnityEngine;

public class LuckySpawn : MonoBehaviour
{
    private const string LUCKY_SPAWN = "LuckySpawn";

    [Header("Шанс в процентах")]
    [SerializeField] private int chance;

    private ObjectProducerComponent objectProducer;
    private bool isLuckySpawn;

    private void Start()
    {
        var profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        // Only a stored count of exactly 1 turns the perk on; 0, 2 or more leave it off.
        isLuckySpawn = (int)profile.GetPersistentResourceCount(LUCKY_SPAWN) == 1;
        
        if (!isLuckySpawn)
        {
            enabled = false;
            return;
        }

        objectProducer = GetComponent<ObjectProducerComponent>();

        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<ObjectProducerEvent>(OnObjectProducerEvent);
    }

    private void OnObjectProducerEvent(ObjectProducerEvent obj)
    {
        if (obj.Target != objectProducer)
            return;

        if (obj.EventSubtype == ObjectProducerEventType.DescribeStart)
        {
            Roll(obj.Target);
        }
    }

    private void Roll(ObjectProducerComponent objectProducer)
    {
        // Range(0, 100) returns 0 to 99, so chance 25 succeeds on 25 of 100 values, 0 never
        // succeeds and 100 or more always does.
        if(Random.Range(0, 100) < chance)
        {
            objectProducer.Progress = 1;
            Debug.LogError("LUCKY_SPAWN");
        }
    }

    private void OnDestroy()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<ObjectProducerEvent>(OnObjectProducerEvent);
    }
}
