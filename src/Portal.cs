/*
 * Sends units in and out of portals. The first trigger entry of a PortalableUnit adds it to a
 * static list shared by all portals and calls Enter. Its next entry at any portal removes it and
 * calls Exit. Particles play on each unit entry.
 */
using Level;
using System.Collections.Generic;
using UnityEngine;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Bonuses.LevelObjectBonuses.Speed;
using Belmera.Utils.Singleton;

public class Portal : MonoBehaviour
{
    /// <summary>
    /// Static, so membership is shared across every Portal instance rather than kept per portal.
    /// </summary>
    static private List<PortalableUnit> workers = new List<PortalableUnit>();
    static private float oldSpeed;
    private const int maxSpeed = 10;

    [SerializeField] private ParticleSystem particle;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.gameObject.GetComponent<PortalableUnit>();
        if (unit)
        {
            if (particle) particle.Play();
            if (workers.Contains(unit))
            {
                workers.Remove(unit);
                unit.Exit();
                return;
            }
            workers.Add(unit);
            unit.Enter();
        }
    }
}
