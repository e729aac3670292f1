/*
 * Draws a wire sphere in the editor matching the radius of this object's CircleCollider2D, scaled
 * by the x scale of its transform.
 */
using UnityEngine;

public class CircleGizmo : MonoBehaviour
{
    private CircleCollider2D collider;
    private float radius;

    private void OnDrawGizmos()
    {
        // The radius is worked out once, when the collider is first found, so later changes to
        // radius or scale are not drawn.
        if (!collider)
        {
            collider = GetComponent<CircleCollider2D>();
            radius = collider.radius * transform.localScale.x;
        }
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
