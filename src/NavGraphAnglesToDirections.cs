/*
 * Turns the nav graph's possible directions, read as successive angle steps in degrees, into unit
 * vectors in the XY plane. It draws them as debug lines from the origin.
 */
using UnityEngine;
using Belmera.Game.NavGraph;

public class NavGraphAnglesToDirections : MonoBehaviour
{
    [SerializeField] private NavGraphSettings navGraphSettings;
    [SerializeField] private Vector3[] directions;


    private void Start()
    {
        directions = new Vector3[8];
        float currDegree = 0;
        var possibleDirections = navGraphSettings.PossibleDirections;
        // Angles accumulate: steps 45 and 45 give 45° then 90°, that is (0.71, 0.71, 0) then (0,
        // 1, 0). The array has eight slots.
        for (int i = 0; i < possibleDirections.Length; i++)
        {
            currDegree += possibleDirections[i];
            Quaternion rotation = Quaternion.AngleAxis(currDegree, Vector3.forward);
            directions[i] = rotation * Vector3.right;
        }
    }

    private void OnDrawGizmos()
    {
        foreach (var item in directions)
        {
            Debug.DrawLine(Vector3.zero, item * 10);
        }
    }
}
