/*
 * Shows the effects of two debuff bonuses on this level object. Activation of the move debuff sets
 * the Animator's "Slow" flag and the move mode to Slow. Activation of the work debuff sets the
 * work mode to Slow. Any other event for either bonus sets it back to Normal. Each particle object
 * is shown only while its mode is Slow and the object's current state is not in the restricted
 * list. Both particles are checked again on every state change of this object.
 */
using Belmera.Game.Bonuses;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using System.Collections.Generic;
using UnityEngine;

public class DebuffableComponent : MonoBehaviour
{
    [SerializeField] Bonus moveDebuff;
    [SerializeField] Bonus workDebuff;
    [SerializeField] GameObject moveParticle;
    [SerializeField] GameObject workParticle;
    [SerializeField] List<string> restrictedStatesForParticles;

    /// <summary>
    /// Both modes start as Normal in Start and are then changed only by bonus events.
    /// </summary>
    SpeedMode moveSpeed;
    SpeedMode workSpeed;
    LevelObject levelObject;

    void Start()
    {
        moveSpeed = SpeedMode.Normal;
        workSpeed = SpeedMode.Normal;
        this.levelObject = GetComponent<LevelObject>();
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.Bonuses.BonusEvent> (OnBonusEvent);
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<Belmera.Game.LevelObject.LevelObjectEvent> (OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent (Belmera.Game.LevelObject.LevelObjectEvent obj)
    {
        if (obj.Target == this.levelObject && obj.EventSubtype == Belmera.Game.LevelObject.LevelObjectEventType.StateChanged)
        {
            UpdateSlowRunParticle();
            UpdateSlowWorkParticle();
        }
    }

    private void OnBonusEvent (Belmera.Game.Bonuses.BonusEvent obj)
    {
        // Because of the else, if the same Bonus is assigned to both fields only the move branch
        // runs.
        if (obj.Target == this.moveDebuff)
        {
            // Any subtype other than Activated, not only Deactivated, counts as the debuff ending.
            bool activated = obj.EventSubtype == BonusEventType.Activated;
            GetComponent<Animator>().SetBool("Slow", activated);
            moveSpeed = activated ? SpeedMode.Slow : SpeedMode.Normal;
            UpdateSlowRunParticle();
        }
        else if (obj.Target == this.workDebuff)
        {
            bool activated = obj.EventSubtype == BonusEventType.Activated;
            workSpeed = activated ? SpeedMode.Slow : SpeedMode.Normal;
            UpdateSlowWorkParticle();
        }
    }

    void UpdateSlowRunParticle()
    {
        // Example: move mode Slow while the object is in a restricted state keeps the particle
        // hidden until a state change moves it out of that list.
        moveParticle.SetActive(moveSpeed == SpeedMode.Slow && !restrictedStatesForParticles.Contains(levelObject.CurrentStateName));
    }
    void UpdateSlowWorkParticle()
    {
        workParticle.SetActive(workSpeed == SpeedMode.Slow && !restrictedStatesForParticles.Contains(levelObject.CurrentStateName));
    }

    void OnDestroy()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<Belmera.Game.Bonuses.BonusEvent> (OnBonusEvent);
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<Belmera.Game.LevelObject.LevelObjectEvent> (OnLevelObjectEvent);
    }

    /// <summary>
    /// Speed of one activity under the debuffs: Slow while its debuff is active, otherwise Normal.
    /// </summary>
    public enum SpeedMode
    {
        Normal,
        Slow
    }
}
