/*
 * Sets the Animator's Water bool while this object's 2D trigger overlaps a collider tagged
 * waterTag.
 */
using System;
using Belmera.Game.LevelObject;
using UnityEngine;

public class SwimComponent : MonoBehaviour
{
    [SerializeField] private String waterTag;
    [SerializeField] private Animator animator;
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals(waterTag))
        {
            animator.SetBool("Water", true);
        }
    }

    /// <summary>
    /// Leaving any one water collider clears the flag, even if another water collider still
    /// overlaps.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals(waterTag))
        {
            animator.SetBool("Water", false);
        }
    }
}
