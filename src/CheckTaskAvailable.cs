/*
 * Shows a marker sprite over a level object that tells whether the first task of its current state
 * can be done now or lacks resources. Start hides the marker and runs Init at once if the level
 * has started, or else when the level's Started event arrives. Init subscribes to resource,
 * level-object and torch events, and each of them leads to UpdateState, which picks the sprite or
 * hides it. isInited keeps Init from running twice. Reaching the final state disables the
 * component, so later events leave the marker hidden.
 */
using UnityEngine;
using Belmera.Utils.Singleton;
using Belmera.Game.Level;
using Belmera.Game.NavGraph;
using Belmera.Game.LevelObject;
using Belmera.Game.TaskManagement;
using Belmera.Game.Resources;
using Belmera.Game.LevelObject.Components.Work;

public class CheckTaskAvailable : MonoBehaviour
{
    [SerializeField] private Sprite spriteAvailable;
    [SerializeField] private Sprite spriteNoResources;
    [SerializeField] private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Only TorchOn changes this after load, setting it to true when the torch with torchID is
    /// enabled; while false the marker stays hidden.
    /// </summary>
    [SerializeField] private bool isLighted = true;
    /// <summary>
    /// When the object enters the state with this name, the marker is hidden for good.
    /// </summary>
    [SerializeField] private string finalStateName;
    [SerializeField] private int torchID;

    private LevelObject levelObject;
    private Task task;
    private int gameMode;
    private bool isInited;

    void Start()
    {
        spriteRenderer.enabled = false;
        levelObject = GetComponent<LevelObject>();

        // If the level is already running, no Started event will come, so Init must run here.
        if (SceneSingleton<Belmera.Game.Level.Level>.Instance.Started)
        {
            Init();
        }
        else
        {
            SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<LevelEvent>(OnLevelEvent);
        }
    }

    private void Init()
    {
        gameMode = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<Profile.MegaraPlayerProfile>().GameMode;
        // In game mode 2 the marker is switched off along with the whole component, and no event
        // subscriptions are made.
        if (gameMode == 2)
        {
            spriteRenderer.enabled = false;
            enabled = false;
            return;
        }

        // The marker shows whatever sprite it already has until the first event calls UpdateState.
        spriteRenderer.enabled = true;

        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<ResourceValueEvent>(OnResourceValueEvent);
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);

        Torch.EnabledHandler += TorchOn;
        isInited = true;
    }

    private void OnLevelEvent(LevelEvent levelEvent)
    {
        if (levelEvent.EventSubtype == LevelEventType.Started)
        {
            if (!isInited)
                Init();
        }
    }

    private void UpdateState()
    {
        // A disabled marker, such as one past the final state, stays hidden.
        if (!enabled)
        {
            return;
        }
        // The marker needs a current state with at least one task and a lit torch; otherwise the
        // else branch hides it.
        if (levelObject != null && levelObject.CurrentState != null && isLighted && levelObject.CurrentState.Tasks.Count > 0)
        {
            // Without an object tagged "Main Base" the method returns early and the renderer keeps
            // its previous visibility.
            GameObject mainBaseGameObject = GameObject.FindGameObjectWithTag("Main Base");
            var workComponent = GetComponent<WorkComponent>();
            if (mainBaseGameObject == null)
            {
                return;
            }
            NavGraphPoint mainBaseNavGraphPoint = mainBaseGameObject.GetComponent<NavGraphPoint>();

            try
            {
                // Item1 is the nearest free waypoint of this object's WorkComponent, found from
                // the main base's affected edges; null means none is free, which hides the marker.
                var nearestTuple = workComponent.GetNearestFreeWaypointWithDistance(mainBaseNavGraphPoint.AffectedEdges, false);
                if (nearestTuple.Item1 != null)
                {
                    // Only the first task of the state is checked.
                    task = levelObject.CurrentState.Tasks[0];
                    if (task.IsTaskAvailable(levelObject))
                    {
                        spriteRenderer.sprite = spriteAvailable;

                    }
                    else
                    {
                        spriteRenderer.sprite = spriteNoResources;
                    }
                    spriteRenderer.enabled = true;
                }
                else
                {
                    spriteRenderer.enabled = false;
                }
            }
            catch
            {
                // Any exception in the lookup, such as a missing WorkComponent or NavGraphPoint,
                // is logged against this object and leaves the sprite as it was.
                Debug.LogError("Error in CheckTaskAvailable " + gameObject.name, gameObject);
            }
        }
        else
        {
            spriteRenderer.enabled = false;
        }
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        // Level-object events arrive for every object in the scene, so those for other objects are
        // dropped by instance ID.
        if (obj.Target.GetInstanceID() != levelObject.GetInstanceID())
        {
            return;
        }

        if (obj.EventSubtype != LevelObjectEventType.StateChanged)
        {
            return;
        }

        // Disabling the component makes UpdateState return at once from then on, so the marker
        // cannot reappear.
        if (levelObject.CurrentStateName == finalStateName)
        {
            spriteRenderer.enabled = false;
            enabled = false;
            return;
        }
        UpdateState();
    }

    /// <summary>
    /// Every torch raises this handler with its own ID; only the matching one lights this marker.
    /// </summary>
    public void TorchOn(int id)
    {
        if (id == torchID)
        {
            isLighted = true;
            UpdateState();
        }
    }

    private void OnResourceValueEvent(ResourceValueEvent obj)
    {
        UpdateState();
    }

    private void OnDestroy()
    {
        // Each removal is skipped when the event manager instance is null.
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<ResourceValueEvent>(OnResourceValueEvent);
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<LevelEvent>(OnLevelEvent);
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
        Torch.EnabledHandler -= TorchOn;
    }
}
