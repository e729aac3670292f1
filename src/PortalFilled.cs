/*
 * Marks a trigger area as portal space. A PortalableUnit enters its portal state when it comes in
 * and leaves it when it goes out. An optional particle prefab spawns at the unit's position plus
 * an offset on both events.
 */
using UnityEngine;

public class PortalFilled : MonoBehaviour
{
    [SerializeField] private GameObject particle;
    [SerializeField] private Vector3 particlesOffset;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.gameObject.GetComponent<PortalableUnit>();
        if (unit)
        {
            unit.Enter();
            SpawnParticles(collision.transform);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        var unit = collision.gameObject.GetComponent<PortalableUnit>();
        if (unit)
        {
            unit.Exit();
            SpawnParticles(collision.transform);
        }
    }

    private void SpawnParticles(Transform unitTransform)
    {
        if (!particle) return;
        Instantiate(particle, unitTransform.position + particlesOffset, Quaternion.identity);
    }
}
