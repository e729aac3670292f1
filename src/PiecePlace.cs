/*
 * Marks a spot in the scene view with a wire sphere of radius 0.5.
 */
using UnityEngine;

public class PiecePlace : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 0.5f);   
    }
}
