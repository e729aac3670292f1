using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// While its LevelObject is in state "Fire", catches each chosen target once it is within the radius,
/// checking on each physics step.
/// </summary>
public class Beholder : MonoBehaviour
{
    [Range(1, 10)]
    [SerializeField]
    private float radius;

    private LevelObject levelObject;
    private BeholderTarget[] targets;

    private void Start()
    {
        levelObject = GetComponent<LevelObject>();
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
        targets = new BeholderTarget[] { };
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(LevelObjectEvent levelObjectEvent)
    {
        if (levelObjectEvent.Target.GetInstanceID() != levelObject.GetInstanceID())
        {
            return;
        }

        if (levelObjectEvent.EventSubtype != LevelObjectEventType.StateChanged)
        {
            return;
        }
        if (levelObject.CurrentStateName == "Fire")
        {
            // Targets are chosen once, when Fire begins. Units that become targets later are not
            // checked during this burst.
            FindTargets();
            StartCoroutine(Fire());
        }
    }

    private IEnumerator Fire()
    {
        // The loop ends by itself when the state leaves "Fire". A new Fire state starts another
        // coroutine.
        while (levelObject.CurrentStateName == "Fire")
        {
            foreach (var target in targets)
            {
                // Destroyed targets compare equal to null in Unity and are skipped.
                if (target == null)
                    continue;
                if (Vector2.Distance(transform.position, target.transform.position) <= radius)
                {
                    target.Catch();
                    // Each target is shot once a burst, so a shield or lucky roll that saved it
                    // holds until the next Fire.
                    targets = targets.Where(t => t != target).ToArray();
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    private void FindTargets()
    {
        targets = FindObjectsOfType<BeholderTarget>().Where(go => go.IsTarget()).ToArray();
    }

    private void Update()
    {

    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
