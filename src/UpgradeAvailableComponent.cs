/*
 * Shows an upgrade hint over a level object: a circle and an arrow whose sprite is yellow when the
 * object's first task is available and gray otherwise. Start hides both and runs Init, either at
 * once or when the level-started event arrives. Init may turn the hint off for good because of
 * game mode 2 or a restricted upgradeTask. Otherwise it subscribes so that every resource change,
 * and every state change of this object, calls UpdateState. UpdateState checks whether the state
 * has tasks, whether a free waypoint toward the Main Base exists and whether the first task is
 * available.
 */
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.NavGraph;
using Belmera.Game.Resources;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using Belmera.Common.Profiles;
using UnityEngine;
using Profile;

public class UpgradeAvailableComponent : MonoBehaviour
{
    #region SerializedFields

    [SerializeField]
    private SpriteRenderer circleSpriteRenderer;

    [SerializeField]
    private Sprite grayIcon;

    [SerializeField]
    private Sprite yellowIcon;

    [SerializeField]
    private SpriteRenderer arrowSpriteRenderer;

    [SerializeField]
    private Task upgradeTask;

    #endregion

    #region Fields

    private LevelObject levelObject;
    private Task task;
    /// <summary>
    /// Read once in Init. Mode 2 adds no listeners, so the indicators are never refreshed.
    /// </summary>
    private int gameMode;
    /// <summary>
    /// Set only after subscribing, which stops a later Started event from subscribing a second
    /// time.
    /// </summary>
    private bool isInited;

    #endregion

    #region Unity methods

    private void Start()
    {
        // Both indicators stay hidden until Init or the first UpdateState decides their state.
        this.circleSpriteRenderer.enabled = false;
        this.arrowSpriteRenderer.enabled = false;

        this.levelObject = GetComponent<LevelObject>();

        // If the level has already started, its Started event has passed, so Init runs directly
        // instead of waiting.
        if (SceneSingleton<Belmera.Game.Level.Level>.Instance.Started)
        {
            this.Init();
        }
        else
        {
            SceneSingleton<EventManager>.Instance.AddEventListener<LevelEvent>(OnLevelEvent);
        }
    }

    private void Init()
    {
        this.gameMode = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().GameMode;

        if (this.gameMode == 2)
        {
            this.circleSpriteRenderer.enabled = false;
            return;
        }

        this.circleSpriteRenderer.enabled = true;

        // A restricted upgrade task hides both indicators and disables this component before any
        // listener is added.
        if (SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig.RestrictedTasks.Contains(this.upgradeTask))
        {
            this.circleSpriteRenderer.enabled = false;
            this.arrowSpriteRenderer.enabled = false;

            this.enabled = false;

            return;
        }

        SceneSingleton<EventManager>.Instance.AddEventListener<ResourceValueEvent>(OnResourceValueEvent);
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
		this.isInited = true;
    }

    private void OnLevelEvent(LevelEvent levelEvent)
    {
		if(levelEvent.EventSubtype == LevelEventType.Started && !this.isInited)
		{
			this.Init();
		}
    }

    #endregion

	private void UpdateState()
	{

		// The indicators show only while the current state offers at least one task; otherwise
		// both are hidden.
		if (this.levelObject != null && this.levelObject.CurrentState != null && this.levelObject.CurrentState.Tasks.Count > 0)
		{
			GameObject mainBase = GameObject.FindGameObjectWithTag("Main Base");
			WorkComponent workComponent = this.levelObject.GetComponent<WorkComponent>();
			// With no object tagged Main Base, the method returns and the indicators stay as they
			// were.
			if (mainBase == null)
			{
				return;
			}

			NavGraphPoint point = mainBase.GetComponent<NavGraphPoint>();
			try
			{
				// The arrow shows whenever there are tasks. Only its sprite and the circle depend
				// on the checks below.
				this.arrowSpriteRenderer.enabled = true;

				// A null Item1 means no free waypoint was found among the main base point's
				// affected edges, which is treated the same as an unavailable task.
				if (workComponent.GetNearestFreeWaypointWithDistance(point.AffectedEdges).Item1 != null)
				{
					// Only the state's first task is checked.
					this.task = this.levelObject.CurrentState.Tasks[0];
					if (this.task.IsTaskAvailable(this.levelObject))
					{
						this.circleSpriteRenderer.enabled = true;
						this.arrowSpriteRenderer.sprite = this.yellowIcon;

					}
					else
					{
						this.circleSpriteRenderer.enabled = false;
						this.arrowSpriteRenderer.sprite = this.grayIcon;
					}
				}
				else
				{
					this.circleSpriteRenderer.enabled = false;
					this.arrowSpriteRenderer.sprite = this.grayIcon;
				}
			}
			catch
			{
				// An exception, such as one from a missing WorkComponent or NavGraphPoint, is
				// logged with this object as context. The arrow stays enabled with whatever sprite
				// it had.
				Debug.LogError("Error in CheckTaskAvailable " + this.gameObject.name, this.gameObject);
			}
		}
		else
		{
			this.circleSpriteRenderer.enabled = false;
			this.arrowSpriteRenderer.enabled = false;
		}
	}

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        // Instance IDs are compared, so only this object's state changes trigger a refresh.
        if (obj.Target.GetInstanceID() != this.levelObject.GetInstanceID())
            return;

        if (obj.EventSubtype != LevelObjectEventType.StateChanged)
            return;

        UpdateState();
    }

    private void OnResourceValueEvent(ResourceValueEvent obj)
    {
		// Any resource change refreshes, whichever resource it was.
		UpdateState();
    }

	private void OnDestroy()
	{
		// All three listeners are removed because the ones that were added depend on the Init
		// path. The ?. skips removal when no manager instance is returned.
		SceneSingleton<EventManager>.Instance?.RemoveEventListener<ResourceValueEvent>(OnResourceValueEvent);
		SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelEvent>(OnLevelEvent);
		SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
	}
}
