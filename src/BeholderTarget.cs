/*
 * Target for Beholder: Beholder picks objects whose IsTarget holds when a burst starts and calls
 * Catch on each one in range. Catch is blocked by an active shield bonus or a lucky-shield roll;
 * otherwise it switches the LevelObject to catchedState, cancels any work tied to this worker's
 * task, and cuts the nav agent's speed. DoStone turns the object into a stone prefab and raises
 * the static TargetCaughtHandler.
 */
using Profile;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.LevelObject;
using Belmera.Game.LevelObject.Components.Runner;
using Belmera.Game.LevelObject.Components.Work;
using Belmera.Game.LevelObject.Components.Worker;
using Belmera.Game.NavGraph;
using Belmera.Game.TaskManagement;
using Belmera.Utils.Singleton;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BeholderTarget : MonoBehaviour
{
    [SerializeField]
    private int LUCKY_CHANCE = 10;

    private const string LUCKY_SHIELD = "LuckyShield";

    public static Action TargetCaughtHandler;

    [Header("Герой не должен подвергаться обстрелу")]
    [SerializeField] private bool isNotTarget;

    /// <summary>
    /// Set true only when a RunnerComponent is found in OnEnable; Catch looks up WorkerComponent on
    /// its own.
    /// </summary>
    private bool isWorker = false;
    [SerializeField] private List<string> states;

    [SerializeField]
    private Bonus shieldBonus;

    [SerializeField]
	private string catchedState = "Caught";

    [SerializeField]
	private CircleCollider2D circleCollider;

    [SerializeField]
	private GameObject stonePrefab;
	private LevelObject levelObject;

    private bool isLuckyShield;
    private bool isShield;

    private void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();
        var worker = GetComponent<RunnerComponent>();
        if (worker)
        {
            isWorker = true;
        }

        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
        SceneSingleton<EventManager>.Instance.AddEventListener<BonusEvent>(OnBonusEvent);

    }

    private void Start()
    {
        // Read once at Start: the lucky shield is on only when the persistent resource count is
        // exactly 1.
        isLuckyShield = (int)SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>().GetPersistentResourceCount(LUCKY_SHIELD)==1;
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
    }

    public void DoStone()
    {
        circleCollider.enabled = false;
        TargetCaughtHandler?.Invoke();
        Instantiate(stonePrefab, transform.position, Quaternion.identity);
        // The collider is disabled and listeners are told before the stone appears and this object
        // is destroyed.
        Destroy(gameObject);
    }


    public bool IsTarget()
    {
        var objState = levelObject.CurrentStateName;
        // Eligible only while the current state name is listed in states and isNotTarget is false.
        return states.Contains(objState) && !isNotTarget;
    }

    public bool IsWorker()
    {
        return isWorker;
    }

    private void OnBonusEvent(BonusEvent bonusEvent)
    {
        if (bonusEvent.Target!=shieldBonus)
            return;

        // Only the configured shieldBonus matters; any subtype other than Activated switches the
        // shield off.
        isShield = bonusEvent.EventSubtype == BonusEventType.Activated;
    }

    public void Catch()
    {
        // Example with LUCKY_CHANCE 10 and the lucky shield owned: roll 7 blocks the catch, roll
        // 10 lets it through.
        if (isShield || (isLuckyShield && UnityEngine.Random.Range(0, 100) < LUCKY_CHANCE))
        {
            Debug.LogError("SHIELD!");
            return;
        }
        levelObject.CurrentStateName = catchedState;
        var worker = gameObject.GetComponent<WorkerComponent>();
        if (worker != null && levelObject)
        {
            TaskInQueue taskInQueue = worker.CurrentTask;

            var works = FindObjectsOfType<WorkComponent>();
            foreach (var work in works)
            {
                // Cancels every work whose task is the worker's current task or whose task lists
                // this worker.
                if (work.CurrentTask == taskInQueue || (work.CurrentTask != null && work.CurrentTask.Workers.Contains(worker)))
                {
                    SceneSingleton<TaskManager>.Instance.CancelTask(work.CurrentTask);

                }
            }
        }


        var navGraphAgent = gameObject.GetComponent<NavGraphAgent>();
        // The agent keeps moving at a fixed 0.009 after a catch instead of stopping.
        navGraphAgent.Speed = 0.009f;
    }

    private void OnDisable()
    {
        // The null-conditional lets teardown proceed when the EventManager is already gone.
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<BonusEvent>(OnBonusEvent);
    }
}
