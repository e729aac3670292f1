/*
 * Slows a runner while it is inside a BubbleGum trigger and restores its speed on exit. UnitState
 * records both whether a speed bonus is on and whether the unit is in the gum: RunnerSpeedBonus
 * events move between boosted and plain states, and Enter and Exit move into and out of the gum
 * states. Owning the BubbleGum resource disables the component at Start; an active shield bonus or
 * a lucky roll skips a slowdown.
 */
using Profile;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.NavGraph;
using Belmera.Utils.Singleton;
using System;
using UnityEngine;

public class SlowableUnit : MonoBehaviour
{
    [SerializeField] private float minSpeed = 1;
    /// <summary>
    /// Percent of entries that skip the slowdown when the lucky gum resource is owned.
    /// </summary>
    [SerializeField] private int luckyChance = 10;

    [SerializeField]
    private Bonus shieldBonus;

    private const string BUBBLE_GUM = "BubbleGum";
    private const string LUCKY_BUBBLE_GUM = "LuckyGum";

    private enum UnitState
    {
        Normal,
        Boosted,
        InPortal,
        BoostedInPortal
    }

    private UnitState state;
    private UnitState State
    {
        get { return state; }

        set
        {
            state = value;
        }
    }



    private NavGraphAgent agent;
    private Animator animator;
    private float normalSpeed;
    private float boostedSpeed;
    private bool isLuckyGum;
    private bool isShield;

    private void Start()
    {
        var profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        // Returns before the agent, animator and bonus listener are set up.
        if ((int)profile.GetPersistentResourceCount(BUBBLE_GUM) == 1)
        {
            enabled = false;
            return;
        }

        isLuckyGum = (int)profile.GetPersistentResourceCount(LUCKY_BUBBLE_GUM) == 1;

        normalSpeed = 0;
        boostedSpeed = 0;

        agent = GetComponent<NavGraphAgent>();
        animator = GetComponent<Animator>();
        // Captured once at Start; Exit from the plain in-gum state restores this value.
        normalSpeed = agent.Speed;
        SceneSingleton<EventManager>.Instance.AddEventListener<BonusEvent>(OnBonusEvent);
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<BonusEvent>(OnBonusEvent);
    }

    private void OnBonusEvent(BonusEvent obj)
    {
        if (obj.Target == shieldBonus)
        {
            isShield = obj.EventSubtype == BonusEventType.Activated;
        }
        if (obj.Target is RunnerSpeedBonus)
        {
            if (obj.EventSubtype == BonusEventType.Activated)
            {
                switch (State)
                {
                    case UnitState.Normal:
                        State = UnitState.Boosted;
                        // boostedSpeed is kept from the first boost on, taken from the agent speed
                        // at the moment of the event.
                        if (boostedSpeed == 0)
                        {
                            boostedSpeed = agent.Speed;
                        }
                        break;
                    case UnitState.InPortal:
                        State = UnitState.BoostedInPortal;
                        if (boostedSpeed == 0)
                        {
                            // Inside the gum the agent runs at the slowed speed, so the boosted
                            // speed is derived, e.g. normal 2 with bonus 1.5 gives 3.
                            boostedSpeed = normalSpeed * agent.SpeedBonus;
                        }
                        break;
                }
            } else
            {
                // Ending a bonus only changes the state; the agent's speed is not touched here.
                switch (State)
                {
                    case UnitState.Boosted:
                        State = UnitState.Normal;
                        break;
                    case UnitState.BoostedInPortal:
                        State = UnitState.InPortal;
                        break;
                }
            }
        }
    }

    public void Enter()
    {
        // The druid Fire event goes out on every entry, before the lucky and shield checks.
        SceneSingleton<EventManager>.Instance.DispatchEvent(new Level.DruidEvent(Level.DruidEventType.Fire, null));

        if (isLuckyGum && UnityEngine.Random.Range(0, 100) < luckyChance)
        {
            Debug.LogError(LUCKY_BUBBLE_GUM);
        }
        else
        {
            // With a shield the state stays Normal or Boosted, so the matching Exit does not
            // change the speed.
            if (isShield)
            {
                return;
            }
            animator.Play("Slow");
            // Entering while already in an in-gum state changes nothing but the animation.
            switch (State)
            {
                case UnitState.Normal:
                    agent.Speed = minSpeed;
                    State = UnitState.InPortal;
                    break;
                case UnitState.Boosted:
                    boostedSpeed = agent.Speed;
                    // Example: minSpeed 1, SpeedBonus 1.5 and speed 3 give Min(1, 4.5) = 1.
                    agent.Speed = Math.Min(minSpeed, agent.SpeedBonus * agent.Speed);
                    State = UnitState.BoostedInPortal;
                    break;
            }
        }


    }

    public void Exit()
    {
        animator.Play("Run");
        // Exit puts back the speed matching the state, and from the two states outside the gum it
        // only plays the animation.
        switch (State)
        {
            case UnitState.InPortal:
                agent.Speed = normalSpeed;
                State = UnitState.Normal;
                break;
            case UnitState.BoostedInPortal:
                agent.Speed = boostedSpeed;
                State = UnitState.Boosted;
                break;
        }
    }
}
