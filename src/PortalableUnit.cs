/*
 * Tracks a unit's speed through four states combining a run-speed bonus with being inside a
 * portal. Enter and Exit raise the agent speed to at most 8 and later restore the stored normal or
 * boosted speed. RunnerSpeedBonus events from the scene EventManager move between the boosted and
 * unboosted form of the current portal status. Setting State plays "Invisible" on going into a
 * portal and "Run" on coming out.
 */
using System;
using Belmera.Common.Events;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Game.NavGraph;
using Belmera.Utils.Singleton;
using UnityEngine;

public class PortalableUnit : MonoBehaviour
{
    private const int MAX_SPEED = 8;

    private enum UnitState
    {
        Normal,
        Boosted,
        InPortal,
        BoostedInPortal
    }

    private UnitState state;

    /// <summary>
    /// The setter compares old and new state before storing, so only portal transitions change the
    /// animation; bonus-only transitions play nothing.
    /// </summary>
    private UnitState State
    {
        get { return state; }
        set
        {
            if (state == UnitState.Normal && value == UnitState.InPortal || state == UnitState.Boosted && value == UnitState.BoostedInPortal)
            {
                animator.Play("Invisible");
            }
            if (state == UnitState.InPortal && value == UnitState.Normal || state == UnitState.BoostedInPortal && value == UnitState.Boosted)
            {
                animator.Play("Run");
            }

            state = value;
        }
    }

    private NavGraphAgent agent;
    private Animator animator;
    private float normalSpeed;
    private float boostedSpeed;

    private void Start()
    {
        normalSpeed = 0;
        boostedSpeed = 0;
        agent = GetComponent<NavGraphAgent>();
        animator = GetComponent<Animator>();
        // The Start speed is treated as the unboosted speed and is restored on every exit from
        // InPortal.
        normalSpeed = agent.Speed;

        SceneSingleton<EventManager>.Instance.AddEventListener<BonusEvent>(OnBonusEvent);
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<BonusEvent>(OnBonusEvent);
    }

    //Stacking is not supported yet (and probably won't be needed), it will break the game
    private void OnBonusEvent(BonusEvent obj)
    {
        if (!(obj.Target is RunnerSpeedBonus)) return;

        if (obj.EventSubtype == BonusEventType.Activated)
        {
            switch (State)
            {
                case UnitState.Normal:
                    State = UnitState.Boosted;
                    // boostedSpeed is captured only while it is still 0, so later activations keep
                    // the first value.
                    if (boostedSpeed == 0)
                    {
                        boostedSpeed = agent.Speed;
                    }
                    break;
                case UnitState.InPortal:
                    State = UnitState.BoostedInPortal;
                    if (boostedSpeed == 0)
                    {
                        // Inside a portal the agent runs at portal speed, so the boosted speed is
                        // computed instead: normal 3 with SpeedBonus 1.5 gives 4.5.
                        boostedSpeed = normalSpeed * agent.SpeedBonus;
                    }
                    break;
            }
        }
        else
        {
            // Any subtype other than Activated is treated as the bonus ending; only the state
            // changes here, not the speed.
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

    public void Enter()
    {
        switch (State)
        {
            case UnitState.Normal:
                agent.Speed = MAX_SPEED;
                State = UnitState.InPortal;
                break;
            case UnitState.Boosted:
                // The boosted speed at entry overrides any value captured on activation and is
                // what Exit restores.
                boostedSpeed = agent.Speed;
                // Boosted speed 6 with SpeedBonus 2 gives min(8, 12) = 8. Enter from an in-portal
                // state matches no case and changes nothing.
                agent.Speed = Math.Min(MAX_SPEED, agent.SpeedBonus * agent.Speed);
                State = UnitState.BoostedInPortal;
                break;
        }
    }

    public void Exit()
    {
        // Exit from Normal or Boosted matches no case and leaves speed and state unchanged.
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
