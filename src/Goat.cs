/*
 * Moves a goat along a list of jump points, driven by the state of its LevelObject. While the
 * state is Jump and the goat is grounded, Update picks the first point in list order that is free
 * and not the current one, then starts Jumping. If no point qualifies, it sets Final instead.
 * Jumping arcs the goat onto the target, sets Idle and registers the goat with that GoatPoint,
 * which may set Jump again if the point is already Occupied.
 */
using System.Collections;
using System.Collections.Generic;
using Belmera.Common;
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using UnityEngine;
using Belmera.Game.LevelObject.Components.Runner;

public class Goat : MonoBehaviour
{
    [SerializeField] private float jumpHeight = 1f;
    [SerializeField] private bool isCyclic;
    private bool isGrounded = true;
    [SerializeField] private List<Transform> jumpPoints;
    [SerializeField] private float speed = 3f;
    private float minDist = 0.2f;
    private Vector3 lift = new Vector3();
    private LevelObject levelObject;
    private int targetIndex;
    [SerializeField] private AnimationCurve animationCurve;
    private float time, progress;
    private GoatPoint currentPoint;
    private Animator animator;

    [Header("For level 20")] 
    [SerializeField] private LevelObject lever;
    [SerializeField] private string leverState;

    private void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();
        // A goat starting in any state other than Idle is treated as already in the air, so Update
        // will not start a new jump; before its object enters its first state (on its first frame) it is grounded.
        isGrounded = levelObject.CurrentStateName == null || levelObject.CurrentStateName == "Idle";   
    }

    private void Start()
    {
        // The goat is taken to start on the first point, which the first search therefore skips.
        currentPoint = jumpPoints[0].GetComponent<GoatPoint>();
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (levelObject.CurrentStateName != "Jump" || !isGrounded)
            return;

        bool free = false;
        for(int i = 0; i < jumpPoints.Count; i++)
        {
            var point = jumpPoints[i].GetComponent<GoatPoint>();
            if (point.IsFree && currentPoint != point)
            {
                targetIndex = i;
                free = true; 
                break;
            }
        }

        if(free)
        {
            StartCoroutine(Jumping());
        }
        else
        {
            levelObject.CurrentStateName = "Final";
        }
    }

    IEnumerator Jumping()
    {
        float distance = Vector2.Distance(transform.position, jumpPoints[targetIndex].position);
        Vector3 startPos = transform.position;
        // Cleared before the first yield, which runs inside StartCoroutine, so the next Update
        // does not start a second jump.
        isGrounded = false;
        time = 0f;

        Vector3 direction = jumpPoints[targetIndex].position - startPos;

        animator.SetFloat("VelocityX", direction.x);
        animator.SetFloat("VelocityY", direction.y);

        while (!isGrounded)
        {
            time += Time.deltaTime * speed;
            // Speed counts twice here. With speed 3 and distance 3, progress grows by 3 per second
            // and reaches 1 after a third of a second.
            progress = time / (distance / speed);

            lift.y = animationCurve.Evaluate(progress);

            // The arc height scales with distance: a curve value of 0.5 over distance 4 with
            // jumpHeight 1 lifts the goat 2 units above the straight path.
            transform.position = Vector3.Lerp(startPos, jumpPoints[targetIndex].position, progress) + lift * distance * jumpHeight;
            if (Vector2.Distance(transform.position, jumpPoints[targetIndex].position) < minDist || progress >= 1)
            {
                transform.position = jumpPoints[targetIndex].position;
                levelObject.CurrentStateName = "Idle";
                isGrounded = true;
                jumpPoints[targetIndex].GetComponent<GoatPoint>().SetGoat(GetComponent<LevelObject>());
                if (isCyclic)
                    currentPoint.SetFree();
                currentPoint = jumpPoints[targetIndex].GetComponent<GoatPoint>();

                // Points past index 1 pause the goat, overriding Idle or any Jump that SetGoat
                // set. Landing on index 3 also sets lever to leverState, and index 4 lowers speed
                // to 1.5 for later jumps.
                if (targetIndex > 1)
                {
                    levelObject.CurrentStateName = "Pause";
                    if (targetIndex == 3)
                        lever.CurrentStateName = leverState;
                    if (targetIndex == 4)
                        speed = 1.5f;
                }
            }
            yield return null;
        }
        yield return null;
    }
}
