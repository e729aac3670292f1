/*
 * Plays the animator state "riddle done" whenever the A key is pressed.
 */
using UnityEngine;

public class FortEpic : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            animator.Play("riddle done");
        }
    }
}
