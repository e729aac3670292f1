/*
 * Three-wheel lock: each NumberSwitcher reports its number through ChangeNumber, which plays that
 * wheel's animation, records whether the wheel matches combination at the same index and grants
 * one unit of resource once all three match. The order of switchers maps wheels to combination
 * indices.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using Belmera.Game.Level;

public class CombinationLock : MonoBehaviour
{
    [SerializeField]
    private int[] combination;

    [SerializeField]
    private Resource resource;

    [SerializeField]
    private List<NumberSwitcher> switchers;

    [SerializeField]
    private Animator animator;

    private string currentCombination;

    public static event Action ChangeNumberHandler;

    private bool[] solved;

    private bool rewarded;

    private void OnEnable()
    {
        // solved is reset on every enable, but rewarded is not, so a lock already paid out stays
        // paid out.
        solved = new bool[3];
    }

    public void ChangeNumber(NumberSwitcher switcher, int number)
    {
        // A switcher can call ChangeNumber from its own OnEnable before this lock's OnEnable has
        // run.
        if (solved == null)
        {
            solved = new bool[3];
        }

        var i = switchers.IndexOf(switcher);

        // Index 0 with number 4 plays "wheel 1 rotate 4".
        animator.Play($"wheel {i+1} rotate " + number);

        solved[i] = (combination[i] == number);

        var count = 0;
        foreach(var sol in solved)
        {
            if (sol)
                count++;
        }

        // The resource is granted the first time all three match; turning a wheel away and back
        // grants nothing more.
        if (count == 3 && !rewarded)
        {
            Solve();
        }

        // Raised on every change, solved or not.
        ChangeNumberHandler?.Invoke();
    }

    private void Solve()
    {
        var resourceValue = new ResourceValue();
        resourceValue.Resource = resource;
        resourceValue.Count = 1;
        SceneSingleton<Belmera.Game.Level.Level>.Instance.ModifyResourceCount(resourceValue);
        rewarded = true;
        animator.Play("riddle done");
        Debug.LogError("SOLVED");
    }

}
