/*
 * With the lucky-work perk stored in the profile, this rolls a percent chance each time this
 * object's WorkComponent starts work, and on success it sets the work progress to 1. A failed roll
 * destroys this component, which unsubscribes it in OnDestroy. After the first miss the object
 * gets no more lucky rolls, while a success keeps the component for the next start.
 */
using Profile;
using Belmera.Game.LevelObject.Components.Producer.ObjectProducer;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Utils.Singleton;
using UnityEngine;

public class LuckyWork : MonoBehaviour
{
    private const string LUCKY_WORK = "LuckyWork";

    [Header("Шанс в процентах")]
    [SerializeField] private int chance;

    private WorkComponent workComponent;
    private bool isLuckyWork;

    void Start()
    {
        var profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        isLuckyWork = (int)profile.GetPersistentResourceCount(LUCKY_WORK) == 1;

        if (!isLuckyWork)
        {
            enabled = false;
            return;
        }

        workComponent = GetComponent<WorkComponent>();

        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<WorkComponentEvent>(OnWorkComponentEvent);
    }

    private void OnWorkComponentEvent(WorkComponentEvent obj)
    {
        if (obj.Target != workComponent)
            return;

        // Only a change to WorkStarted true triggers a roll, so stopping work does not.
        if (obj.EventSubtype == WorkComponentEventType.WorkStartedChanged && obj.Target.WorkStarted)
        {
            Roll(obj.Target);
        }
    }

    private void Roll(WorkComponent workComponent)
    {
        if (Random.Range(0, 100) < chance)
        {
            workComponent.WorkProgress = 1;
            Debug.LogError("LUCKY_WORK");
        }
        else
        {
            Destroy(this);
        }

    }

    private void OnDestroy()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<WorkComponentEvent>(OnWorkComponentEvent);
    }

}
