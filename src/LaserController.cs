/*
 * Lights a chain of rays from four gem flags: each ray shows only when all earlier gems are on,
 * and a ray either passes on or ends at the first gem that is off. LaserSwitcher calls
 * SetGemState; the change shows after half a second through UpdateRays. Changing the Left gem also
 * plays BonusRayBlink, which swaps ray3 and ray4 for ray3b for 1.2 seconds and then restores the
 * full set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserController : MonoBehaviour
{
    [SerializeField]
    private GameObject ray1;

    [SerializeField]
    private GameObject ray2;

    [SerializeField]
    private GameObject ray3;

    [SerializeField]
    private GameObject ray4;

    [SerializeField]
    private GameObject ray5;

    [SerializeField]
    private GameObject ray6;

    [SerializeField]
    private GameObject ray3b;

    private bool first;
    private bool second;
    private bool third;
    private bool fourth;

    private bool isBonusBlinking = false;

    private IEnumerator UpdateRays()
    {
        yield return new WaitForSeconds(0.5f);
        ray1.SetActive(first);
        ray2.SetActive(first & !second);
        // Example: first and second on, third off lights ray1 and ray3 only.
        ray3.SetActive(first & second & !third);
        ray4.SetActive(first & second & third);
        ray5.SetActive(first & second & third & !fourth);
        ray6.SetActive(first & second & third & fourth);
        Debug.Log("UpdateRays");
    }

    private IEnumerator BonusRayBlink()
    {
        isBonusBlinking = true;
        yield return new WaitForSeconds(0.2f);
        ray3.SetActive(false);
        ray4.SetActive(false);
        // ray3b lights only when the first two gems are on.
        ray3b.SetActive(first & second);
        yield return new WaitForSeconds(1.2f);
        ray3b.SetActive(false);
        ray3.SetActive(first & second & !third);
        ray4.SetActive(first & second & third);
        isBonusBlinking = false;
        ray1.SetActive(first);
        ray2.SetActive(first & !second);
        ray3.SetActive(first & second & !third);
        ray4.SetActive(first & second & third);
        ray5.SetActive(first & second & third & !fourth);
        ray6.SetActive(first & second & third & fourth);
    }


    public void SetGemState(LaserGem gem, bool state)
    {
        switch (gem)
        {
            case LaserGem.First:
                first = state;
                break;
            case LaserGem.Central:
                second = state;
                break;
            case LaserGem.Left:
                third = state;
                // StartCoroutine runs up to the first yield at once, so isBonusBlinking is already
                // true when the check below runs.
                StartCoroutine(BonusRayBlink());
                break;
            case LaserGem.Right:
                fourth = state;
                break;
        }
        // While a blink runs, UpdateRays is skipped; the blink reapplies every ray when it ends.
        if(!isBonusBlinking)
        StartCoroutine(UpdateRays());
    }
}
